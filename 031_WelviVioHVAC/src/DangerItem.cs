namespace WelviVio.HVAC
{
    /// <summary>
    /// Plain holder of one name and six distance values, with no validation, so any double,
    /// including zero or negative, is stored exactly as given.
    /// </summary>
    public class DangerItem
    {
        public string Name { get { return name; } set { name = value; } }
        public double MoreDistanceRow { get { return moreDistanceRow; } set { moreDistanceRow = value; } }
        public double MoreDistanceCol { get { return moreDistanceCol; } set { moreDistanceCol = value; } }
        public double LessDistance { get { return lessDistance; } set { lessDistance = value; } }
        public double SideDistanceRow { get { return sideDistanceRow; } set { sideDistanceRow = value; } }
        public double SideDistanceCol { get { return sideDistanceCol; } set { sideDistanceCol = value; } }
        public double Radius { get { return radius; } set { radius = value; } }

        /// <summary>
        /// Defaults used by the parameterless constructor; row and column values start equal (4400
        /// and 4400, 2200 and 2200), so an item built that way stays symmetric until a setter
        /// changes one side.
        /// </summary>
        private string name = "轻危险级";
        private double moreDistanceRow = 4400;
        private double moreDistanceCol = 4400;
        private double lessDistance = 2400;
        private double sideDistanceRow = 2200;
        private double sideDistanceCol = 2200;
        private double radius = 3100;

        /// <summary>
        /// Leaves every field at its initializer default.
        /// </summary>
        public DangerItem()
        {

        }
        /// <summary>
        /// Parameters share the field names, so this-qualification is required; without it each
        /// assignment would write the parameter to itself.
        /// </summary>
        public DangerItem(string name, double moreDistanceRow, double moreDistanceCol, double lessDistance, double sideDistanceRow, double sideDistanceCol, double radius )
        {
            this.name = name;
            this.moreDistanceRow = moreDistanceRow;
            this.moreDistanceCol = moreDistanceCol;
            this.lessDistance = lessDistance;
            this.sideDistanceRow = sideDistanceRow;
            this.sideDistanceCol = sideDistanceCol;
            this.radius = radius;
        }

    }
}
