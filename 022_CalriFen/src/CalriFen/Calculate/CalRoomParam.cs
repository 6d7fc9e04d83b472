/*
 * Turns one DGVRowData row into room-cavity lighting figures: the room cavity ratio, the room
 * index derived from it, and the effective reflectances of ceiling, walls and floor as rounded
 * whole percents. Heights split the room into three bands: dFJGD minus dAZGD above, dAZGD minus
 * dGZMGD in the middle, and dGZMGD below. Each band's wall area is that height times
 * dWallPerimeter. Reflectance inputs are percents; Percent turns them into fractions for the sums,
 * and UnPercent turns results back.
 */
namespace CalriFen.Calculate
{
    class CalRoomParam
    {
        //输入参数

        private DGVRowData m_dgvRowData;
        public CalRoomParam(DGVRowData data)

        {
            m_dgvRowData = data;

        }

        /// <summary>
        /// 计算参数,进行计算
        /// </summary>
        /// <returns>RCR</returns>
        public double RoomRCR()
        {
            // The wall area here uses dPerimeter, not dWallPerimeter. With perimeter 40, middle
            // height 2 and area 100, this gives 2.5 × 80 / 100 = 2.0. A zero area gives an
            // infinite or NaN double, not an exception.
            return 2.5 * WallAreaVirtualRoom() / RoomArea();
        }



        public double RoomRI()
        {


            // An RCR of 2.0 gives 2.5; a zero middle height makes RCR 0 and the index infinite.
            return 5 / RoomRCR();
        }

        public int PCeiling()
        {
            double paveCeiling = PaveCeiling();
            double denominator = RoomArea() + WallAreaCeiling();
            // Effective cavity reflectance is ρA0 / (As − ρAs + ρA0), with As = floor area +
            // cavity wall area. With ρ 0.7, area 100 and wall 20: 70 / (120 − 84 + 70) ≈ 0.660,
            // returned as 66.
            return UnPercent(paveCeiling * RoomArea() / (denominator - paveCeiling * denominator + paveCeiling * RoomArea()));
        }


        public int PWall()
        {

            // Area-weighted mix of dSBFSXS over the solid wall and dCFSXS over the window area
            // dCMJ. With 80 wall, 20 window, 50% and 10%: (0.5×60 + 0.1×20) / 80 = 0.4, returned
            // as 40.
            return UnPercent((Percent(m_dgvRowData.dSBFSXS.dValue) * (WallAreaRoom() - m_dgvRowData.dCMJ) + Percent(m_dgvRowData.dCFSXS) * m_dgvRowData.dCMJ) / WallAreaRoom());
        }
        public int PFloor()
        {
            double paveFloor = PaveFloor();
            double denominator = RoomArea() + WallAreaFloor();
            return UnPercent(paveFloor * RoomArea() / (denominator - paveFloor * denominator + paveFloor * RoomArea()));
        }


        /// <summary>
        /// 顶棚空间高度
        /// </summary>
        private double HCeiling()
        {
            return m_dgvRowData.dFJGD - m_dgvRowData.dAZGD;
        }

        /// <summary>
        /// 房间空间高度
        /// </summary>
        private double HRoom()
        {
            return m_dgvRowData.dAZGD - m_dgvRowData.dGZMGD;
        }

        /// <summary>
        /// 房间面积
        /// </summary>
        private double RoomArea()
        {
            return m_dgvRowData.dFJMJ;
        }


        /// <summary>
        /// 顶棚空间墙面积
        /// </summary>
        private double WallAreaCeiling()
        {
            return m_dgvRowData.dWallPerimeter * HCeiling();
        }

        /// <summary>
        /// 房间空间墙面积
        /// </summary>
        private double WallAreaRoom()
        {
            return m_dgvRowData.dWallPerimeter * HRoom();
        }

        /// <summary>
        /// 虚拟房间计算墙面积
        /// </summary>
        private double WallAreaVirtualRoom()
        {
            return m_dgvRowData.dPerimeter * HRoom();
        }

        /// <summary>
        /// 计算墙地面积
        /// </summary>
        private double WallAreaFloor()
        {
            return m_dgvRowData.dWallPerimeter * m_dgvRowData.dGZMGD;
        }
        /// <summary>
        /// 计算百分数
        /// </summary>
        private double Percent(double dVar)
        {
            return dVar / 100.0;
        }

        /// <summary>
        /// 转换为百分数
        /// </summary>
        private int UnPercent(double dVar)
        {
            // Rounds half up by adding 0.5 before truncating: 0.6604 becomes 66.54, then 66.
            return (int)(dVar * 100 + 0.5);
        }

        /// <summary>
        /// 计算有效反射比
        /// </summary>
        private double PaveCeiling()
        {
            // dSBFSXS also serves as the upper-band wall reflectance, weighted against dDPFSXS
            // over the floor area.
            return (Percent(m_dgvRowData.dDPFSXS.dValue) * RoomArea() + Percent(m_dgvRowData.dSBFSXS.dValue) * WallAreaCeiling()) / (RoomArea() + WallAreaCeiling());
        }
        private double PaveFloor()
        {

            // Same weighting for the lower band, with dDMFSXS over the floor area and dXBFSXS over
            // its walls.
            return (Percent(m_dgvRowData.dDMFSXS.dValue) * RoomArea() + Percent(m_dgvRowData.dXBFSXS.dValue) * WallAreaFloor()) / (RoomArea() + WallAreaFloor());
        }



    }

}
