using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// 时间指派: the 24 hourly values of a day schedule, one box an hour (txt00 to txt23) in two
    /// columns of twelve, each with its hour label.
    /// </summary>
    public class UCTimeAssign : UserControl
    {
        public System.Windows.Forms.TextBox txt00;
        public System.Windows.Forms.TextBox txt01;
        public System.Windows.Forms.TextBox txt02;
        public System.Windows.Forms.TextBox txt03;
        public System.Windows.Forms.TextBox txt04;
        public System.Windows.Forms.TextBox txt05;
        public System.Windows.Forms.TextBox txt06;
        public System.Windows.Forms.TextBox txt07;
        public System.Windows.Forms.TextBox txt08;
        public System.Windows.Forms.TextBox txt09;
        public System.Windows.Forms.TextBox txt10;
        public System.Windows.Forms.TextBox txt11;
        public System.Windows.Forms.TextBox txt12;
        public System.Windows.Forms.TextBox txt13;
        public System.Windows.Forms.TextBox txt14;
        public System.Windows.Forms.TextBox txt15;
        public System.Windows.Forms.TextBox txt16;
        public System.Windows.Forms.TextBox txt17;
        public System.Windows.Forms.TextBox txt18;
        public System.Windows.Forms.TextBox txt19;
        public System.Windows.Forms.TextBox txt20;
        public System.Windows.Forms.TextBox txt21;
        public System.Windows.Forms.TextBox txt22;
        public System.Windows.Forms.TextBox txt23;

        public UCTimeAssign()
        {
            SuspendLayout();
            for (int i = 0; i < 24; i++)
            {
                // Hours 0–11 fill the left column and 12–23 the right, 106 px apart; hour 13 is
                // column 1, row 1, with its box at (154, 24).
                int column = i / 12, row = i % 12;
                Label label = new Label { Text = i.ToString("00") + ":00", AutoSize = true, Location = new Point(4 + column * 106, 6 + row * 21) };
                TextBox box = new TextBox { Name = "txt" + i.ToString("00"), Location = new Point(48 + column * 106, 3 + row * 21), Size = new Size(52, 21) };
                // The field names depend on the two-digit form "txt" + i.ToString("00"); a name
                // with no matching field makes SetValue throw.
                GetType().GetField(box.Name).SetValue(this, box);
                Controls.Add(label);
                Controls.Add(box);
            }
            // The last box (row 11) starts at y = 234 and ends at 255, so a height of 257 fits all
            // twelve rows.
            Size = new Size(212, 257);
            ResumeLayout(false);
        }
    }
}
