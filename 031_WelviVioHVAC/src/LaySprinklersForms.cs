/*
 * Shows the sprinkler layout dialog, which places the caller's family tree next to a list of
 * types. Picking a family node fills the type list. The toolbar picks the layout mode, and three
 * of its buttons open a settings sub-dialog at once and keep that dialog's parameter object. On
 * OK, the selection and height are checked, the checked button is turned into a layType code,
 * SprinklersParam is built and the chosen FamilySymbol is created from the family's type table.
 * The caller reads the public fields after the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using SolneRio.DataManager;
using WelviVio.Controls;
using WelviVio.DataModel;
using WelviVio.LIB;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 布置喷头: the sprinkler family and type (from the tree the caller gives), the height and tag
    /// switch, and the layout: single (0), along a line (1), in an area (3, the area window) or
    /// centred (4). The caller reads fs, sprinklersPara, layType and the layout parameters after OK.
    /// </summary>
    public class LaySprinklersForms : Form
    {
        /// <summary>
        /// Set only in btnOk_Click, from the selected family and type name.
        /// </summary>
        public FamilySymbol fs = null;
        public SprinklersParam sprinklersPara = null;
        /// <summary>
        /// Stays 0 (single) unless btnOk_Click finds another checked button; the codes used are 0,
        /// 1, 3 and 4.
        /// </summary>
        public int layType = 0;
        /// <summary>
        /// Each of these three stays null until its layout button is clicked, and is then replaced
        /// every time that sub-dialog closes, whatever its result.
        /// </summary>
        public LayLineParameter layLineParam = null;
        public LayAreaParameter layAreaParam = null;
        public LayMidParameter layMidParam = null;

        private Document doc;
        /// <summary>
        /// Handed to each sub-dialog's constructor.
        /// </summary>
        private UserSetting us = new UserSetting();
        /// <summary>
        /// Comes from the caller already filled; this form only places it, sizes it and hooks
        /// AfterSelect.
        /// </summary>
        private TreeView treeView;
        private ListBox lsbFamilyType = new ListBox();
        private HYTextBox hyTbOffSet = new HYTextBox();
        private CheckBox cbTag = new CheckBox();
        private ToolStrip tsLayButton = new ToolStrip();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public LaySprinklersForms(TreeView tv, Document doc)
        {
            this.doc = doc;
            this.treeView = tv;
            this.Text = "布置喷头";
            treeView.Location = new System.Drawing.Point(12, 30);
            treeView.Size = new System.Drawing.Size(200, 240);
            treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
            lsbFamilyType.Location = new System.Drawing.Point(220, 30);
            lsbFamilyType.Size = new System.Drawing.Size(160, 160);
            Label label = new Label { Text = "安装高度(m)：", Location = new System.Drawing.Point(220, 203), Width = 85 };
            hyTbOffSet.Location = new System.Drawing.Point(305, 200);
            hyTbOffSet.Width = 75;
            hyTbOffSet.IsInt = NumberType.Double;
            // Default installation height is 2.8 m, as the label shows.
            hyTbOffSet.Text = "2.8";
            cbTag.Text = "带标记";
            cbTag.Location = new System.Drawing.Point(220, 228);
            string[] layNames = { "单个布置", "沿线布置", "区域布置", "居中布置" };
            foreach (string layName in layNames)
            {
                ToolStripButton button = new ToolStripButton(layName);
                button.Click += new EventHandler(tsbLay_Click);
                tsLayButton.Items.Add(button);
            }
            (tsLayButton.Items[0] as ToolStripButton).Checked = true;
            btnOk.Text = "布置";
            btnOk.Location = new System.Drawing.Point(220, 250);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(305, 250);
            this.Controls.AddRange(new Control[] { treeView, lsbFamilyType, label, hyTbOffSet, cbTag, btnOk, btnCancel, tsLayButton });
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(392, 285);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// A family node lists its types, ordered by their numbers, the first one chosen.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes whose Tag is not a DbFamily leave the type list as it was.
            DbFamily family = e.Node.Tag as DbFamily;
            if (family == null)
            {
                return;
            }
            lsbFamilyType.Items.Clear();
            List<string> symbols = family.Symbols;
            // Sort reorders the list that Symbols returned, using ListSortByNumber.
            symbols.Sort(new ListSortByNumber());
            foreach (string symbol in symbols)
            {
                lsbFamilyType.Items.Add(symbol);
            }
            if (lsbFamilyType.Items.Count > 0)
            {
                lsbFamilyType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// One layout button is checked; line, area and centre layouts ask for their settings.
        /// </summary>
        private void tsbLay_Click(object sender, EventArgs e)
        {
            // ToolStripButtons do not uncheck one another, so this loop keeps exactly one checked:
            // the one that was clicked.
            foreach (ToolStripButton button in tsLayButton.Items)
            {
                button.Checked = button == sender;
            }
            // The index follows the layNames order: 1 is along a line, 2 is area and 3 is centred;
            // single (0) needs no settings.
            int index = tsLayButton.Items.IndexOf(sender as ToolStripItem);
            if (index == 1)
            {
                LayAirTerminalLineForm lineForm = new LayAirTerminalLineForm(us, "喷头");
                lineForm.ShowDialog();
                layLineParam = lineForm.layLineParameter;
            }
            else if (index == 2)
            {
                LaySprinklersAreaForm areaForm = new LaySprinklersAreaForm(us);
                areaForm.ShowDialog();
                layAreaParam = areaForm.layAreaParameter;
            }
            else if (index == 3)
            {
                LayAirTerminalMidForm midForm = new LayAirTerminalMidForm(us, "喷头");
                midForm.ShowDialog();
                layMidParam = midForm.layMidParameter;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // SelectedNode may be null or a non-family node; both count as no family chosen.
            DbFamily family = treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag as DbFamily;
            if (family == null || lsbFamilyType.SelectedItem == null || hyTbOffSet.Text.Trim() == "")
            {
                MessageBox.Show("请选择族类型并输入安装高度", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Maps toolbar index to layout code; for example, the third button "区域布置" has index 2
            // and gives layType 3.
            int[] layTypes = { 0, 1, 3, 4 };
            foreach (ToolStripButton button in tsLayButton.Items)
            {
                if (button.Checked)
                {
                    // tsbLay_Click keeps only one button checked, so this assignment happens once.
                    layType = layTypes[tsLayButton.Items.IndexOf(button)];
                }
            }
            sprinklersPara = new SprinklersParam();
            sprinklersPara.OffSet = Convert.ToDouble(hyTbOffSet.Text.Trim());
            sprinklersPara.Tag = cbTag.Checked;
            // Creates the symbol in doc by the type name chosen in the list, through the family's
            // own database type table.
            fs = family.Database.TypeTable.CreateFamilySymbol(family, lsbFamilyType.SelectedItem.ToString(), doc);
            DialogResult = DialogResult.OK;
        }
    }
}
