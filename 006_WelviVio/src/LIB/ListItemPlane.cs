namespace WelviVio.LIB
{
    /// <summary>
    /// 布置平面: one entry of the plane list of the plane window. PlaneType 0 is the level plane,
    /// 1 the ceiling plane, 2 a reference plane of the document (PlaneId is its element id), 3 a new
    /// plane named PlaneName, 4 the level itself without a work plane. OffSet is the plane's height
    /// in feet.
    /// </summary>
    public class ListItemPlane
    {
        public ListItemPlane()
        {
        }

        public ListItemPlane(int planeId, string planeName, int planeType)
        {
            PlaneId = planeId;
            PlaneName = planeName;
            PlaneType = planeType;
        }

        public int PlaneId { get; set; }

        public string PlaneName { get; set; }

        public int PlaneType { get; set; }

        public double OffSet { get; set; }
    }
}
