/*
 * Holds a line style's title, name, width and color as plain properties, each reading and writing
 * its own backing field with no checks.
 */
namespace WelviVio.Revit.MEP.Modeling
{
    public class LineType
    {
        private string title;
        private string name;
        private double width;
        /// <summary>
        /// Stored as one integer; nothing here checks its range or how it is encoded.
        /// </summary>
        private int color;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Color
        {
            get { return color; }
            set { color = value; }
        }
    }
}
