/*
 * Shows one row per member kind: a check box labelled with the count found, and a list of
 * candidate types or families. The user's choices are exposed as properties once the modal dialog
 * closes. AddRow builds each row at the running y position and moves y down 32 pixels, so rows
 * stack in call order and the buttons sit below the last. Rectangular and circular columns share
 * one check box while each keeps its own list. The Default…Id properties return the chosen
 * element's Id, or null where a list is empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace CydaRio.ImportStructureProject
{
    /// <summary>
    /// 导入选项: which categories to import (each with the count read from the structure data; a
    /// category with none can't be chosen) and the default wall type, floor type and beam and
    /// column families that new members take when the old element gives none.
    /// </summary>
    public class ImportOptionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// chkColumn stands for both column shapes; the circular row's own check box is created but
        /// not kept.
        /// </summary>
        private CheckBox chkWall, chkFloor, chkColumn, chkBeam;
        private ComboBox cmbWall, cmbFloor, cmbRectColumn, cmbCircleColumn, cmbRectBeam;
        private Button btnOK, btnCancel;

        public ImportOptionForm(int wallNum, List<Element> wallTypeList, int floorNum, List<Element> floorTypeList,
            int rectColumnNum, List<Element> rectColumnFamilyList, int circleColumnNum, List<Element> circleColumnFamilyList,
            int rectBeamNum, List<Element> rectBeamFamilyList)
        {
            this.Text = "导入结构数据";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(420, 230);
            int y = 12;
            // y starts at 12 and grows by 32 per row, so the five rows sit at 12, 44, 76, 108 and
            // 140, and the buttons at 172+10 = 182.
            chkWall = AddRow("墙", wallNum, ref y, out cmbWall, wallTypeList);
            chkFloor = AddRow("楼板", floorNum, ref y, out cmbFloor, floorTypeList);
            chkColumn = AddRow("矩形柱", rectColumnNum, ref y, out cmbRectColumn, rectColumnFamilyList);
            // Its returned check box is discarded; the column check box set below covers both
            // shapes.
            AddRow("圆形柱", circleColumnNum, ref y, out cmbCircleColumn, circleColumnFamilyList);
            // Checked and enabled when either shape has members, e.g. 0 rectangular and 4 circular
            // gives a checked box labelled 柱(4).
            chkColumn.Checked = chkColumn.Enabled = rectColumnNum + circleColumnNum > 0;
            // Replaces the label AddRow gave with the combined count of both shapes.
            chkColumn.Text = "柱(" + (rectColumnNum + circleColumnNum) + ")";
            chkBeam = AddRow("梁", rectBeamNum, ref y, out cmbRectBeam, rectBeamFamilyList);
            // A button's DialogResult closes the modal form with that result when clicked.
            btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(240, y + 10), Size = new Size(75, 25) };
            btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(325, y + 10), Size = new Size(75, 25) };
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private CheckBox AddRow(string name, int count, ref int y, out ComboBox combo, List<Element> items)
        {
            CheckBox check = new CheckBox { Text = name + "(" + count + ")", Location = new Point(12, y), Size = new Size(120, 22) };
            // A kind with no members starts unchecked and disabled, so its Import property reads
            // false.
            check.Checked = check.Enabled = count > 0;
            combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, y), Size = new Size(260, 22) };
            // Each list shows the items' Name property.
            combo.DisplayMember = "Name";
            foreach (Element item in items)
            {
                combo.Items.Add(item);
            }
            if (combo.Items.Count > 0)
            {
                // The first entry is preselected, so a default is chosen unless the list is empty.
                combo.SelectedIndex = 0;
            }
            this.Controls.Add(check);
            this.Controls.Add(combo);
            y += 32;
            return check;
        }

        private static ElementId SelectedId(ComboBox combo)
        {
            Element item = combo.SelectedItem as Element;
            // Null when nothing is selected, which here happens only for an empty list.
            return item == null ? null : item.Id;
        }

        public bool ImportWall { get { return chkWall.Checked; } }
        public bool ImportFloor { get { return chkFloor.Checked; } }
        public bool ImportColumn { get { return chkColumn.Checked; } }
        public bool ImportBeam { get { return chkBeam.Checked; } }

        public ElementId DefaultWallTypeId { get { return SelectedId(cmbWall); } }
        public ElementId DefaultFloorTypeId { get { return SelectedId(cmbFloor); } }
        public ElementId DefaultRectangeColumnFamilyId { get { return SelectedId(cmbRectColumn); } }
        public ElementId DefaultCircleColumnFamilyId { get { return SelectedId(cmbCircleColumn); } }
        public ElementId DefaultRectangeBeamFamilyId { get { return SelectedId(cmbRectBeam); } }
    }
}
