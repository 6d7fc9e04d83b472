/*
 * Asks for a name for a new selection set in a small dialog with a text box and an OK button.
 * Pressing OK rejects a blank or all-space name with a message. Otherwise it passes the command
 * data and the typed name to CmdTools.FormCreateColl. Only when that call returns Result.Succeeded
 * does the form invoke the classSel callback and close itself. The second constructor stores the
 * caller's context after the first one has built the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TextBox = System.Windows.Forms.TextBox;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Names a new selection set made of the elements selected in the model (CmdTools.FormCreateColl);
    /// once it is made, the parent (FormSel) reopens its list.
    /// </summary>
    public class FormSelCreate : Form
    {
        ExternalCommandData cmdDataForm;
        string msgForm;
        ElementSet elementsForm = new ElementSet();
        ICollection<Element> frmCollection;
        string currentApp = "";

        /// <summary>
        /// The callback type is parameterless; classSel is null-checked before use, so the form
        /// works without one.
        /// </summary>
        public delegate void delegateSel();
        public delegateSel classSel;

        private TextBox txtName = new TextBox();
        private Button btnOk = new Button();

        public FormSelCreate()
        {
            this.Text = "新建选择集";
            this.ShowInTaskbar = false;
            // With Manual positioning, the form opens at whatever Location the caller set.
            this.StartPosition = FormStartPosition.Manual;
            this.ClientSize = new System.Drawing.Size(200, 30);
            txtName.SetBounds(3, 4, 130, 22);
            btnOk.SetBounds(138, 3, 58, 24);
            btnOk.Text = "确定";
            btnOk.Click += new EventHandler(btnOk_Click);
            this.Controls.Add(txtName);
            this.Controls.Add(btnOk);
            this.AcceptButton = btnOk;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the controls exist before the context
        /// fields are assigned.
        /// </summary>
        public FormSelCreate(ExternalCommandData cmdData, string msg, ElementSet elements, ICollection<Element> collection, string strCurrApp) : this()
        {
            cmdDataForm = cmdData;
            msgForm = msg;
            elementsForm = elements;
            frmCollection = collection;
            currentApp = strCurrApp;
        }

        /// <summary>The new set's name.</summary>
        public string SelName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The emptiness check trims the name, but FormCreateColl receives the text exactly as
            // typed.
            if (txtName.Text.Trim() == "")
            {
                MessageBox.Show("请输入选择集名称。");
                return;
            }
            // On a failed create the dialog stays open with its name, so the user can change it
            // and press OK again.
            if (CmdTools.FormCreateColl(cmdDataForm, txtName.Text) == Result.Succeeded)
            {
                if (classSel != null)
                {
                    classSel.Invoke();
                }
                Close();
            }
        }
    }
}
