using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.BalAndStepModule.CreateFootstep
{
    /// <summary>
    /// Lets only model and detail lines (curve elements) be picked for a footstep's outline.
    /// </summary>
    public class CurveFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is CurveElement;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
