/*
 * Holds four per-side amounts (left, right, top, bottom) as plain get/set doubles. A new instance
 * has all four at 0, and XmlUtils.GetRectOutSize returns it that way when no setting applies.
 */
namespace WelviVio.Revit.MEP.Opening
{
    public class RectOutSize
    {
        private double left;

        public double Left
        {
            get { return left; }
            set { left = value; }
        }



        private double right;

        public double Right
        {
            get { return right; }
            set { right = value; }
        }

        private double top;

        public double Top
        {
            get { return top; }
            set { top = value; }
        }


        private double bottom;

        public double Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }
    }
}
