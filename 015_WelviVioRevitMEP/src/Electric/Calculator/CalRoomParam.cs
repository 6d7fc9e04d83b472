/*
 * Derives lighting-calculation room parameters from one RoomData: the room cavity ratio, the room
 * index, and the effective ceiling, wall and floor reflectances. The room is split into a ceiling
 * cavity above the luminaire height, a room cavity down to the work plane, and a floor cavity
 * below it. Reflectance inputs are whole percents, which are converted to fractions,
 * area-weighted, then returned rounded to whole percents.
 */
namespace WelviVio.Revit.MEP.Electric.Calculator
{
    class CalRoomParam
    {
        RoomData m_RoomData;

        public CalRoomParam(RoomData data)
        {
            m_RoomData = data;
        }

        // 室空比
        public double RoomRCR()
        {
            // With perimeter 18, cavity height 2.25 and area 20, this gives 2.5×18×2.25/20 ≈ 5.06,
            // and a room index of about 0.99.
            return 2.5 * WallAreaVirtualRoom() / RoomArea();
        }

        //室形指数
        public double RoomRI()
        {
            return 5.0 / RoomRCR();
        }
        // 有效顶棚反射比
        public int PCeiling()
        {
            double dPaveCeiling = PaveCeiling();
            double dAll = RoomArea() + WallAreaCeiling();
            // Effective reflectance is ρ·A0 / (As − ρ·As + ρ·A0), with ρ the cavity average, A0
            // the floor area and As the cavity surface; a zero cavity height leaves it equal to ρ.
            return UnPercent(dPaveCeiling * RoomArea() / (dAll - dPaveCeiling * dAll + dPaveCeiling * RoomArea()));
        }
        //墙面反射比
        public int PWall()
        {
            return UnPercent((Percent(m_RoomData.WallUpFactor) * (WallAreaRoom() - m_RoomData.WindowArea) + Percent(m_RoomData.WindowFactor) * m_RoomData.WindowArea) / WallAreaRoom());
        }
        //有效地面反射比
        public int PFloor()
        {
            double dPaveFloor =PaveFloor();
            double dAll = RoomArea() + WallAreaFloor();
            return UnPercent(dPaveFloor * RoomArea() / (dAll - dPaveFloor * dAll + dPaveFloor * RoomArea()));
        }

        //两种高度
        //灯带顶棚的距离(房间高度-安装高度)
        double HCeiling()
        {
            return m_RoomData.RoomHeight - m_RoomData.InstallHeight;
        }
        //灯带地面的距离（安装高度-工作面高度）
        double HRoom()
        {
            return m_RoomData.InstallHeight - m_RoomData.WorkHeight;
        }

        // 房间面积
        double RoomArea()
        {
            return m_RoomData.RoomArea;
        }

        // 顶棚围墙面积
        double WallAreaCeiling()
        {
            return m_RoomData.WallPerimeter * HCeiling();
        }

        // 房间围墙面积
        double WallAreaRoom()
        {
            return m_RoomData.WallPerimeter * HRoom();
        }
        // 虚拟计算面墙面积
        double WallAreaVirtualRoom()
        {
            // Uses RoomPerimeter, while the other wall areas use WallPerimeter.
            return m_RoomData.RoomPerimeter * HRoom();
        }
        // 地面围墙面积
        double WallAreaFloor()
        {
            return m_RoomData.WallPerimeter * m_RoomData.WorkHeight;
        }

        // 转换百分比
        double Percent(double dVar)
        {
            return dVar / 100.0;
        }
        // 转换倍数
        int UnPercent(double dVar)
        {
            // Rounds half up for positive values, so 0.5486 becomes 55.
            return (int)(dVar * 100.0 + 0.5);
        }

        // 顶棚平均反射比
        double PaveCeiling()
        {
           return (Percent(m_RoomData.CeilingFactor) * RoomArea() + Percent(m_RoomData.WallUpFactor) * WallAreaCeiling()) / (RoomArea() + WallAreaCeiling());
        }

        // 地面平均反射比
        double PaveFloor()
        {
            return (Percent(m_RoomData.FloorFactor) * RoomArea() + Percent(m_RoomData.WallDownFactor) * WallAreaFloor()) / (RoomArea() + WallAreaFloor());

        }

    }
}
