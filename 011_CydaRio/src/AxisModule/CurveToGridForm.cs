using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 线生轴网对话框: as the wall dialog, with the line styles whose lines become grids. "选择"
    /// closes it with OK and ResultSelect set, so that the caller picks a line and adds its style.
    /// </summary>
    public class CurveToGridForm : WallToGridForm
    {
        private CheckedListBox listStyles = new CheckedListBox();
        private bool m_ResultSelect;

        public CurveToGridForm(ExternalCommandData cmdData) : base(cmdData, "线生轴网")
        {
            ClientSize = new System.Drawing.Size(260, 240);
            listStyles.CheckOnClick = true;
            listStyles.SetBounds(10, 70, 240, 120);
            Category lines = cmdData.Application.ActiveUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            foreach (Category style in lines.SubCategories)
            {
                listStyles.Items.Add(style.Name);
            }
            Button buttonSelect = new Button();
            buttonSelect.Text = "选择";
            buttonSelect.SetBounds(10, 200, 75, 28);
            buttonSelect.Click += (sender, e) => { m_ResultSelect = true; DialogResult = DialogResult.OK; };
            buttonOK.SetBounds(90, 200, 75, 28);
            buttonOK.Click += (sender, e) => m_ResultSelect = false;
            buttonCancel.SetBounds(175, 200, 75, 28);
            Controls.AddRange(new Control[] { listStyles, buttonSelect });
        }

        /// <summary>
        /// True when the dialog closed to pick a line whose style is to be added.
        /// </summary>
        public bool ResultSelect
        {
            get { return m_ResultSelect; }
        }

        /// <summary>
        /// The checked line styles' names.
        /// </summary>
        public List<string> LayerStyleName()
        {
            return listStyles.CheckedItems.Cast<string>().ToList();
        }

        /// <summary>
        /// Checks the style (adding it to the list when it is not there).
        /// </summary>
        public void SetLayerStyle(string lineStyleName)
        {
            int index = listStyles.Items.IndexOf(lineStyleName);
            if (index < 0)
            {
                index = listStyles.Items.Add(lineStyleName);
            }
            listStyles.SetItemChecked(index, true);
        }
    }
}
