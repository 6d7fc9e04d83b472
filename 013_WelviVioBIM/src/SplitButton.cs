using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.BIM
{
    /// <summary>
    /// Split button of the start window: a click on the button raises ButtonClick, a click on its
    /// arrow part (or anywhere, when AlwaysDropDown) opens its ContextMenuStrip below it. The
    /// image keys name the ImageList images shown for each state.
    /// </summary>
    public class SplitButton : Button
    {
        private const int SplitWidth = 18;
        private bool m_DropDownPressed;

        public event EventHandler ButtonClick;

        public bool AlwaysDropDown { get; set; }
        public string NormalImage { get; set; }
        public string HoverImage { get; set; }
        public string ClickedImage { get; set; }
        public string FocusedImage { get; set; }
        public string DisabledImage { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_DropDownPressed = AlwaysDropDown || e.X >= Width - SplitWidth;
            ImageKey = ClickedImage;
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (m_DropDownPressed && ContextMenuStrip != null)
            {
                ContextMenuStrip.Show(this, 0, Height);
            }
            else if (ButtonClick != null)
            {
                ButtonClick(this, e);
            }
            m_DropDownPressed = false;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            ImageKey = HoverImage;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            ImageKey = Focused ? FocusedImage : NormalImage;
            base.OnMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            ImageKey = Enabled ? NormalImage : DisabledImage;
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // The arrow of the drop-down part.
            int x = Width - SplitWidth / 2, y = Height / 2;
            pevent.Graphics.FillPolygon(new SolidBrush(ForeColor), new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
        }
    }
}
