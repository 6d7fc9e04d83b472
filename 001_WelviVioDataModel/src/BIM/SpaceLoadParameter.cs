namespace WelviVio.BIM
{
    /// <summary>
    /// 房间负荷参数: the design values of a space type (temperatures, humidities, densities,
    /// load indices, powers, schedules), as TimeXMLOperate.AddSpaceInfo writes them.
    /// </summary>
    public class SpaceLoadParameter
    {
        public double DongJiSNSJWD { get; set; }
        public double DongJiSNSJXDSD { get; set; }
        public double XiaJiSNSJWD { get; set; }
        public double XiaJiSNSJXDSD { get; set; }
        public double RenYuanMD { get; set; }
        public double ZhaoMingBZ { get; set; }
        public double SheBeiBZ { get; set; }
        public double XinFengL { get; set; }
        public double ZaoYin { get; set; }
        public double ZongLengZB { get; set; }
        public double ZongReZB { get; set; }
        public double WeiHuLZB { get; set; }
        public double RenYuanLZB { get; set; }
        public double XinFengLZB { get; set; }
        public double QiTaLZB { get; set; }
        public double WeiHuRZB { get; set; }
        public double RenYuanRZB { get; set; }
        public double XinFengRZB { get; set; }
        public double ShiNeiZDFS { get; set; }
        public double QiTaRZB { get; set; }
        public double DianDongGL { get; set; }
        public double DianReGL { get; set; }
        public double DianZiGL { get; set; }
        public double RenYuanZS { get; set; }
        public double YongShuiBZ { get; set; }
        public double ZhaoDu { get; set; }
        public double DianDongTSSYXS { get; set; }
        public double DianReTSSYXS { get; set; }
        public double DianZiTSSYXS { get; set; }
        public double DongJiCNSNSJWD { get; set; }
        public double DongJiCNSJXDSD { get; set; }
        public double YunXuSJWDBD { get; set; }
        public double YunXuDJSJWDBD { get; set; }
        public double YunXuSJXDSDBD { get; set; }
        public double YunXuDJSJXDSDBD { get; set; }

        /// <summary>
        /// 劳动强度: the index of the labour intensity (静坐 to 重度劳动).
        /// </summary>
        public int LaoDongQD { get; set; }

        // The six schedules are held by the id of their day schedule (dayScheduleIdRef).
        public int XinFengSJB { get; set; }
        public int RenYuanSJB { get; set; }
        public int ZhaoMingSJB { get; set; }
        public int DianDongSJB { get; set; }
        public int DianReSJB { get; set; }
        public int DianZiSJB { get; set; }
    }
}
