/*
 * Shows a small dialog over a list of element ids, letting the user select and zoom to all of them
 * at once or step through them one at a time. The constructor stores the document and the id list,
 * shortens the form and finds the open UI view of the active view; the caller then sets the
 * message with SetOutput. The step buttons move a wrapping index and call ShowElement, which
 * selects one element and zooms the active view around its box, scaled by the slider. The slider
 * value is written to a temp file on close and read back on load.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

#endregion

namespace CydaRio.WallModule.EditOutWall
{
    public partial class ViewResultsForm : System.Windows.Forms.Form
    {
        private UIDocument m_UIDoc;
        /// <summary>
        /// The open UI view whose view id matches the document's active view. It stays null if no
        /// open view matches, and ShowElement zooms through it.
        /// </summary>
        private UIView m_ActiveUIView;

        private List<ElementId> m_ElementsIdList = new List<ElementId>();
        /// <summary>
        /// Position of the element shown by single stepping. It starts at 0, and both step buttons
        /// wrap it around the ends of the list.
        /// </summary>
        private int m_ShowIndex = 0;

        /// <summary>
        /// When true, the form is 25 pixels shorter, so the row with the zoom slider and its label
        /// lies below the client area. btnExtend_Click flips the flag and the height together.
        /// </summary>
        private bool m_Unfold = true;                                                                      //界面当前是否展开
        /// <summary>
        /// Set to true at start and by the view-all button, and to false by the step buttons. The
        /// slider re-zooms only while it is false.
        /// </summary>
        private bool m_ShowAll = true;                                                                     //当前是否处于全部显示状态
        public ViewResultsForm(UIDocument uiDoc, List<ElementId> elementsIdList)
        {
            m_UIDoc = uiDoc;
            m_ElementsIdList = elementsIdList;
            InitializeComponent();

            #region 初始化界面
            this.btnExtend.Image = global::CydaRio.Properties.Resources.Unfold;
            m_Unfold = true;
            m_ShowAll = true;
            this.Height -= 25;
            // With no ids, every action button except Cancel and the fold button is disabled, so
            // the step handlers never index an empty list.
            if (m_ElementsIdList.Count == 0)
            {
                btnPrevious.Enabled = false;
                btnView.Enabled = false;
                btnNext.Enabled = false;
                trackBarZoom.Enabled = false;
                btnOk.Enabled = false;
            }
            #endregion

            #region 初始化视图参数
            m_ShowIndex = 0;
            var  uiViews = m_UIDoc.GetOpenUIViews();
            // Matches open UI views by view id, because zooming needs a UIView rather than the
            // View that ActiveView returns.
            foreach (UIView view in uiViews)
            {
                if (view.ViewId.Equals(m_UIDoc.ActiveView.Id))
                {
                    m_ActiveUIView = view;
                    break;
                }
            }
            #endregion
        }

        #region public function
        /// <summary>
        /// 设置输出显示的信息
        /// </summary>
        /// <param name="output"></param>
        public void SetOutput(string output)
        {
            if (m_ElementsIdList.Count == 0)
            {
                lbOutput.Text = "没有搜索到需要处理的外墙";
            }
            else
            {
                lbOutput.Text = output;
            }
            // Centres the label horizontally. For example, a form 281 wide and a label 41 wide
            // give Left = 120.
            lbOutput.Left = (this.Width - lbOutput.Width) / 2;
        }
        #endregion

        #region Event Handler
        private void btnView_Click(object sender, EventArgs e)
        {
            if (m_ElementsIdList.Count > 0)
            {
                HighlightWall(m_ElementsIdList);
                m_UIDoc.ShowElements(m_ElementsIdList);
                m_ShowAll = true;
            }
            
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            //得到上一个显示的的索引
            m_ShowIndex--;
            // With 3 ids, stepping back from index 0 gives -1, which wraps to index 2.
            if (m_ShowIndex == -1)
            {
                m_ShowIndex = m_ElementsIdList.Count - 1;            //显示最后一个元素
            }
            Element ele = m_UIDoc.Document.GetElement(m_ElementsIdList[m_ShowIndex]);
            ShowElement(ele);
            m_ShowAll = false;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            m_ShowIndex++;
            // With 3 ids, index 2 steps to 3 and wraps to 0. Because the index starts at 0, the
            // first press of this button shows index 1.
            if (m_ShowIndex == m_ElementsIdList.Count)
            {
                m_ShowIndex = 0;                                               //显示第一个元素
            }
            Element ele = m_UIDoc.Document.GetElement(m_ElementsIdList[m_ShowIndex]);
            ShowElement(ele);
            m_ShowAll = false;
        }

        /// <summary>
        /// 向前或向后查看后，改变显示的界面视图
        /// </summary>
        /// <param name="ele"></param>
        private void ShowElement(Element ele)
        {
            // The selection change and the zoom run inside one transaction on the document, which
            // is committed at the end.
            using (Transaction trans = new Transaction(m_UIDoc.Document, "CydaRio.WallModule.ShowOutWall"))
            {
                trans.Start();
                HighlightWall(ele);
                BoundingBoxXYZ box = ele.get_BoundingBox(m_UIDoc.ActiveView);
                // When the element has no box in the active view, a wall gets a flat box built
                // from its location curve. The U and V bounds become X and Y, with Z set to 0.
                if (box == null)
                {
                    Wall wall = ele as Wall;
                    if (wall == null)
                    {
                        return;
                    }
                    Autodesk.Revit.DB.Curve curve = (wall.Location as LocationCurve).Curve;
                    // Only curves whose exact type is Line or Arc get a fallback box. Any other
                    // curve leaves the box null, and the method returns without zooming.
                    if (curve.GetType() == typeof(Autodesk.Revit.DB.Line))
                    {
                        var boundBox = Utils.Geometry.CalculateBoundingBox2D(curve as Line);
                        box = new BoundingBoxXYZ();
                        box.Min = new XYZ(boundBox.Min.U, boundBox.Min.V, 0);
                        box.Max = new XYZ(boundBox.Max.U, boundBox.Max.V, 0);
                    }
                    else if (curve.GetType() == typeof(Autodesk.Revit.DB.Arc))
                    {
                        var boundBox = Utils.Geometry.CalculateBoundingBox2D(curve as Arc);
                        box = new BoundingBoxXYZ();
                        box.Min = new XYZ(boundBox.Min.U, boundBox.Min.V, 0);
                        box.Max = new XYZ(boundBox.Max.U, boundBox.Max.V, 0);
                    }
                    if (box == null)
                    {
                        return;
                    }
                }

                // The slider range is -5 to 5. A value of 0 keeps the coefficient at 2, a value of
                // 3 gives 2 × 4 = 8, and -3 gives 2 / 4 = 0.5.
                double coefficient = 2;
                int zoomValue = trackBarZoom.Value;
                if (zoomValue > 0)
                {
                    coefficient = coefficient * (zoomValue + 1);
                }
                else if (zoomValue < 0)
                {
                    coefficient = coefficient / (-zoomValue + 1);
                }
                // Each corner is pushed outward along the box diagonal by coefficient times the
                // diagonal length. For a diagonal of 10 and a coefficient of 2, each corner moves
                // 20, so the zoom rectangle's diagonal becomes 50.
                XYZ dir = (box.Min - box.Max).Normalize();                                         //矩形范围第一个角点的方向
                XYZ dir2 = -dir;                                                                            //第二个角点的方向
                double dis = (box.Min - box.Max).GetLength();
                XYZ p1 = box.Min + dir * dis * coefficient;                                     //使矩形范围扩大coefficient倍
                XYZ p2 = box.Max + dir2 * dis * coefficient;
                m_ActiveUIView.ZoomAndCenterRectangle(p1, p2);
                trans.Commit();
            }
        }

        /// <summary>
        /// 改变外墙构件的颜色
        /// </summary>
        /// <param name="ele"></param>
        private void HighlightWall(Element ele)
        {
            // Clearing the selection first makes the given wall the only selected element, which
            // is how it is marked in the view.
            SelElementSet selSet = m_UIDoc.Selection.Elements;
            selSet.Clear();
            selSet.Add(ele);
        }

        /// <summary>
        /// 改变多个外墙构件的颜色
        /// </summary>
        /// <param name="idList"></param>
        private void HighlightWall(List<ElementId> idList)
        {
            // Replaces the current selection with every element in the list, in list order.
            SelElementSet selSet = m_UIDoc.Selection.Elements;
            selSet.Clear();
            foreach (ElementId  id in idList)
            {
                Element element = m_UIDoc.Document.GetElement(id);
                selSet.Add(element);
            }
        }
        /// <summary>
        /// 恢复外墙构件的颜色
        /// </summary>
        private void UnHighlightWall()
        {
            SelElementSet selSet = m_UIDoc.Selection.Elements;
            selSet.Clear();
        }

        private void btnExtend_Click(object sender, EventArgs e)
        {
            if (m_Unfold)
            {
                this.btnExtend.Image = global::CydaRio.Properties.Resources.Fold;
                this.Height += 25;
                m_Unfold = false;
            }
            else
            {
                this.btnExtend.Image = global::CydaRio.Properties.Resources.Unfold;
                this.Height -= 25;
                m_Unfold = true;
            }
        }

        private void trackBarZoom_Scroll(object sender, EventArgs e)
        {
            // Re-zooms the current single element only after a step button has been used. While
            // all elements are shown, moving the slider only changes the value that the next step
            // will use.
            if (m_ShowIndex >= m_ElementsIdList.Count || m_ShowIndex == -1)
            {
                return;
            }
            if (!m_ShowAll)
            {
                Element ele = m_UIDoc.Document.GetElement(m_ElementsIdList[m_ShowIndex]);
                if (ele == null) return;
                ShowElement(ele);
            }
        }

        private void ViewResultsForm_Load(object sender, EventArgs e)
        {
            LoadCompornentData();
        }
        private void ViewResultsForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            SaveCompornentData();
        }
        #endregion

        #region 加载、保存组件数据
        /// <summary>
        /// 加载组件的数据
        /// </summary>
        private void LoadCompornentData()
        {
            // The slider value is kept in a fixed file name under the user's temp folder, shared
            // by every instance of this form. If the file is missing, the slider falls back to 0.
            string path = Path.GetTempPath();
            string fileName = path + "ViewResultsForm" + ".dat";
            if (!File.Exists(fileName))
            {
                trackBarZoom.Value = 0;
                return;
            }
            FileStream fStream = new FileStream(fileName, FileMode.Open);
            StreamReader sReader = new StreamReader(fStream);
            sReader.BaseStream.Seek(0, SeekOrigin.Begin);

            //得到数据
            trackBarZoom.Value = Convert.ToInt32(sReader.ReadLine());

            sReader.Close();
            fStream.Close();
        }
        /// <summary>
        /// 保存组件的数据
        /// </summary>
        private void SaveCompornentData()
        {
            string path = Path.GetTempPath();
            string fileName = path + "ViewResultsForm" + ".dat";
            // FileMode.Create overwrites any earlier file. The value is written as one text line,
            // which LoadCompornentData reads back with ReadLine.
            FileStream fStream = new FileStream(fileName, FileMode.Create);
            StreamWriter sWriter = new StreamWriter(fStream);
            //保存数据
            sWriter.WriteLine(trackBarZoom.Value);
            sWriter.Flush();
            sWriter.Close();
            fStream.Close();

        }
        #endregion

        #region 按钮悬浮时tooltip显示
        private void btnPrevious_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The tooltip is set only when its text differs from the Tag, so repeated mouse-move
            // events do not reset it each time. The same check is used for the other three
            // buttons.
            if (this.toolTipShowOutWall.GetToolTip(btnPrevious) == btnPrevious.Tag.ToString())
            {
                return;
            }
            this.toolTipShowOutWall.SetToolTip(btnPrevious, btnPrevious.Tag.ToString());
        }

        private void btnView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.toolTipShowOutWall.GetToolTip(btnView) == btnView.Tag.ToString())
            {
                return;
            }
            this.toolTipShowOutWall.SetToolTip(btnView, btnView.Tag.ToString());
        }

        private void btnNext_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.toolTipShowOutWall.GetToolTip(btnNext) == btnNext.Tag.ToString())
            {
                return;
            }
            this.toolTipShowOutWall.SetToolTip(btnNext, btnNext.Tag.ToString());
        }

        private void btnExtend_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.toolTipShowOutWall.GetToolTip(btnExtend) == btnExtend.Tag.ToString())
            {
                return;
            }
            this.toolTipShowOutWall.SetToolTip(btnExtend, btnExtend.Tag.ToString());
        }
        #endregion
    }
}
