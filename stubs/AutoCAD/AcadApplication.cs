// Stand-in for the drawing program's COM interop (Autodesk.AutoCAD.Interop): the application
// interface that 005's ACSUtility holds, and the plain application class behind it. The code only
// attaches to a running program through Marshal.GetActiveObject("AutoCAD.Application.18"); no
// such program runs on this machine, so the attach fails and the code reports its message.
namespace Autodesk.AutoCAD.Interop
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("8E75D910-3D21-11D2-85C4-080009A0C626")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(Autodesk.AutoCAD.Interop.AcadApplicationClass))]
    public interface AcadApplication
    {
    }

    public class AcadApplicationClass : AcadApplication
    {
    }
}
