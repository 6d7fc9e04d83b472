/*
 * Holds one floor's data as a plain record: a back-reference to the owning FloorCollect set at
 * construction, identifiers and labels, vertical heat-transfer correction arrays, outdoor and
 * basement design temperatures, heights, and an optional room collection. Every value property is
 * a direct get/set over its backing field with no validation or conversion. Reads therefore return
 * exactly what was last written, or the type default if nothing was written. The room collection
 * is created only through AddRoomCollect, which hands this floor to RoomCollect as its parent;
 * before that call RoomCollect returns null.
 */
using System;

namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 楼层
    /// </summary>
    public class Floor
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="floorCollect">父对象</param>
        public Floor(FloorCollect floorCollect)
        {
            // The reference is stored as given, and nothing here adds this floor to floorCollect.
            // A caller that wants the floor listed there must add it as a separate step.
            this.parent = floorCollect;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public FloorCollect Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        /// <summary>
        /// Parent can be reassigned later through the setter. That only swaps this reference and
        /// does not touch either the old or the new FloorCollect.
        /// </summary>
        private FloorCollect parent;

        /// <summary>
        /// 楼层类型
        /// </summary>
        public int FloorClass
        {
            get { return nFloorClass; }
            set { nFloorClass = value; }
        }
        private int nFloorClass;

        /// <summary>
        /// 序号
        /// </summary>
        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }
        private int nID;

        /// <summary>
        /// 楼层号
        /// </summary>
        public int FloorNum
        {
            get { return nFloorNum; }
            set { nFloorNum = value; }
        }
        private int nFloorNum;

        /// <summary>
        /// 备注信息
        /// </summary>
        public string Description
        {
            get { return sDescription; }
            set { sDescription = value; }
        }
        private string sDescription;

        /// <summary>
        /// 楼层的名字
        /// </summary>
        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }
        private string sName;

        /// <summary>
        /// 楼层草图GUID标志
        /// </summary>
        public string GuidString
        {
            get { return sGuidString; }
            set { sGuidString = value; }
        }
        private string sGuidString;

        /// <summary>
        /// 竖向传热附加修正系数西/北
        /// </summary>
        public double[] ZsLfhXr
        {
            // Both correction arrays are null until assigned, and the code fixes no length for
            // them. The setter keeps the caller's array reference, so later edits made through
            // either reference are seen here.
            get { return adZsLfhXr; }
            set { adZsLfhXr = value; }
        }
        private double[] adZsLfhXr;

        /// <summary>
        /// 竖向传热附加修正系数东/南
        /// </summary>
        public double[] ZsLfhQr
        {
            get { return adZsLfhQr; }
            set { adZsLfhQr = value; }
        }
        private double[] adZsLfhQr;

        /// <summary>
        /// 室外当地下室计算温度冬
        /// </summary>
        public double DjRfhXr
        {
            get { return dDjRfhXr; }
            set { dDjRfhXr = value; }
        }
        private double dDjRfhXr;

        /// <summary>
        /// 室外当地下室计算温度夏
        /// </summary>
        public double DjRfhQr
        {
            get { return dDjRfhQr; }
            set { dDjRfhQr = value; }
        }
        private double dDjRfhQr;

        /// <summary>
        /// 地上部分直线形部分采用湿负荷修正
        /// </summary>
        public double DjSfh
        {
            get { return dDjSfh; }
            set { dDjSfh = value; }
        }
        private double dDjSfh;

        /// <summary>
        /// 地面高度
        /// </summary>
        public double FloorHeight
        {
            get { return dFloorHeight; }
            set { dFloorHeight = value; }
        }
        private double dFloorHeight;

        /// <summary>
        /// 窗台高度
        /// </summary>
        public double WindowHeight
        {
            get { return dWindowHeight; }
            set { dWindowHeight = value; }
        }
        private double dWindowHeight;

        /// <summary>
        /// 获取RoomCollect
        /// </summary>
        public RoomCollect RoomCollect
        {
            // There is no setter, and AddRoomCollect is the only writer, so a new floor returns
            // null here.
            get { return roomCollect; }
        }
        private RoomCollect roomCollect;

        /// <summary>
        /// 添加RoomCollect
        /// </summary>
        public void AddRoomCollect()
        {
            try
            {
                // Each call builds a fresh collection with this floor as its parent and replaces
                // any earlier one. Rooms held in a previous collection can then no longer be
                // reached through this floor.
                roomCollect = new RoomCollect(this);
            }
            catch (System.Exception ex)
            {
                // Any failure during construction comes out as a plain System.Exception whose
                // message is the original's ToString text. Callers see the inner type and stack
                // trace only inside that string.
                throw new Exception(ex.ToString());
            }
        }
    }
}
