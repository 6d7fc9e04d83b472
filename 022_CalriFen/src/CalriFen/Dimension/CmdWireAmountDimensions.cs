/*
 * Runs a Revit command that labels wires with a conductor count. A dialog collects the count and
 * the tag family, and the user then picks wires one after another. For each pick, a transaction is
 * opened, IsContainTag removes any earlier count tag on that wire in the active view, and the
 * wire's note and additional-wire parameters are set from the count. A tag is then placed at the
 * pick point by CreateIndependentTag and switched to the first type of the family loaded by
 * GetSymbol. The pick loop ends only when an exception is thrown, such as when the user cancels
 * the pick or enters a non-numeric count, and the catch then commits the open transaction.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using CalriFen.Dimension;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;
using SolneRio.DataManager;
using WelviVio.Revit;

namespace CalriFen.Dimension
{
    /// <summary>
    /// Dimensions wire quantity
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Automatic)]
    public class CmdWireAmountDimensions : global::Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            Selection sel = uiDoc.Selection;
            Transaction transaction = null;
            Wire wire = null;
            // The using block disposes the dialog on every path, including the early return on
            // Cancel.
            using (DlgWireAmountDimensions db = new DlgWireAmountDimensions(cmdData.Application))
            {
                db.DialogResult = db.ShowDialog();
                switch (db.DialogResult)
                {
                    case DialogResult.OK:
                        try
                        {
                            // Each pass picks and tags one wire; only an exception leaves the
                            // loop.
                            while (true)
                            {
                                FamilySymbol sym = GetSymbol(uiDoc, db);

                                #region 选择导线
                                // The transaction starts before the pick, so cancelling the pick
                                // leaves it open for the catch below to commit.
                                transaction = new Transaction(uiDoc.ActiveView.Document, "HYWD");
                                transaction.Start();
                                Reference wireReference = sel.PickObject(ObjectType.Element, new WireFilter(), "请选择要标注根数的导线：");
                                XYZ pickedPoint = wireReference.GlobalPoint;
                                wire = uiDoc.Document.GetElement(wireReference) as Wire;

                                // 设置埋深参数
                                wire.get_Parameter(BuiltInParameter.RBS_ELEC_WIREBURIALDEPTH).Set(2);
                                // Runs before the new tag is created, so a wire picked twice ends
                                // up with a single count tag.
                                IsContainTag(uiDoc, wire.Id);
                                // Convert.ToInt32 throws on text that is not an integer, which
                                // ends the loop through the catch.
                                int wireNum = Convert.ToInt32(db.txtWireNum.Text.Trim());

                                // 设置导线注释参数
                                wire.get_Parameter(BuiltInParameter.RBS_WIRE_NOTE_PARAM).Set(wireNum.ToString());
                                // 设置导线局部附加根数参数
                                wire.get_Parameter(BuiltInParameter.RBS_ELEC_WIRE_AMOUNT_OF_ADDITIONAL_WIRES).Set(wireNum - 1);
                                // 设置可见性参数
                                wire.get_Parameter(BuiltInParameter.RBS_ELEC_INSTANCE_BLOCK_PARAM_VERTICAL).Set(1);
                                // 设置竖线位置
                                wire.get_Parameter(BuiltInParameter.RBS_ELEC_INSTANCE_LINE_POSITION_PARAM).Set(1);

                                IndependentTag tag = CreateIndependentTag(uiDoc.ActiveView.Document, wire, pickedPoint);
                                // Replaces the type set inside CreateIndependentTag with the
                                // symbol chosen from the dialog's family.
                                tag.ChangeTypeId(sym.Id);
                                transaction.Commit();
                                #endregion
                            }
                        }
                        catch (Exception)
                        {
                            transaction.Commit();
                        }
                        break;
                    case DialogResult.Cancel:
                        db.Close();
                        return Result.Succeeded;
                }
            }
            // After the loop ends, the OK path falls through to the base implementation.
            return base.HYExcute(cmdData, ref message, elements);
        }

        /// <summary>
        /// 获取导线根数标记族类型
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <param name="dlgDime"></param>
        /// <returns></returns>
        private static FamilySymbol GetSymbol(UIDocument uiDoc, DlgWireAmountDimensions dlgDime)
        {
            DbFamily dbTag = dlgDime.DbTag;
            Family family = null;
            
            // 加载族
            family = dbTag.Load(uiDoc.ActiveView.Document);
            FamilySymbol sym = null;
            // Takes the first symbol the family yields; sym stays null for a family with no types.
            foreach (FamilySymbol pType in family.Symbols)
            {
                sym = pType;
                break;
            }
            return sym;
        }

        /// <summary>
        /// 创建独立标记
        /// </summary>
        /// <param name="document"></param>
        /// <param name="wire"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        private IndependentTag CreateIndependentTag(Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.Electrical.Wire wire, Autodesk.Revit.DB.XYZ point)
        {
            Autodesk.Revit.DB.View view = document.ActiveView;
            Autodesk.Revit.DB.IndependentTag tag = null;
            // Both values are enum defaults passed straight to NewTag.
            Autodesk.Revit.DB.TagMode tagMode = new Autodesk.Revit.DB.TagMode();
            Autodesk.Revit.DB.TagOrientation tagOrient = new Autodesk.Revit.DB.TagOrientation();

            #region 获取起点和终点
            Autodesk.Revit.DB.LocationCurve line1 = wire.Location as Autodesk.Revit.DB.LocationCurve;

            line1.Curve.get_EndPoint(0);
            line1.Curve.get_EndPoint(1);
            #endregion
            // Places a tag with a leader on the wire in the active view, anchored at the pick
            // point.
            tag = document.Create.NewTag(view, wire, true, tagMode, tagOrient, point);

            // Moves the tag head onto the pick point.
            tag.TagHeadPosition = point;

            if (tag == null)
            {

                throw new Exception("创建标签失败！");
            }
            // Sets the family-and-type parameter to 0; the caller then assigns the real type.
            tag.get_Parameter(BuiltInParameter.ALL_MODEL_FAMILY_AND_TYPE).Set(0);
            return tag;
        }

        private void IsContainTag(UIDocument uiDoc, Autodesk.Revit.DB.ElementId wireId)
        {
            // Only tags in the active view are searched, so tags on the same wire in other views
            // are kept.
            FilteredElementCollector collector = new FilteredElementCollector(uiDoc.ActiveView.Document,
    uiDoc.ActiveView.Document.ActiveView.Id);
            IList<Element> eles = collector.OfClass(typeof(IndependentTag))
                                    .OfCategory(BuiltInCategory.OST_WireTags).ToElements();
            foreach (Element ele in eles)
            {
                IndependentTag it = ele as IndependentTag;
                if (it.TaggedLocalElementId == wireId)
                {


                    FamilySymbol fs = null;
                    fs = RevitDocumentExtension.GetElementById(uiDoc.Document, it.GetTypeId()) as FamilySymbol;
                    // The tag is deleted only when its type's 标记类别 parameter holds the count-tag
                    // label; other tags on the wire stay.
                    if (fs.get_Parameter("标记类别") != null && fs.get_Parameter("标记类别").AsString() == "导线根数标记")
                    {
                        uiDoc.ActiveView.Document.Delete(it.Id);
                        uiDoc.ActiveView.Document.Regenerate();
                        // Stops after the first match, so at most one tag is deleted per call.
                        break;
                    }
                }
            }
        }
    }
}
