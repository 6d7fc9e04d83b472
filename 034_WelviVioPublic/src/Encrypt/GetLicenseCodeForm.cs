/*
 * Shows a fixed-size dialog that asks for a licence code. A label shows the product name followed
 * by the trial licence's product id in parentheses. The OK and Cancel buttons carry DialogResult
 * values, so clicking either one closes a modally shown form with that result. Enter and Esc
 * trigger the same buttons through AcceptButton and CancelButton.
 */
using System.Drawing;
using System.Windows.Forms;

using Welvivio.ProductLicense;

namespace WelviVio.Public.Encrypt
{
    /// <summary>
    /// 输入授权码: asks for the activation code of the trial licence.
    /// </summary>
    class GetLicenseCodeForm : Form
    {
        private readonly TextBox m_CodeBox = new TextBox();

        public GetLicenseCodeForm(TrialLicense license)
        {
            Text = "输入授权码";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 110);
            Controls.Add(new Label { Text = Helper.ProductName + " (" + license.ProductId + ")", Location = new Point(12, 12), AutoSize = true });
            m_CodeBox.SetBounds(12, 40, 336, 21);
            Controls.Add(m_CodeBox);
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(192, 76) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(273, 76) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string LicenseCode
        {
            // Returns the typed code with leading and trailing white space removed, so an empty or
            // all-space box yields an empty string.
            get { return m_CodeBox.Text.Trim(); }
        }
    }
}
