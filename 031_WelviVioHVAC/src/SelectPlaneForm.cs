/*
 * Lets the user choose a working plane in the active Revit floor or ceiling plan view and returns
 * it in planeParam. A constructor stores the document, a layType flag and the starting offset
 * text. On load, FilterLevelPlane fills the list with the level plane, an optional ceiling plane
 * and horizontal reference planes between them, and the radio buttons are enabled or disabled. The
 * radio handlers enable the list or the name and offset boxes. OK builds planeParam from whichever
 * radio button is checked and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using WelviVio.LIB;
using WelviVio.Revit;
using HYLIB = WelviVio.LIB;

namespace WelviVio.HVAC
{
    public partial class SelectPlaneForm : Form
    {
        /// <summary>
        /// Any value other than 0 disables the vertical option at load, unless the version check
        /// there enables it again.
        /// </summary>
        private int layType;
        private Document doc = null;

        /// <summary>
        /// Read by the caller after the dialog closes with OK; btnOk_Click assigns it only on the
        /// success path.
        /// </summary>
        public WelviVio.LIB.ListItemPlane planeParam;

        /// <summary>
        /// 平面构件的起点高程
        /// </summary>
        private double activeLevelHeight;

        /// <summary>
        /// doc stays null here, so Load skips filling the plane list.
        /// </summary>
        public SelectPlaneForm()
        {
            InitializeComponent();

        }

        public SelectPlaneForm(int layType,string offSet ,Document doc)
        {
            InitializeComponent();
            this.layType = layType;            
            this.hytbPlaneOffset.Text = offSet;
            this.doc = doc;
        }

        /// <summary>
        /// Same as the three-argument constructor, with layType fixed at 0.
        /// </summary>
        public SelectPlaneForm(string offSet, Document doc)
        {
            InitializeComponent();
            this.layType = 0;
            this.hytbPlaneOffset.Text = offSet;
            this.doc = doc;
        }

        private void SelectPlaneForm_Load(object sender, EventArgs e)
        {
            if (doc !=null)
            {
                FilterLevelPlane();
                if (lsbPlane.Items.Count>0)
                {
                    // Selecting the first item raises SelectedIndexChanged, which fills
                    // tbLevelOffset.
                    lsbPlane.SelectedItem = lsbPlane.Items[0];
                }
            }

            if (layType !=0)
            {
                rdoVertical.Enabled = false;
            }

            hytbPlaneName.Enabled = false;
            hytbPlaneOffset.Enabled = false;

            // This runs last so that it overrides the earlier settings: only the vertical option
            // stays usable, and it is re-enabled even when layType disabled it.
            if (RevitVersion.Version != "2012")
            {
                rdoVertical.Checked = true;
                rdoLevel.Enabled = false;
                rdoCustom.Enabled = false;
                rdoVertical.Enabled = true;
            }
        }

        private void FilterLevelPlane()
        {

            if (ViewType.FloorPlan != doc.ActiveView.ViewType && ViewType.CeilingPlan != doc.ActiveView.ViewType)
            {
                return;
            }

            // The level of the active plan view; its elevation is the base for every offset below.
            ElementId levelId = doc.ActiveView.GenLevel.Id;
            
            IList<Element> refPlanes = HYElementFilter.GetElementByCategory(doc, BuiltInCategory.OST_CLines);
            
            //显示顶面高度
            double ceilingPlaneHeight = activeLevelHeight;
            if (null != levelId)
            {
                activeLevelHeight = (doc.GetElementById(levelId) as Level).Elevation;
                ceilingPlaneHeight = activeLevelHeight;
            }
            
            IList<Element> levels = HYElementFilter.GetElementByCategory(doc, BuiltInCategory.OST_Levels);
            
            //用来获取顶部高程，便于判断是否显示参照平面，对于不是100mm倍数的参照平面进行判断显示
            double temHeight = activeLevelHeight;
            double offsetClip = 100;
            // Keeps the nearest level more than 0.0001 and less than 100 above the active level.
            // For example, active 10 with levels 12 and 20 gives offsetClip 2 and
            // ceilingPlaneHeight 12.
            foreach (Element e in levels)
            {
                if (e is Level)
                {
                    temHeight = (e as Level).Elevation;
                    if (temHeight-activeLevelHeight >0.0001 && temHeight-activeLevelHeight < offsetClip)
                    {
                        offsetClip = temHeight-activeLevelHeight;
                        ceilingPlaneHeight = temHeight;
                    }
                }

            }
            
            // Set before items are added, so the list shows each plane's PlaneName.
            lsbPlane.ValueMember = "PlaneId";
            lsbPlane.DisplayMember = "PlaneName";

            //首先添加楼层平面
            HYLIB.ListItemPlane levelPlane = new HYLIB.ListItemPlane(0, "楼层平面", 0);
            // The level and ceiling items store absolute elevations, while reference-plane items
            // store heights relative to the level.
            levelPlane.OffSet = activeLevelHeight;
            this.lsbPlane.Items.Add(levelPlane);

            //判断是否需要添加天花板平面，存储天花板平面的标高值
            if (Math.Abs(ceilingPlaneHeight - activeLevelHeight) >0.0001)
            {
                HYLIB.ListItemPlane ceilingPlane = new HYLIB.ListItemPlane(0, "天花板平面", 1);
                ceilingPlane.OffSet = ceilingPlaneHeight;
                this.lsbPlane.Items.Add(ceilingPlane);
                
            }
            double refPlaneHeight;
            //添加顶设置的水平参照平面
            foreach (Element ele in refPlanes)
            {
                if (ele is ReferencePlane)
                {
                    // Only horizontal planes, those whose normal is +Z or -Z, are listed.
                    if ((ele as ReferencePlane).Normal.IsAlmostEqualTo(new XYZ(0, 0, 1)) 
                        || (ele as ReferencePlane).Normal.IsAlmostEqualTo(new XYZ(0, 0, -1)))
                    {
                        refPlaneHeight = (ele as ReferencePlane).Plane.Origin.Z;
                        // A plane qualifies if its Z lies between the level and the ceiling, with
                        // 0.0001 tolerance on both ends.
                        if ( refPlaneHeight> activeLevelHeight - 0.0001 && refPlaneHeight < ceilingPlaneHeight + 0.0001)
                        {
                            HYLIB.ListItemPlane customPlane = new HYLIB.ListItemPlane(ele.Id.IntegerValue, ele.Name.Trim(), 2);
                            customPlane.OffSet = refPlaneHeight - activeLevelHeight;
                            this.lsbPlane.Items.Add(customPlane);
                        }
                        else if (Math.Abs(activeLevelHeight-ceilingPlaneHeight)<0.0001 && refPlaneHeight> activeLevelHeight - 0.0001)
                        {
                            HYLIB.ListItemPlane customPlane = new HYLIB.ListItemPlane(ele.Id.IntegerValue, ele.Name.Trim(), 2);
                            customPlane.OffSet = refPlaneHeight - activeLevelHeight;
                            this.lsbPlane.Items.Add(customPlane);
                        }                           
                    }
                }
            } 
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Offsets depend on the plan view's level, so other view types are rejected.
            if (ViewType.FloorPlan != doc.ActiveView.ViewType && ViewType.CeilingPlan != doc.ActiveView.ViewType)
            {
                MessageBox.Show("请在平面视图中进行布置", "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            planeParam = new HYLIB.ListItemPlane();
            if (this.rdoLevel.Checked)
            {
                planeParam = this.lsbPlane.SelectedItem as HYLIB.ListItemPlane;
            }
            else if(rdoVertical.Checked)
            {
                // The vertical choice carries only PlaneType 4 on an otherwise default item.
                planeParam.PlaneType = 4;
            }else{
                IList<Element> refPlanes = HYElementFilter.GetElementByCategory(doc, BuiltInCategory.OST_CLines);
                foreach (Element elem in refPlanes)
                {
                    // Rejects a name that exactly matches the trimmed text of any existing
                    // reference plane name.
                    if (elem is ReferencePlane && (elem as ReferencePlane).Name == this.hytbPlaneName.Text.Trim())
                    {
                        MessageBox.Show("平面名称重复", "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        hytbPlaneName.Focus();
                        return;
                    }
                }

                planeParam.PlaneName = this.hytbPlaneName.Text.Trim();
                planeParam.PlaneType = 3;
                // The typed value is treated as metres: multiplied by 1000, converted from
                // millimetres to API units, and added to the level elevation. For example, "2.5"
                // becomes 2500 mm above the level.
                planeParam.OffSet = this.activeLevelHeight + UnitConvert.CovertToAPI(Convert.ToDouble(this.hytbPlaneOffset.Text) * 1000, DisplayUnitType.DUT_MILLIMETERS);
            
            }


            DialogResult = DialogResult.OK;
        }

        private void rdoLevel_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoLevel.Checked)
            {
                lsbPlane.Enabled = true;
            }
            else
            {
                lsbPlane.Enabled = false;
            }
        }

        private void rdoCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoCustom.Checked)
            {
                hytbPlaneName.Enabled = true;
                hytbPlaneOffset.Enabled = true;
            }
            else
            {
                hytbPlaneName.Enabled = false;
                hytbPlaneOffset.Enabled = false;
            }
        }

        private void lsbPlane_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lsbPlane.SelectedItem != null)
            {
                // Converts OffSet with feetTomm, divides by 1000, and cuts the result to 2 digits
                // for display.
                this.tbLevelOffset.Text = StringTools.CutOffEfficacious((NumbericTools.feetTomm((this.lsbPlane.SelectedItem as HYLIB.ListItemPlane).OffSet) / 1000).ToString(), 2);
            }
        }
    }
}
