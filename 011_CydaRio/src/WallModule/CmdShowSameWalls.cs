/*
 * Selects every wall in the document that shares the wall type of a reference wall. The reference
 * is m_refWall when a caller has set it, and otherwise comes from a pick limited by WallFilter;
 * cancelling that pick returns Cancelled. The current selection is replaced by the matching walls
 * inside a transaction.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.WallModule
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class CmdShowSameWalls : IExternalCommand
    {
        /// <summary>
        /// Public so a caller can preset the reference and skip the pick; once picked, it stays set
        /// on this instance for later runs.
        /// </summary>
        public Wall m_refWall = null;

        /// <summary>
        /// Picks the reference wall when none is given, and selects the walls of its type.
        /// </summary>
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            if (null == m_refWall)
            {
                try
                {
                    m_refWall = uiDoc.Document.GetElement(uiDoc.Selection.PickObject(ObjectType.Element, new WallFilter(), "请选择墙体：")) as Wall;
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    return Result.Cancelled;
                }
            }
            Transaction transaction = new Transaction(uiDoc.Document, this.ToString());
            transaction.Start();
            FindSpecialWalls(uiDoc, m_refWall);
            transaction.Commit();

            return Result.Succeeded;
        }

        private void FindSpecialWalls(UIDocument uiDoc, Wall refWall)
        {
            FilteredElementCollector collector = new FilteredElementCollector(uiDoc.Document);
            collector.OfClass(typeof(Wall));
            IList<Element> elements = collector.ToElements();
            var selection = uiDoc.Selection;
            // The current selection set is cleared and refilled in place, so anything selected
            // before the command is dropped.
            var ids = selection.Elements;
            ids.Clear();
            foreach (Element element in elements)
            {
                Wall wallTemp = element as Wall;
                // Walls match by type id, so the reference wall itself is selected too.
                if (null != wallTemp && wallTemp.WallType.Id.Equals(refWall.WallType.Id))
                {
                    ids.Add(wallTemp);
                }
            }
        }
    }
}
