/*
 * Filters keyboard characters and paste requests at the window-message level, so that only chosen
 * character codes and clipboard text accepted by IsNum reach the base TextBox. The text is exposed
 * as a double through Value.
 */
using System;
using System.Windows.Forms;
using WelviVio.HCLoad.Utils;

namespace WelviVio.HCLoad.Controls
{
    public class HcNumberTextBox : TextBox
    {
        public const int WM_CONTEXTMENU = 123;
        
        public const int WM_CHAR = 0x0102;

        public const int WM_CUT = 768;

        public const int WM_COPY = 769;

        public const int WM_PASTE = 770;

        public const int WM_CLEAR = 771;

        public const int WM_UNDO = 772;

        public HcNumberTextBox()
        {
        }

        protected override void WndProc(ref Message m)
        {
            int iMsgId = m.Msg;
            bool bNum;
            bool bRmb;
            bool bCtrl;
            bool bPoint;
            switch (iMsgId)
            {
                case WM_CHAR:
                    Console.WriteLine(m.WParam);
                    bRmb = ((int) m.WParam == 45);
                    bNum = ((int) m.WParam >= 48) && ((int) m.WParam <= 57);
                    bCtrl = ((int) m.WParam == 8);
                    bPoint = ((int) m.WParam == 46);
                    bool bO = ((int) m.WParam == 24) || ((int) m.WParam == 22) || ((int) m.WParam == 26) ||
                              ((int) m.WParam == 3);
                    // Codes 48 to 57, code 8 and the four bO codes are passed on once, then reach
                    // the final break; a code matched by no test below is dropped.
                    if (bNum || bCtrl || bO)
                        base.WndProc(ref m);
                        
                        
                    // Code 45 is kept only when the caret is at position 0.
                    if (bRmb)
                    {
                        if (this.SelectionStart != 0)
                            return;
                        base.WndProc(ref m);
                        break;
                    }

                    // Code 46 is passed only while Text has no ".", so a second one is dropped.
                    if (bPoint && (this.Text.IndexOf(".") < 0))
                    {
                        base.WndProc(ref m);
                        break;
                    }
                    // Code 0x01 selects all text and is not passed on.
                    if ((int) m.WParam == 0x01)
                    {
                        this.SelectAll();
                        break;
                    }

                    break;
                case WM_PASTE:
                    IDataObject idata = Clipboard.GetDataObject();
                    if (idata.GetDataPresent(DataFormats.Text))
                    {
                        string unknowdata = (string) idata.GetData(DataFormats.Text);
                        if (unknowdata.IsNum())
                        {
                            base.WndProc(ref m);
                            break;
                        }
                    }

                    // Base.WndProc is never reached for non-text data or text failing IsNum, so
                    // nothing is pasted.
                    m.Result = IntPtr.Zero;
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Assigning Text sends neither WM_CHAR nor WM_PASTE, so the setter's text skips the filter
        /// above.
        /// </summary>
        public double Value
        {
            get { return this.Text.ToDouble(); }
            set { this.Text = value.ToString(); }
        }
    }
}
