namespace WelviVio.HVAC
{
    using System.Windows.Forms;
    using Autodesk.Revit.DB;
    using WelviVio.Controls;
    using WelviVio.HVAC.Properties;
    using WelviVio.LIB;
    using WelviVio.Revit;
    using SolneRio.DataManager;

    public partial class LayPlumbingFixturesForms : Form
    {
    }
}
