/*
 * A modal dialog that sets up how ducts are tagged. On load it reads saved values from the
 * "DuctTag" nodes through tagOperate and uses them to fill the style list with six images and
 * restore the check boxes and the marking mode. Pressing mark checks the input and writes every
 * choice back to those nodes before one SaveXml call. It then leaves markMode, markContentList,
 * markStyle and autoDistance in public fields for the caller to read once DialogResult is Yes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using WelviVio.DataModel;
using Autodesk.Revit.DB.Mechanical;
using WelviVio.LIB;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.HVAC
{
    public partial class FrmMarkDuctTag : Form
    {
        /// <summary>
        /// Set to "Auto" or "Man" by btnMark_Click. If neither radio button is checked, it keeps
        /// its previous value.
        /// </summary>
        public string markMode = "";
        public List<string> markContentList = new List<string>();
        /// <summary>
        /// Only btnMark_Click fills this field, because the local variable of the same name in
        /// FrmMarkDuctTag_Load hides it.
        /// </summary>
        public string markStyle = "";
        /// <summary>
        /// Each name is used as the png file name, the image key, the item text and tag, and the
        /// stored "style" value matched on load.
        /// </summary>
        string[] listImageName = new string[]
        {
            "管线上", "管线中", "引出线上", "引出线中", "引线上", "引线中"
        };

        public FrmMarkDuctTag()
        {
            InitializeComponent();
            this.Icon = Resources.WelviVioIcon;

            // Created before Load runs, since every handler reads or writes settings through it.
            tagOperate = new HYTagOperate();
        }

        public static void SetListViewSpacing(ListView lst, int x, int y)
        {
            // x goes into the high 16 bits and y into the low 16 bits of lParam. For (75, 110)
            // that gives 75 * 65536 + 110 = 4915310.
            SendMessage(lst.Handle.ToInt32(), LVM_SETICONSPACING, 0, x * 65536 + y);
        }

        HYTagOperate tagOperate;

        private void FrmMarkDuctTag_Load(object sender, EventArgs e)
        {
            string markStyle = tagOperate.GetNodeValue("DuctTag", "style");
            string dimeterCheck = tagOperate.GetNodeValue("DuctTag", "diameter");
            string typeCheck = tagOperate.GetNodeValue("DuctTag", "type");
            string flowCheck = tagOperate.GetNodeValue("DuctTag", "flow");
            string velocityCheck = tagOperate.GetNodeValue("DuctTag", "velocity");
            string levelCheck = tagOperate.GetNodeValue("DuctTag", "level");
            string method = tagOperate.GetNodeValue("DuctTag", "method");
            txtDistance.Text = tagOperate.GetNodeValue("DuctTag", "distance");
            tagDis = Convert.ToDouble(tagOperate.GetNodeValue("DuctTag", "tagDistance"));
            autoDis = Convert.ToDouble(tagOperate.GetNodeValue("DuctTag", "autoDis"));

            foreach (var item in listImageName)
            {
                // Image.FromFile throws if the png for a style is missing. The keyed Add below is
                // what lets the item's ImageKey find its picture.
                var imageObject=System.Drawing.Image.FromFile(tagOperate.imagePath + item +".png");
                imageList1.Images.Add(imageObject);
                listView1.LargeImageList.Images.Add(item, imageObject);
                ListViewItem lvi = new ListViewItem();
                lvi.Tag = item;
                lvi.Text = item;
                lvi.ImageKey = item;
                listView1.Items.Add(lvi);

                SetListViewSpacing(listView1, 75, 110);
            }

            // Selects the item whose key equals the stored style. If none match, nothing is
            // selected and btnMark_Click refuses to continue.
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.ImageKey == markStyle)
                    item.Selected = true;
            }

            // Only the exact text "Yes" checks a box; any other value leaves the designer default,
            // which is unchecked.
            if (dimeterCheck == "Yes")
                ckbDiameter.Checked = true;
            if (flowCheck == "Yes")
                ckbFlow.Checked = true;
            if (velocityCheck == "Yes")
                ckbVelocity.Checked = true;
            if (levelCheck == "Yes")
                ckbLevel.Checked = true;
            if (typeCheck == "Yes")
                ckbDuctType.Checked = true;

            // An unknown value checks neither radio button, so txtDistance keeps its designer
            // ReadOnly state.
            switch (method)
            {
                case "single":
                    rbtnSingle.Checked = true;
                    break;
                case "auto":
                    rbtnAutomatic.Checked = true;
                    break;
            }
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Dispose();
        }

        private void rbtnAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            // The spacing box can be edited only in automatic mode.
            if (rbtnAutomatic.Checked == true)
                txtDistance.ReadOnly = false;
            else
                txtDistance.ReadOnly = true;
        }

        private void SetButtonTag(Button button)
        {
        }

        private void SetBtnImage(Button button)
        {
        }

        private void btnStyle1_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            SetButtonTag(button);
            SetBtnImage(button);
        }

        private void btnMark_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
            {
                MessageBox.Show("请选择标注样式");
                return;
            }

            int distance = 0;
            // The text is always parsed, but a valid integer is required only when automatic mode
            // is chosen. In manual mode, unparsable text is still saved as the "distance" node at
            // the end.
            bool distanceValid = int.TryParse(txtDistance.Text, out distance);
            if (rbtnAutomatic.Checked == true && !distanceValid)
            {
                MessageBox.Show("请输入整数间距");
                return;
            }

            if (rbtnAutomatic.Checked == true)
            {
                markMode = "Auto";
                tagOperate.SetNodeValue("DuctTag", "method", "auto");
            }
            else if (rbtnSingle.Checked == true)
            {
                markMode = "Man";
                tagOperate.SetNodeValue("DuctTag", "method", "single");
            }

            // GetTagContent reads only Checked, not Enabled, so flow or velocity boxes that the
            // style selection has disabled are still included if they are checked.
            markContentList = GetTagContent();

            if (ckbDiameter.Checked == true)
                tagOperate.SetNodeValue("DuctTag", "diameter", "Yes");
            else
                tagOperate.SetNodeValue("DuctTag", "diameter", "No");

            if (ckbDuctType.Checked == true)
                tagOperate.SetNodeValue("DuctTag", "type", "Yes");
            else
                tagOperate.SetNodeValue("DuctTag", "type", "No");

            if (ckbFlow.Checked == true)
                tagOperate.SetNodeValue("DuctTag", "flow", "Yes");
            else
                tagOperate.SetNodeValue("DuctTag", "flow", "No");

            if (ckbLevel.Checked == true)
                tagOperate.SetNodeValue("DuctTag", "level", "Yes");
            else
                tagOperate.SetNodeValue("DuctTag", "level", "No");

            if (ckbVelocity.Checked == true)
                tagOperate.SetNodeValue("DuctTag", "velocity", "Yes");
            else
                tagOperate.SetNodeValue("DuctTag", "velocity", "No");

            // SelectedItems[0] exists because of the empty-selection check at the top of the
            // method.
            tagOperate.SetNodeValue("DuctTag", "style", listView1.SelectedItems[0].ImageKey);
            markStyle = listView1.SelectedItems[0].ImageKey;

            // Only an integer value is taken; automatic mode requires one.
            if (distanceValid)
                autoDistance = distance;
            tagOperate.SetNodeValue("DuctTag", "distance", txtDistance.Text);
            // All SetNodeValue changes above are written together here. Setting DialogResult to
            // Yes then closes the modal dialog so the caller can read the public fields.
            tagOperate.SaveXml();
            this.DialogResult = DialogResult.Yes;

        }

        private List<string> GetTagContent()
        {
            // Entries follow a fixed order: diameter, velocity, flow, level, type. For example,
            // with diameter and level checked the list is ["风管尺寸标注", "风管偏移量标注"].
            List<string> selectTagList = new List<string>();
            if (ckbDiameter.Checked == true)
                selectTagList.Add("风管尺寸标注");
            if (ckbVelocity.Checked == true)
                selectTagList.Add("风管风速标注");
            if (ckbFlow.Checked == true)
                selectTagList.Add("风管流量标注");
            if (ckbLevel.Checked == true)
                selectTagList.Add("风管偏移量标注");
            if (ckbDuctType.Checked == true)
                selectTagList.Add("风管系统缩写标注");

            return selectTagList;
        }

        private IndependentTag CreatMarkTag(Document doc,View dbview, XYZ pnt, Duct duct)
        {
            TagMode tagMode = new TagMode();

            tagMode = TagMode.TM_ADDBY_CATEGORY;
            TagOrientation tagOrt = new TagOrientation();

            tagOrt = TagOrientation.Horizontal;

            return doc.Create.NewTag(dbview, duct, false, tagMode, tagOrt, pnt);
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flow and velocity boxes are enabled only for the "引线中" and "引出线中" styles and
            // disabled for the others. When nothing is selected the loop changes nothing, so the
            // boxes keep their last state.
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.Selected)
                {
                    if (item.ImageKey == "引线中" || item.ImageKey == "引出线中")
                    {
                        ckbFlow.Enabled = true;
                        ckbVelocity.Enabled = true;
                    }
                    else
                    {
                        ckbFlow.Enabled = false;
                        ckbVelocity.Enabled = false;
                    }
                }
            }
        }
    }
}
