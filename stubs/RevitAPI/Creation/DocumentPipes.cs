// Stand-in for the CAD program's API: creating pipes joined to connectors.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A pipe from the point to the connector, of the connector's size, joined to it.</summary>
        public Pipe NewPipe(XYZ point, Connector connector, PipeType pipeType)
        {
            Pipe pipe = NewPipe(point, connector.Origin, pipeType);
            pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).Set(connector.Radius * 2);
            pipe.ConnectorManager.Lookup(1).ConnectTo(connector);
            return pipe;
        }

        /// <summary>A pipe between the two connectors, of the first one's size, joined to both.</summary>
        public Pipe NewPipe(Connector connector1, Connector connector2, PipeType pipeType)
        {
            Pipe pipe = NewPipe(connector1.Origin, connector2, pipeType);
            pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).Set(connector1.Radius * 2);
            pipe.ConnectorManager.Lookup(0).ConnectTo(connector1);
            return pipe;
        }
    }
}
