/*
 * Every caller gets the same window from GetInstance. The constructor lays out two independent
 * radio groups and OK/Cancel buttons. DimFloorData reads the radio states into a new DimFloorData
 * on every get, so it reflects the choices as they stand when read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CydaRio.RoomRoofModule
{
    /// <summary>
    /// 楼板标高标注: which elevation tag to place (finished and structure elevations, or the finished
    /// one) and which floors to tag (picked one by one, picked in batches, or all on the plan's level).
    /// One window serves every run, so the last choice stays.
    /// </summary>
    public class DlgDimFloor : Form
    {
        /// <summary>
        /// This is the shared window; it is replaced only once it has been disposed.
        /// </summary>
        private static DlgDimFloor m_Instance;

        /// <summary>
        /// Radio buttons are exclusive only within their own GroupBox, so the tag type and the
        /// selection mode are chosen independently.
        /// </summary>
        private RadioButton rbArchStruct, rbArch, rbSingle, rbMulti, rbAll;
        private Button btnOK, btnCancel;

        public static DlgDimFloor GetInstance()
        {
            // A window closed after a modal ShowDialog is hidden, not disposed, and keeps its
            // choices. A disposed one is rebuilt, which brings back the default choices.
            if (m_Instance == null || m_Instance.IsDisposed)
            {
                m_Instance = new DlgDimFloor();
            }
            return m_Instance;
        }

        private DlgDimFloor()
        {
            this.Text = "楼板标高标注";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(300, 190);
            GroupBox gbType = new GroupBox { Text = "标注类型", Location = new Point(12, 8), Size = new Size(276, 50) };
            rbArchStruct = new RadioButton { Text = "建筑+结构标高", Location = new Point(10, 20), Size = new Size(120, 22), Checked = true };
            rbArch = new RadioButton { Text = "建筑标高", Location = new Point(140, 20), Size = new Size(120, 22) };
            gbType.Controls.Add(rbArchStruct);
            gbType.Controls.Add(rbArch);
            GroupBox gbSelect = new GroupBox { Text = "选择方式", Location = new Point(12, 66), Size = new Size(276, 76) };
            rbSingle = new RadioButton { Text = "单选", Location = new Point(10, 20), Size = new Size(80, 22), Checked = true };
            rbMulti = new RadioButton { Text = "多选", Location = new Point(95, 20), Size = new Size(80, 22) };
            rbAll = new RadioButton { Text = "当前层全部楼板", Location = new Point(10, 46), Size = new Size(200, 22) };
            gbSelect.Controls.Add(rbSingle);
            gbSelect.Controls.Add(rbMulti);
            gbSelect.Controls.Add(rbAll);
            // A button's DialogResult closes a modal window with that result, so no click handlers
            // are needed.
            btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(132, 152), Size = new Size(75, 25) };
            btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(213, 152), Size = new Size(75, 25) };
            this.Controls.Add(gbType);
            this.Controls.Add(gbSelect);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            // Enter presses OK and Esc presses Cancel.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// What the window's choices say.
        /// </summary>
        public DimFloorData DimFloorData
        {
            get
            {
                DimFloorData data = new DimFloorData();
                // Anything but the finished-only button counts as both elevations.
                data.DimType = rbArch.Checked ? DimType.Arch : DimType.ArchStruct;
                // All is checked first, then multi; otherwise the choice is single.
                data.SelectType = rbAll.Checked ? SelectType.All : (rbMulti.Checked ? SelectType.Multi : SelectType.Single);
                return data;
            }
        }
    }
}
