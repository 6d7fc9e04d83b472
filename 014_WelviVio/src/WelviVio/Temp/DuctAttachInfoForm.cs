/*
 * Shows a duct's attached objects in a two-column grid of name and value and, on OK, writes each
 * row's value back to its object and saves it. The duct constructor builds one row per object
 * through CreateRow, which stores the object in the row's Tag. The OK handler later reads that Tag
 * to map each row back to its object. HYDuctSpecificationColumn is a numeric grid column set to
 * positive integers in the 0 to 6000 range.
 */
using System;
using System.Windows.Forms;

using WelviVio.Controls;
using static WelviVio.Temp.HYPipeline;


using WelviVio.LIB;

namespace WelviVio.Temp
{
    internal class HYDuctSpecificationColumn : HYGridViewNumbericColumn
    {
        public HYDuctSpecificationColumn()
            : base()
        {
            IsInt = true;
            IsPositive = true;
            this.ValueRange = new MostValue(0, 6000);
        }

        /// <summary>
        /// The header text is also used as the column Name, so two columns built with the same
        /// header would share a name.
        /// </summary>
        public HYDuctSpecificationColumn(string columnHeaderText, int width = 100)
            : this()
        {
            this.HeaderText = columnHeaderText;
            this.Name = columnHeaderText;
            this.Width = width;

            this.MinimumWidth = 50;
        }
    }

    /// <summary>
    /// 局阻原配件信息
    /// </summary>
    public partial class DuctAttachInfoForm : Form
    {
        private HYDuctStraight m_Duct = null;
        private bool m_TerminalValueReadonly = false;

        public DuctAttachInfoForm()
        {
            InitializeComponent();

            this.Icon = LIB.Resources.WelviVioIcon;
            this.CenterToParent();

            // This runs after InitializeComponent, so it adds the 0 to 1000 range to the
            // designer-built value column.
            this.AttachObjValue.ValueRange = new MostValue(0, 1000);
        }

        /// <summary>
        /// 风管局阻信息
        /// </summary>
        /// <param name="duct">风管</param>
        public DuctAttachInfoForm(HYDuctStraight duct, bool terminalValueReadonly = false)
            : this()
        {
            m_Duct = duct;
            m_TerminalValueReadonly = terminalValueReadonly;

            // A null duct or a null object list leaves the grid empty.
            if (m_Duct != null && m_Duct.AttachObjects != null)
            {
                DataGridViewRow row;
                foreach (AttachObject ao in m_Duct.AttachObjects)
                {
                    row = CreateRow(ao);
                    this.hyGridView1.Rows.Add(row);
                }
            }
        }

        private DataGridViewRow CreateRow(AttachObject ao)
        {
            DataGridViewRow row = new DataGridViewRow();

            row.CreateCells(this.hyGridView1);
            // The Tag lets btnOK_Click find the source object for each row without a separate
            // lookup.
            row.Tag = ao;
            row.Cells[0].Value = ao.ShowName;
            row.Cells[1].SetValue(ao.Value, 3);

            return row;
        }

        private void hyGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void hyGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no duct there is nothing to save, so the dialog closes as cancelled.
            if (this.m_Duct == null)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }

            AttachObject ao;
            foreach (DataGridViewRow row in this.hyGridView1.Rows)
            {
                // Users cannot add rows, so every row comes from CreateRow and carries an
                // AttachObject tag.
                ao = row.Tag as AttachObject;
                ao.Value = row.Cells[1].GetDoubleValue();
                ao.Save();
            }

            double firstInfo, secondInfo;
            this.m_Duct.GetAttachObjectInfo(out firstInfo, out secondInfo);
            // On a modally shown form, setting DialogResult closes it with OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
