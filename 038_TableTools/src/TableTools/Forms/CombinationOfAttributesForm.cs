/*
 * Dialog that lists every attribute of a category as a checklist, pre-checking those already in
 * the current combination, and offers one delimiter text box. After OK, GetCombinationOfAttributes
 * reads the checked items back in list order. It puts the same delimiter between each neighbouring
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TableTools.DataDefine;

namespace TableTools.Forms
{
    /// <summary>
    /// 组合属性：从一个类别的全部属性中勾选组成一列的属性（按列出的次序），属性之间用同一分隔符
    /// </summary>
    public class CombinationOfAttributesForm : Form
    {
        private CheckedListBox clbAttributes = new CheckedListBox();
        private System.Windows.Forms.TextBox txtDelimiter = new System.Windows.Forms.TextBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        /// <param name="allAttributes">类别的全部属性</param>
        /// <param name="current">当前的组合，没有时为null</param>
        public CombinationOfAttributesForm(CombinationOfAttributes allAttributes, CombinationOfAttributes current)
        {
            this.Text = "组合属性";
            clbAttributes.SetBounds(12, 12, 200, 160);
            txtDelimiter.SetBounds(12, 180, 200, 21);
            btnOK.SetBounds(56, 210, 75, 23);
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(137, 210, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { clbAttributes, txtDelimiter, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(224, 245);

            foreach (string attribute in allAttributes.AttributesName)
            {
                clbAttributes.Items.Add(attribute, current != null && current.AttributesName.Contains(attribute));
            }
            // Only the first stored delimiter is shown, because the form edits a single delimiter
            // shared by every gap.
            if (current != null && current.Delimiter.Count > 0)
            {
                txtDelimiter.Text = current.Delimiter[0];
            }
        }

        /// <summary>
        /// 勾选的属性，及其间的分隔符（比属性少一个）
        /// </summary>
        public void GetCombinationOfAttributes(ref List<string> attributesName, ref List<string> delimiter)
        {
            // Appends to the caller's lists rather than replacing them. Example: checking A, B and
            // C with delimiter "-" into empty lists gives [A, B, C] and ["-", "-"]. If
            // attributesName already has items, a delimiter also goes before the first new one.
            foreach (object item in clbAttributes.CheckedItems)
            {
                if (attributesName.Count > 0)
                {
                    delimiter.Add(txtDelimiter.Text);
                }
                attributesName.Add(item.ToString());
            }
        }
    }
}
