/*
 * Limits picking to electrical equipment family instances that have at least one
 * cable-tray/conduit connector.
 */
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace CalriFen.WirePlace
{
    class NewPanelFilter : ISelectionFilter
    {
        public bool AllowElement(Element element)
        {
            // The category id is cast to BuiltInCategory and compared by its enum name.
            BuiltInCategory cat = (BuiltInCategory)element.Category.Id.IntegerValue;
            if (cat.ToString() == "OST_ElectricalEquipment")
            {
                FamilyInstance fi = element as FamilyInstance;
                ConnectorSetIterator conIt = fi.MEPModel.ConnectorManager.Connectors.ForwardIterator();
                while (conIt.MoveNext())
                {
                    Connector con = conIt.Current as Connector;
                    if (con.Domain == Domain.DomainCableTrayConduit)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// All references are rejected, so only whole elements accepted by AllowElement can be
        /// picked.
        /// </summary>
        public bool AllowReference(Reference refer, XYZ point)
        {
            return false;
        }
    }
}
