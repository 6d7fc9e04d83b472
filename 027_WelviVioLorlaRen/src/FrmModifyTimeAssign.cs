/*
 * Edits one time-schedule entry in a list supplied by the caller. The constructor stores the list
 * and the name to edit; on load the entry whose TsName equals that name fills the name boxes, the
 * hidden type box and the 24 hourly boxes of the user control. Confirming finds the same entry
 * again, by type and original name, and overwrites it in place, so the caller's list changes and
 * the caller can read tAssign and nodeText afterwards. Leaving the hidden type box warns when the
 * combined parent and name text already belongs to a different entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.Windows.Forms;
using WelviVio.BIM;
using WelviVio.Controls;
using WelviVio.LIB;

namespace WelviVio.LorlaRen
{
    public partial class FrmModifyTimeAssign : Form
    {
        /// <summary>
        /// Replaced by the constructor argument, so edits made on confirm land in the caller's own
        /// list objects.
        /// </summary>
        public IList<TimeAssign> listTA = new List<TimeAssign>();
        /// <summary>
        /// Name the form was opened with; both load and confirm match entries against it, and it is
        /// never updated after a rename.
        /// </summary>
        private string timeName = "";
        /// <summary>
        /// Holds the entry's full name: set on load to the current name and on confirm to the new
        /// one, and used by the duplicate check to skip the entry being edited.
        /// </summary>
        public string nodeText = "";
        /// <summary>
        /// Stays a fresh empty instance unless confirm finds a matching entry.
        /// </summary>
        public TimeAssign tAssign = new TimeAssign();
        /// <summary>
        /// With this constructor the list is empty and the name is "", so load fills nothing.
        /// </summary>
        public FrmModifyTimeAssign()
        {
            InitializeComponent();
        }
        public FrmModifyTimeAssign(string taName, IList<TimeAssign> listTimeAssign)
        {
            InitializeComponent();
            this.listTA = listTimeAssign;
            this.timeName = taName;
        }

        private void FrmModifyTimeAssign_Load(object sender, EventArgs e)
        {
            // Entries whose full name is one of these defaults get a read-only name box.
            string[] str = new string[] { "人员_默认", "新风_默认", "照明_默认", "电子设备_默认", "电热设备_默认", "电动设备_默认" };
            foreach (TimeAssign ta in listTA)
            {
                if (ta.TsName == timeName)
                {
                    // The part after the first underscore is the editable name: "A_B_C" gives
                    // IndexOf 1, num 2, text "B_C". With no underscore IndexOf is -1, num 0, and
                    // the whole name is shown.
                    int num = ta.TsName.IndexOf("_") + 1;
                    txtTimeName.Text = ta.TsName.Substring(num);
                    txtTimeType.Text = ta.TsParent;
                    txtType.Text = ta.TsType;
                    SetTimeInfo(ta);
                    nodeText = ta.TsName;
                }
                // Applies only to the opened entry, so other entries that share a default name are
                // not looked at.
                if (ta.TsName == timeName && str.Contains(ta.TsName))
                {
                    txtTimeName.ReadOnly = true;
                    txtTimeName.BackColor = System.Drawing.Color.AliceBlue;
                }
            }
            txtTimeName.Focus();
            txtTimeName.Select();
        }
        public void SetTimeInfo(TimeAssign timeAssign)
        {
            // Each hourly value T0 to T23 goes as its ToString text with 2 through
            // StringTools.CutOffEfficacious into the matching box, and the shown text is also
            // copied to the box's Tag.
            ucTimeAssign1.txt00.Text= StringTools.CutOffEfficacious(timeAssign.T0.ToString(), 2);
            ucTimeAssign1.txt00.Tag = ucTimeAssign1.txt00.Text;
            ucTimeAssign1.txt01.Text = StringTools.CutOffEfficacious(timeAssign.T1.ToString(), 2);
            ucTimeAssign1.txt01.Tag = ucTimeAssign1.txt01.Text;
            ucTimeAssign1.txt02.Text = StringTools.CutOffEfficacious(timeAssign.T2.ToString(), 2);
            ucTimeAssign1.txt02.Tag = ucTimeAssign1.txt02.Text;
            ucTimeAssign1.txt03.Text = StringTools.CutOffEfficacious(timeAssign.T3.ToString(), 2);
            ucTimeAssign1.txt03.Tag = ucTimeAssign1.txt03.Text;
            ucTimeAssign1.txt04.Text = StringTools.CutOffEfficacious(timeAssign.T4.ToString(), 2);
            ucTimeAssign1.txt04.Tag = ucTimeAssign1.txt04.Text;
            ucTimeAssign1.txt05.Text = StringTools.CutOffEfficacious(timeAssign.T5.ToString(), 2);
            ucTimeAssign1.txt05.Tag = ucTimeAssign1.txt05.Text;
            ucTimeAssign1.txt06.Text = StringTools.CutOffEfficacious(timeAssign.T6.ToString(), 2);
            ucTimeAssign1.txt06.Tag = ucTimeAssign1.txt06.Text;
            ucTimeAssign1.txt07.Text = StringTools.CutOffEfficacious(timeAssign.T7.ToString(), 2);
            ucTimeAssign1.txt07.Tag = ucTimeAssign1.txt07.Text;
            ucTimeAssign1.txt08.Text= StringTools.CutOffEfficacious(timeAssign.T8.ToString(), 2);
            ucTimeAssign1.txt08.Tag = ucTimeAssign1.txt08.Text;
            ucTimeAssign1.txt09.Text= StringTools.CutOffEfficacious(timeAssign.T9.ToString(), 2);
            ucTimeAssign1.txt09.Tag = ucTimeAssign1.txt09.Text;
            ucTimeAssign1.txt10.Text = StringTools.CutOffEfficacious(timeAssign.T10.ToString(), 2);
            ucTimeAssign1.txt10.Tag = ucTimeAssign1.txt10.Text;
            ucTimeAssign1.txt11.Text= StringTools.CutOffEfficacious(timeAssign.T11.ToString(), 2);
            ucTimeAssign1.txt11.Tag = ucTimeAssign1.txt11.Text;
            ucTimeAssign1.txt12.Text= StringTools.CutOffEfficacious(timeAssign.T12.ToString(), 2);
            ucTimeAssign1.txt12.Tag = ucTimeAssign1.txt12.Text;
            ucTimeAssign1.txt13.Text= StringTools.CutOffEfficacious(timeAssign.T13.ToString(), 2);
            ucTimeAssign1.txt13.Tag = ucTimeAssign1.txt13.Text;
            ucTimeAssign1.txt14.Text= StringTools.CutOffEfficacious(timeAssign.T14.ToString(), 2);
            ucTimeAssign1.txt14.Tag = ucTimeAssign1.txt14.Text;
            ucTimeAssign1.txt15.Text= StringTools.CutOffEfficacious(timeAssign.T15.ToString(), 2);
            ucTimeAssign1.txt15.Tag = ucTimeAssign1.txt15.Text;
            ucTimeAssign1.txt16.Text= StringTools.CutOffEfficacious(timeAssign.T16.ToString(), 2);
            ucTimeAssign1.txt16.Tag = ucTimeAssign1.txt16.Text;
            ucTimeAssign1.txt17.Text= StringTools.CutOffEfficacious(timeAssign.T17.ToString(), 2);
            ucTimeAssign1.txt17.Tag = ucTimeAssign1.txt17.Text;
            ucTimeAssign1.txt18.Text= StringTools.CutOffEfficacious(timeAssign.T18.ToString(), 2);
            ucTimeAssign1.txt18.Tag = ucTimeAssign1.txt18.Text;
            ucTimeAssign1.txt19.Text= StringTools.CutOffEfficacious(timeAssign.T19.ToString(), 2);
            ucTimeAssign1.txt19.Tag = ucTimeAssign1.txt19.Text;
            ucTimeAssign1.txt20.Text= StringTools.CutOffEfficacious(timeAssign.T20.ToString(), 2);
            ucTimeAssign1.txt20.Tag = ucTimeAssign1.txt20.Text;
            ucTimeAssign1.txt21.Text= StringTools.CutOffEfficacious(timeAssign.T21.ToString(), 2);
            ucTimeAssign1.txt21.Tag = ucTimeAssign1.txt21.Text;
            ucTimeAssign1.txt22.Text= StringTools.CutOffEfficacious(timeAssign.T22.ToString(), 2);
            ucTimeAssign1.txt22.Tag = ucTimeAssign1.txt22.Text;
            ucTimeAssign1.txt23.Text = StringTools.CutOffEfficacious(timeAssign.T23.ToString(), 2);
            ucTimeAssign1.txt23.Tag = ucTimeAssign1.txt23.Text;
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult Cancel and makes it the form's
            // CancelButton, so Escape ends the dialog the same way.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            foreach (TimeAssign ta in listTA)
            {
                // Entries are matched by TsType from the hidden box and by the name the form was
                // opened with, so only the edited entry is overwritten and tAssign refers to it.
                if (ta.TsType == txtType.Text && ta.TsName == timeName)
                {
                    // Parent and name are written before the hourly values are converted, so a
                    // conversion failure leaves the entry already renamed.
                    ta.TsParent = txtTimeType.Text;
                    // The new full name is the parent text, an underscore and the name box text,
                    // the same shape the load step splits apart.
                    ta.TsName = ta.TsParent + "_" + txtTimeName.Text;
                    SetTextToTA(ta);
                    nodeText = ta.TsParent + "_" + txtTimeName.Text;
                    this.tAssign = ta;
                }
            }
            // Set even when no entry matched, in which case tAssign keeps its empty default;
            // setting DialogResult ends a modal dialog without calling Close.
            this.DialogResult = DialogResult.OK;
        }
        public void SetTextToTA(TimeAssign timeAssign)
        {

            // Empty or non-numeric text throws FormatException here; fields assigned before the
            // failing box already hold their new values and the exception leaves the click
            // handler.
            timeAssign.T0 = Convert.ToDouble(ucTimeAssign1.txt00.Text);
            timeAssign.T1 = Convert.ToDouble(ucTimeAssign1.txt01.Text);
            timeAssign.T2 = Convert.ToDouble(ucTimeAssign1.txt02.Text);
            timeAssign.T3 = Convert.ToDouble(ucTimeAssign1.txt03.Text);
            timeAssign.T4 = Convert.ToDouble(ucTimeAssign1.txt04.Text);
            timeAssign.T5 = Convert.ToDouble(ucTimeAssign1.txt05.Text);
            timeAssign.T6 = Convert.ToDouble(ucTimeAssign1.txt06.Text);
            timeAssign.T7 = Convert.ToDouble(ucTimeAssign1.txt07.Text);
            timeAssign.T8 = Convert.ToDouble(ucTimeAssign1.txt08.Text);
            timeAssign.T9 = Convert.ToDouble(ucTimeAssign1.txt09.Text);
            timeAssign.T10 = Convert.ToDouble(ucTimeAssign1.txt10.Text);
            timeAssign.T11 = Convert.ToDouble(ucTimeAssign1.txt11.Text);
            timeAssign.T12 = Convert.ToDouble(ucTimeAssign1.txt12.Text);
            timeAssign.T13 = Convert.ToDouble(ucTimeAssign1.txt13.Text);
            timeAssign.T14 = Convert.ToDouble(ucTimeAssign1.txt14.Text);
            timeAssign.T15 = Convert.ToDouble(ucTimeAssign1.txt15.Text);
            timeAssign.T16 = Convert.ToDouble(ucTimeAssign1.txt16.Text);
            timeAssign.T17 = Convert.ToDouble(ucTimeAssign1.txt17.Text);
            timeAssign.T18 = Convert.ToDouble(ucTimeAssign1.txt18.Text);
            timeAssign.T19 = Convert.ToDouble(ucTimeAssign1.txt19.Text);
            timeAssign.T20 = Convert.ToDouble(ucTimeAssign1.txt20.Text);
            timeAssign.T21 = Convert.ToDouble(ucTimeAssign1.txt21.Text);
            timeAssign.T22 = Convert.ToDouble(ucTimeAssign1.txt22.Text);
            timeAssign.T23 = Convert.ToDouble(ucTimeAssign1.txt23.Text);

        }

        /// <summary>
        /// Rebuilds the full name the same way confirm does and compares it with every entry in the
        /// list.
        /// </summary>
        private void txtType_Leave(object sender, EventArgs e)
        {
            foreach (TimeAssign ta in listTA)
            {
                if (ta.TsName == txtTimeType.Text + "_" + txtTimeName.Text)
                {
                    // A match equal to nodeText is the entry being edited and is not a clash.
                    if (ta.TsName != nodeText)
                    {
                        // The check only warns and moves focus to the name box; it does not stop
                        // confirm from saving a duplicate name.
                        HYMessageBox.Show("不能与已有的时间表名相同！");
                        txtTimeName.Focus();
                        txtTimeName.Select();
                    }
                }
            }
        }
    }
}
