/*
 * Sets the insulation thickness of the wall type behind m_refWall, in one transaction, by changing
 * its compound structure. The caller must assign m_refWall and m_dNewThick (millimetres) before
 * Execute runs.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.WallModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdSetNewThick : IExternalCommand
    {
        public Wall m_refWall;
        public double m_dNewThick;

        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = cmdData.Application.ActiveUIDocument;
            Transaction transaction = new Transaction(uidoc.Document, this.ToString());
            transaction.Start();

            bool bFind = true;

            // The change is made on the wall type, so every wall of this type changes too.
            WallType wt = m_refWall.WallType;
            CompoundStructure cs = wt.GetCompoundStructure();
            IList<CompoundStructureLayer> listCSL = cs.GetLayers();
            foreach (CompoundStructureLayer csl in listCSL)
            {
                if (csl.Function == MaterialFunctionAssignment.Insulation)
                {
                    bFind = false;
                    // Every insulation layer gets the new width, with millimetres turned into
                    // feet, for example 50 / 304.8 ≈ 0.164 ft; 0 sets the width to zero.
                    csl.Width = m_dNewThick / 304.8;
                }
            }

            // A new insulation layer is only added when none exists and the thickness is positive,
            // and it goes in at index 0.
            if (bFind && m_dNewThick > 0)
            {
                CompoundStructureLayer csl = new CompoundStructureLayer();
                csl.Function = MaterialFunctionAssignment.Insulation;
                csl.Width = m_dNewThick / 304.8;
                listCSL.Insert(0, csl);
            }

            // The edited layer list only takes effect once it is written back to the structure and
            // the structure to the type.
            cs.SetLayers(listCSL);
            wt.SetCompoundStructure(cs);

            transaction.Commit();

            return Result.Succeeded;

        }
    }
}
