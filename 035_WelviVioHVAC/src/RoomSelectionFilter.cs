/*
 * Restricts interactive element picking to architectural rooms: AllowElement accepts only
 * Architecture.Room instances.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;


namespace WelviVio.HVAC
{
    internal class RoomSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element e)
        {
            return (e is Autodesk.Revit.DB.Architecture.Room);
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            // Every reference and point is accepted, so only AllowElement does any filtering.
            return true;
        }
    }
}
