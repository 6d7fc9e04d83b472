/*
 * Wraps MessageBox.Show so every dialog carries the same caption, read from
 * Resources.MessageBoxTitle on each call. Each helper fixes a button set and icon, and returns the
 * DialogResult so callers can branch on the choice.
 */
using System.Windows.Forms;
using WelviVio.LIB;

namespace WelviVio.Controls
{
    public class HYMessageBox
    {
        /// <summary>
        /// 信息窗口
        /// </summary>
        /// <param name="text">提示信息</param>
        public static DialogResult Information(string text)
        {
            return MessageBox.Show(text, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 警告窗口
        /// </summary>
        /// <param name="text">警告信息</param>
        public static DialogResult Warning(string text)
        {
            // Unlike Information and Error, this offers OK and Cancel, so callers should compare
            // the result to DialogResult.Cancel to learn whether the user backed out.
            return MessageBox.Show(text, Resources.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 错误信息窗口
        /// </summary>
        /// <param name="text">错误信息</param>
        public static DialogResult Error(string text)
        {
            return MessageBox.Show(text, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 对话框窗口
        /// </summary>
        public static void Show(string message)
        {
            // A null or empty message shows no dialog at all; the other overloads skip this check
            // and display whatever text they get.
            if (string.IsNullOrEmpty(message))
                return;

            MessageBox.Show(message, Resources.MessageBoxTitle);
        }

        /// <summary>
        /// 对话框窗口
        /// </summary>
        public static DialogResult Show(string message, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, Resources.MessageBoxTitle, buttons);
        }

        /// <summary>
        /// 对话框窗口
        /// </summary>
        public static DialogResult Show(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, Resources.MessageBoxTitle, buttons, icon);
        }
    }
}
