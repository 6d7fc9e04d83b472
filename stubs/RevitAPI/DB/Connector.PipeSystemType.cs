// Stand-in for the CAD program's API: the piping system type a connector belongs to. A pipe's end
// connectors take the type of the connector they are joined to; a fitting's or a device's
// connector keeps the one it was given.
using System.Linq;
using Autodesk.Revit.DB.Plumbing;

namespace Autodesk.Revit.DB
{
    public partial class Connector
    {
        private PipeSystemType m_pipeSystemType;

        public PipeSystemType PipeSystemType
        {
            get
            {
                if (Curve == null || m_pipeSystemType != PipeSystemType.UndefinedSystemType) return m_pipeSystemType;
                Connector joined = m_refs.FirstOrDefault(c => c.Curve == null);
                return joined != null ? joined.m_pipeSystemType : m_pipeSystemType;
            }
            set { m_pipeSystemType = value; }
        }
    }
}
