namespace WelviVio.BIM
{
    /// <summary>
    /// 气候分区: a climatic zone with its shape factor limits for three- and four-storey buildings.
    /// </summary>
    public class RegionArea
    {
        public int RTypeId { get; set; }

        public string Spelling { get; set; }

        public string Name { get; set; }

        public double Shape3 { get; set; }

        public double Shape4 { get; set; }
    }
}
