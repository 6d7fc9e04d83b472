namespace WelviVio.BIM
{
	/// <summary>
	/// 喷头数与管径: one row of the Fire_PtDN table, the pipe diameter (DN) that serves up to a
	/// number of sprinklers at a danger level.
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
