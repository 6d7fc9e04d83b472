/*
 * Lets the user pick conduits and give all non-vertical ones a single offset. Wires in the
 * document are hidden in the active view, and the conduit category is made visible before picking
 * with ConduitFilter. The largest offset of the kept conduits, in millimetres, seeds the dialog.
 * On OK the typed value is converted to feet and written to each kept conduit's offset, and the
 * wires are unhidden before success is returned. Any exception makes the command return Failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using WelviVio.Revit;
using Assist;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI.Selection;

namespace CalriFen.WirePlace {
    /// <summary>
    /// The js field is the endpoint tolerance in Revit internal units (feet), so coordinate
    /// differences under 0.01 ft count as equal.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class CmdModifyConduitLevel : HYCommandAuto{
        /// <summary>
        /// 精度设定
        /// </summary>
        double js = 0.01;
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements) {
            try {
                UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
                Selection selection = uiDoc.Selection;
                Document doc = uiDoc.Document;
                //先隐藏所有导线图元
                ElementSet elems = new ElementSet ();
                FilteredElementCollector colleack = new FilteredElementCollector (uiDoc.ActiveView.Document);
                // Collects wires from the whole document, not only those in the view; they are
                // then hidden in the active view.
                IList<Element> wires  = colleack.OfClass(typeof(Wire)).OfCategory((BuiltInCategory.OST_Wire)).ToElements ();
                if (wires.Count > 0) {
                    foreach(Element ele in wires){
                        elems.Insert (ele);
                    }
                    //隐藏
                    RevitViewExtension.HideHYElements (doc.ActiveView, elems);
                    doc.Regenerate ();
                }
                //显示线管的类型
                Categories categeries = uiDoc.Document.Settings.Categories;
                Category viewCategory = categeries[BuiltInCategory.OST_Conduit];
                // Turns the conduit category on in the active view so conduits can be picked.
                doc.ActiveView.setVisibility(viewCategory, true);
                //选择需要修改标高的线管
                IList<Reference> res = selection.PickObjects(ObjectType.Element, new ConduitFilter(),
                    "请选择要修改标高的线管");
                // PickObjects throws when the user cancels the pick, and that exception ends in
                // the catch, so Failed is returned rather than Cancelled.
                if (res.Count <= 0) {
                    MessageBox.Show("选择的对象里没有线管，请重新选择！", "鸿业提示");
                    return Result.Cancelled;
                }
                List<Conduit> lstConduit = new List<Conduit>();
                // Starts at 0, so if no conduit is kept, or all kept offsets are negative, the
                // dialog receives 0.
                double height = 0;
                foreach (Reference re in res) {
                    Conduit wire = uiDoc.Document.GetElement(re) as Conduit;
                    LocationCurve wireline = wire.Location as LocationCurve;
                    XYZ startpoint = wireline.Curve.get_EndPoint(0);
                    XYZ endpoint = wireline.Curve.get_EndPoint(1);
                    // Keeps a conduit unless it is vertical. For example, endpoints (0,0,0) and
                    // (0,0,10) have X and Y differences under js and a Z difference above it, so
                    // that conduit is skipped. Endpoints (0,0,0) and (5,0,0) differ by 5 in X, so
                    // that conduit is kept. A zero-length conduit is kept because its Z difference
                    // is not above js.
                    if (   !(Math.Abs(startpoint.X-endpoint.X) < js) || !(Math.Abs(startpoint.Y-endpoint.Y) < js) //线管水平投影长度不为0
                         || !(Math.Abs(startpoint.Z - endpoint.Z) > js)){ //或竖直方向长度为0
                        double eleHeight = AssistFunc.feetToMM(wire.get_Parameter(BuiltInParameter.RBS_OFFSET_PARAM).AsDouble ());
                        if (eleHeight > height) { //取线管中心标高的最大值
                            height = eleHeight;
                        }
                        lstConduit.Add (wire);//过滤掉竖直的线管
                    }
                }
                using (DlgModifyConduitLevel dlg = new DlgModifyConduitLevel(height )) {
                    DialogResult result = dlg.ShowDialog ();
                    if (result == DialogResult.Cancel) {
                        return Result.Cancelled;
                    } else if (result == DialogResult.OK){
                        //修改标高
                        double newHeight = AssistFunc.mmToFeet(Convert.ToDouble(dlg.txtHeight.Text));//标高-->英尺
                        foreach (Conduit line in lstConduit) {
                            line.get_Parameter (BuiltInParameter.RBS_OFFSET_PARAM).Set(newHeight);
                            // Adds each modified conduit to the UI selection.
                            selection.Elements.Add(line);//刷新当前选择集
                        }
                    }
                }
                if (elems.Size > 0) {
                    RevitViewExtension.UnHideHYElements(doc.ActiveView, elems);
                }
                return Result.Succeeded;
            } catch (Exception) {
                return Result.Failed;
            }
        }
    }
    /// <summary>
    /// Only elements in the conduit category can be picked, tested by comparing the enum name of
    /// the element's category id with OST_Conduit. AllowReference refuses every reference.
    /// </summary>
    public class ConduitFilter : ISelectionFilter {
        public bool AllowElement(Element element) {
            if (((BuiltInCategory)element.Category.Id.IntegerValue).ToString() == BuiltInCategory.OST_Conduit.ToString()) {
                return true;
            } else {
                return false;
            }
        }

        public bool AllowReference(Reference refer, XYZ point) {
            return false;
        }
    }
}
