namespace WelviVio.BIM
{
    /// <summary>
    /// 火灾危险等级: a row of the Fire_Danger table (hazard level, largest pipe diameter, spacing).
    /// </summary>
    public class Fire_Danger
    {
        public int Id { get; set; }

        public string DangerLevel { get; set; }

        public int MaxDia { get; set; }

        public double Distance { get; set; }
    }
}
