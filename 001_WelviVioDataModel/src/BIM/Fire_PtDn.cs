namespace WelviVio.BIM
{
    /// <summary>
    /// 喷头数与管径: a row of the Fire_PtDN table, the pipe diameter (mm) that carries a number of
    /// sprinklers under one hazard level.
    /// </summary>
    public class Fire_PtDn
    {
        public int Id { get; set; }

        public int DangerId { get; set; }

        public int Diameter { get; set; }

        public int SprinklerNum { get; set; }

        public AddSprinklerDiameter AddInfo { get; set; }
    }
}
