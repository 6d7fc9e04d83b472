// Stand-in for the CAD program's API: the settings' electrical part.
using Autodesk.Revit.DB.Electrical;

namespace Autodesk.Revit.DB
{
    public partial class Settings
    {
        internal Document Document { get; set; }

        public ElectricalSetting ElectricalSetting
        {
            get { return new ElectricalSetting(Document); }
        }
    }
}
