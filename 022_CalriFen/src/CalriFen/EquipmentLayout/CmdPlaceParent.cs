/*
 * Static helpers for equipment placement. FilterCeiling takes two points and draws a vertical line
 * through their midpoint. It returns the first CeilingAndFloor on the active view's level whose
 * upward-facing planar face that line crosses, and shows a message and returns null when none
 * does. The ToolStrip part builds a placement-mode toolbar from a list of keys and makes its
 * buttons act like radio buttons. It records the picked mode in the shared static m_insertType for
 * placement code to read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Assist;
using WelviVio.LIB;
namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// Every member except the empty constructor is static, so m_insertType keeps its value across
    /// instances while the assembly stays loaded.
    /// </summary>
    [Transaction(TransactionMode.Manual),
    Regeneration(RegenerationOption.Manual)]
    /// <summary>
    /// 放根设备入口程序
    /// </summary>
    public class CmdPlaceParent
    {
        
        public static Document m_doc ;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CmdPlaceParent()
        {
        }

        /// <summary>
        /// Callers must check for null. The active view must have a generating level, since
        /// lev.Name is read for every candidate.
        /// </summary>
        public static CeilingAndFloor FilterCeiling(Document doc, XYZ startPoint, XYZ endPoint)
        {
            Autodesk.Revit.DB.View view = doc.ActiveView;
            Level lev = view.GenLevel;
            // For (0,0,0) and (10,4,0), the midpoint is (5,2,0).
            XYZ p = (startPoint + endPoint) / 2.0;//中点
            // An unbound line runs both ways along Z, so only the midpoint's X and Y matter, and a
            // face above or below it can match.
            Autodesk.Revit.DB.Line lin = Autodesk.Revit.DB.Line.CreateUnbound(p, new XYZ(0, 0, 1));//垂直向上的一条无界线
            // 需要找到和lin相交的天花板。遍历当前层，顶棚的面法线方向向下，是和lin相交的那个。
            // 不能遍历所有层，因为要确定属于哪个层对应的顶棚！

            FilteredElementCollector FilterCeiling = new FilteredElementCollector(doc);
            // Collects every CeilingAndFloor in the document; the level-name test below narrows
            // them.
            IList<Element> CeilAndFloorList = FilterCeiling.OfClass(typeof(Autodesk.Revit.DB.CeilingAndFloor)).ToElements();
            Options geomOptions = new Options();
            geomOptions.ComputeReferences = true;
            foreach (Element ele in CeilAndFloorList)
            {
                // Levels are compared by name, not by id. Elements on other levels are passed over;
                // only the final message shows when nothing matches.
                if (ele.Level.Name == lev.Name)
                {
                    // 转换为Version API，并且面的位置要在下方

                    foreach (GeometryObject geomObject in RevitVersionFuncs.GetGeometryObjectArray(ele.get_Geometry(geomOptions)))
                    {
                        Solid solid = geomObject as Solid;
                        // Solids with no edges carry no usable faces and are skipped.
                        if ((null != solid) && (0 < solid.Edges.Size))
                        {
                            FaceArray faces = solid.Faces;
                            for (int i = 0; i < faces.Size; i++)
                            {
                                // The "as" cast yields null for curved faces, which are skipped.
                                PlanarFace face = faces.get_Item(i) as PlanarFace;
                                // Only faces whose normal is +Z pass, which means top faces.
                                // Overlap means the line passes through the face's bounded area,
                                // not just its plane. The first match wins, so collector order
                                // decides among elements that overlap in plan.
                                if (null != face && face.Normal.IsAlmostEqualTo(new XYZ(0, 0, 1)) &&
                                    SetComparisonResult.Overlap == face.Intersect(lin))
                                {
                                    // The class filter already guarantees the type, so this cast
                                    // yields the element itself.
                                    return ele as CeilingAndFloor;
                                }
                            }
                        }
                    }
                }
            }
            // Reached when no element on the level has a matching face, including when the level
            // has no such elements.
            MessageBox.Show("未能得到吊顶对象！", "恒远提示！");
            return null;
        }

        #region toolstripbutton事件交互
        public static int m_insertType = 0;

        /// <summary>
        /// Each handler sets its mode, unchecks every item and checks the sender, giving radio
        /// behaviour. Every item is cast to ToolStripButton, so the strip must hold nothing else or
        /// the cast throws.
        /// </summary>
        public static void tsBtnAny_Click(object sender, EventArgs e)
        {
            m_insertType = 0;
            ToolStrip parent = ((ToolStripButton)sender).GetCurrentParent();
            for (int i = 0; i < parent.Items.Count; i++)
            {
                ((ToolStripButton)parent.Items[i]).Checked = false;
            }
            ((ToolStripButton)sender).Checked = true;
        }

        public static void tsBtnRect_Click(object sender, EventArgs e)
        {
            m_insertType = 2;
            ToolStrip parent = ((ToolStripButton)sender).GetCurrentParent();
            for (int i = 0; i < parent.Items.Count; i++)
            {
                ((ToolStripButton)parent.Items[i]).Checked = false;
            }
            ((ToolStripButton)sender).Checked = true;
        }

        public static void tsBtnLine_Click(object sender, EventArgs e)
        {
            m_insertType = 3;
            ToolStrip parent = ((ToolStripButton)sender).GetCurrentParent();
            for (int i = 0; i < parent.Items.Count; i++)
            {
                ((ToolStripButton)parent.Items[i]).Checked = false;
            }
            ((ToolStripButton)sender).Checked = true;
        }

        /// <summary>
        /// Arc is 1 and Rect is 2; each value follows its handler, not the button's position in the
        /// strip.
        /// </summary>
        public static void tsBtnArc_Click(object sender, EventArgs e)
        {
            m_insertType = 1;
            ToolStrip parent = ((ToolStripButton)sender).GetCurrentParent();
            for (int i = 0; i < parent.Items.Count; i++)
            {
                ((ToolStripButton)parent.Items[i]).Checked = false;
            }
            ((ToolStripButton)sender).Checked = true;
        }

        public static void tsBtnVolume_Click(object sender, EventArgs e)
        {
            m_insertType = 4;
            ToolStrip parent = ((ToolStripButton)sender).GetCurrentParent();
            for (int i = 0; i < parent.Items.Count; i++)
            {
                ((ToolStripButton)parent.Items[i]).Checked = false;
            }
            ((ToolStripButton)sender).Checked = true;
        }

        /// <summary>
        /// Checks only the button at index. An out-of-range index throws from the items indexer,
        /// and the catch checks the first item instead; for example, index 7 on a five-button strip
        /// checks item 0. m_insertType is not changed, so the caller must keep it matched. On an
        /// empty strip, the fallback throws as well.
        /// </summary>
        public static void ClearToolStrip(ToolStrip toostrip, int index)
        {
            for (int i = 0; i < toostrip.Items.Count; i++)
            {
                ((ToolStripButton)toostrip.Items[i]).Checked = false;
            }
            try
            {
                ((ToolStripButton)toostrip.Items[index]).Checked = true;
            }
            catch (Exception)
            {
                ((ToolStripButton)toostrip.Items[0]).Checked = true;
            }
        }

        /// <summary>
        /// Rebuilds the strip in list order. Unknown keys are skipped, and a repeated key adds
        /// another button. Only the Any button starts checked, and index only chooses the Any icon.
        /// </summary>
        public static void SelectToolStrip(ToolStrip toostrip, List<string> list, int index)
        {
            // Removes the previous buttons from the strip; they are not disposed here.
            toostrip.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                switch (list[i])
                {
                    case "Any":
                        ToolStripButton tsBtnAny = new ToolStripButton();
                        tsBtnAny.AutoSize = false;
                        tsBtnAny.Checked = true;
                        tsBtnAny.CheckState = CheckState.Checked;
                        tsBtnAny.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        // Index 0 to 6 picks the Any icon; any other index leaves the button with
                        // no image.
                        switch (index)
                        {
                            case 0:
                                tsBtnAny.Image = Resources.GetImage("Any24");
                                tsBtnAny.ImageTransparentColor = System.Drawing.Color.Magenta;
                                break;
                            case 1:
                                tsBtnAny.Image = Resources.GetImage("Switch24");
                                tsBtnAny.ImageTransparentColor = System.Drawing.Color.Magenta;
                                break;
                            case 2:
                                tsBtnAny.Image = Resources.GetImage("Socket24");
                                tsBtnAny.ImageTransparentColor = System.Drawing.Color.Magenta;
                                break;
                            case 3:
                                tsBtnAny.Image = Resources.GetImage("Machinery24");
                                tsBtnAny.ImageTransparentColor = System.Drawing.Color.Magenta;
                                break;
                            case 4:
                                tsBtnAny.Image = Resources.GetImage("SwitchBox24");
                                tsBtnAny.ImageTransparentColor = System.Drawing.Color.Magenta;
                                break;
                            case 5:
                                tsBtnAny.Image = Resources.GetImage("SwitchBoxes24");
                                tsBtnAny.ImageTransparentColor = System.Drawing.Color.Magenta;
                                break;
                            case 6:
                                tsBtnAny.Image = Resources.GetImage("Transformer24");
                                tsBtnAny.ImageTransparentColor = System.Drawing.Color.Magenta;
                                break;
                            default:
                                break;
                        }
                        tsBtnAny.Name = "tsBtnAny";
                        tsBtnAny.Size = new System.Drawing.Size(24, 24);
                        tsBtnAny.Text = "点取点插入设备";
                        // The handlers are the static methods above, so every strip built here
                        // writes the same m_insertType.
                        tsBtnAny.Click += new System.EventHandler(tsBtnAny_Click);
                        toostrip.Items.Add(tsBtnAny);
                        break;
                    case "Arc":
                        ToolStripButton tsBtnArc = new ToolStripButton();
                        tsBtnArc.AutoSize = false;
                        tsBtnArc.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        tsBtnArc.Image = Resources.GetImage("Arc24");
                        tsBtnArc.ImageTransparentColor = System.Drawing.Color.Magenta;
                        tsBtnArc.Name = "tsBtnArc";
                        tsBtnArc.Size = new System.Drawing.Size(24, 24);
                        tsBtnArc.Text = "扇形范围插入设备";
                        tsBtnArc.Click += new System.EventHandler(tsBtnArc_Click);
                        toostrip.Items.Add(tsBtnArc);
                        break;
                    case "Rect":
                        ToolStripButton tsBtnRect = new ToolStripButton();
                        tsBtnRect.AutoSize = false;
                        tsBtnRect.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        tsBtnRect.Image = Resources.GetImage("Rect24");
                        tsBtnRect.ImageTransparentColor = System.Drawing.Color.Magenta;
                        tsBtnRect.Name = "tsBtnRect";
                        tsBtnRect.Size = new System.Drawing.Size(24, 24);
                        tsBtnRect.Text = "矩形范围插入设备";
                        tsBtnRect.Click += new System.EventHandler(tsBtnRect_Click);
                        toostrip.Items.Add(tsBtnRect);
                        break;
                    case "Line":
                        ToolStripButton tsBtnLine = new ToolStripButton();
                        tsBtnLine.AutoSize = false;
                        tsBtnLine.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        tsBtnLine.Image = Resources.GetImage("Line24");
                        tsBtnLine.ImageTransparentColor = System.Drawing.Color.Magenta;
                        tsBtnLine.Name = "tsBtnLine";
                        tsBtnLine.Size = new System.Drawing.Size(24, 24);
                        tsBtnLine.Text = "拉线布置设备";
                        tsBtnLine.Click += new System.EventHandler(tsBtnLine_Click);
                        toostrip.Items.Add(tsBtnLine);
                        break;
                    case "Volume":
                        ToolStripButton tsBtnVolume = new ToolStripButton();
                        tsBtnVolume.AutoSize = false;
                        tsBtnVolume.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        // Volume reuses SwitchBoxes24, the same image that Any gets for index 5.
                        tsBtnVolume.Image = Resources.GetImage("SwitchBoxes24");
                        tsBtnVolume.ImageTransparentColor = System.Drawing.Color.Magenta;
                        tsBtnVolume.Name = "tsBtnVolume";
                        tsBtnVolume.Size = new System.Drawing.Size(24, 24);
                        tsBtnVolume.Text = "批量布置设备";
                        tsBtnVolume.Click += new System.EventHandler(tsBtnVolume_Click);
                        toostrip.Items.Add(tsBtnVolume);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion


    }
}
