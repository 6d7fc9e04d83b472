/*
 * Looks up a luminaire's utilization factor in a table whose rows are keyed by ceiling, wall and
 * floor reflectance and by RCR or RI, interpolating linearly between table values. FindUseFactor
 * resolves a table Id either from the lamp family's extra data or from a table name. It then loads
 * the rows into the static m_UseFactorList and the room's target keys into the static
 * m_CurUseFactor before StuRoot.Cal runs. The calculation descends through ceiling, wall, floor
 * and RCR/RI levels. At each level it either matches the target exactly or brackets it between
 * neighbouring table values from FindValue, then blends the two child results by the target's
 * position between them. Because the state is static, InitData must run before Cal, and each
 * lookup replaces the data of the previous one.
 */
using System.Linq;
using System.Collections.Generic;
using Assist;
using LampUseFactorManager;

namespace WelviVio.Revit.MEP.Electric.Calculator
{
    //存放利用系数表相关的数据
    public class StuUseFactor
    {
        //顶棚反射比
        public double Ceiling
        {
            get;
            set;
        }

        //墙面反射比
        public double Wall
        {
            get;
            set;
        }

        //地面反射比
        public double Floor
        {
            get;
            set;
        }

        //RCR值或者RI值
        public double RCR_RI
        {
            get;
            set;
        }

        //利用系数
        public double UseFactor
        {
            get;
            set;
        }

        public StuUseFactor()
        {
            Ceiling = 0.0;
            Wall = 0.0;
            Floor = 0.0;
            RCR_RI = 0.0;
            UseFactor = 0.0;
        }
    }

    //根据灯具、反射比及RCR值或者灯具、反射比及RI值查询利用系数，结果存储在FindUseFactor.m_CurUseFactor，支持插值计算。
    public class FindUseFactor
    {
        /// <summary>
        /// Rows of the table currently loaded. InitData clears and refills it, and the tree nodes
        /// both read it and re-sort it in place by whichever key they bracket on.
        /// </summary>
        public static List<StuUseFactor> m_UseFactorList = new List<StuUseFactor>();
        /// <summary>
        /// Target keys for the current room. InitData sets the four keys and zeroes UseFactor, and
        /// GetUseFactor stores the final result here.
        /// </summary>
        public static StuUseFactor m_CurUseFactor = new StuUseFactor();

        private LampData lampData;
        private RoomData roomData;
        private string version;
        /// <summary>
        /// Set only by the table-name constructor; when lampData is null, InitData looks the table
        /// Id up by this name instead of by lamp GUID.
        /// </summary>
        private string useFactorTableName;

        /// <summary>
        /// Set to a user-facing message by the lookup helpers when a step fails. A false from
        /// InitData leaves it empty when the table has no rows or no calculation code.
        /// </summary>
        public string ErrorDescription
        {
            get;
            set;
        }

        public FindUseFactor(LampData lData, RoomData rData, string versionNumber)
        {
            this.lampData = lData;
            this.roomData = rData;
            this.version = versionNumber;
            this.useFactorTableName = null;
            this.ErrorDescription = string.Empty;
        }

        public FindUseFactor(string tableName, RoomData rData, string versionNumber)
        {
            // Leaving lampData null is what makes InitData resolve the Id by table name.
            this.lampData = null;
            this.roomData = rData;
            this.version = versionNumber;
            this.useFactorTableName = tableName;
            this.ErrorDescription = string.Empty;
        }

        //按灯具、反射比及RCR查询利用系数，返回利用系数，结果存储在FindUseFactor.m_CurUseFactor
        public bool GetUseFactor(ref double useFactorValue)//目标对象
        {
            // Zeroed first so a failed InitData reports 0.
            useFactorValue = 0.0;

            if (!InitData())
            {
                return false;
            }

            // The tree reads m_UseFactorList and m_CurUseFactor directly, so it may only be built
            // after InitData has filled them.
            StuRoot root = new StuRoot();
            useFactorValue = root.Cal();

            // Negative results are stored as 0, and success means a strictly positive factor. A
            // calculation that found no bounds (Cal returns 0) therefore also returns false, while
            // the ref output keeps the unclamped value.
            m_CurUseFactor.UseFactor = useFactorValue < 0 ? 0 : useFactorValue;
            return m_CurUseFactor.UseFactor > 0;
        }

        //获取光源Id、灯具利用系数及RCR值或者RI值
        private bool InitData()
        {
            // && binds tighter than ||, so this fails when the room is missing, or when both the
            // lamp and the table name are missing.
            if (roomData == null || lampData == null && string.IsNullOrEmpty(useFactorTableName))
            {
                ErrorDescription = "获取灯具利用系数失败！";
                return false;
            }

            //数据库连接类型
            DatabaseType dbType = DatabaseType.SqliteDB;

            //数据库连接字符串
            string connStr = string.Empty;
            if (!GetDataSource(ref dbType, ref connStr))
            {
                return false;
            }

            //根据灯具名名称查找利用系数表ID
            int Id = -1;

            //通过族库类型Id获取族库中的利用系数表Id
            bool bRet = lampData != null ? GetUseFactorIdByLampGuid(ref Id) : GetUseFactorIdByName(dbType, connStr, ref Id);

            // A lamp takes precedence over the table name when both are given; each helper sets
            // ErrorDescription before returning false.
            if (!bRet)
            {
                return false;
            }

            //读取灯具利用系数表
            List<LampUseFactorManager.DataGroup> dataGroupList = UtilizationFactor.GetFactorList(dbType, connStr, ref Id);

            //读取计算代号
            string lumiaireCode = UtilizationFactor.GetRcr_Ri(dbType, connStr, ref Id);
            // No rows or an empty calculation code ends the lookup before the shared list is
            // touched, so the previous contents of m_UseFactorList stay in place.
            if (dataGroupList.Count <= 0 || string.IsNullOrEmpty(lumiaireCode))
            {
                return false;
            }

            m_UseFactorList.Clear();

            //添加主要数据
            foreach (LampUseFactorManager.DataGroup dataGroup in dataGroupList)
            {
                StuUseFactor stuUseFactor = new StuUseFactor();
                stuUseFactor.Ceiling = System.Convert.ToDouble(dataGroup.CeiRef);
                stuUseFactor.Wall = System.Convert.ToDouble(dataGroup.WallRef);
                stuUseFactor.Floor = System.Convert.ToDouble(dataGroup.GroupRef);
                stuUseFactor.RCR_RI = System.Convert.ToDouble(dataGroup.Rcr_ri);
                stuUseFactor.UseFactor = System.Convert.ToDouble(dataGroup.Value);
                m_UseFactorList.Add(stuUseFactor);
            }

            // A code of "0" after trimming selects RCR, and any other non-empty code selects RI.
            // For example " 0 " gives RCR and "1" gives RI.
            UseFactorType lumDisType = lumiaireCode.Trim() == "0" ? UseFactorType.RCR : UseFactorType.RI;

            //计算所需数据
            CalRoomParam calcParam = new CalRoomParam(roomData);
            // The room's index is computed by the method the table's code names, so the target and
            // the table's RCR_RI column are compared as the same kind of value.
            if (lumDisType == UseFactorType.RCR)
            {
                m_CurUseFactor.RCR_RI = calcParam.RoomRCR();
            }
            else
            {
                m_CurUseFactor.RCR_RI = calcParam.RoomRI();
            }
            m_CurUseFactor.Ceiling = calcParam.PCeiling();
            m_CurUseFactor.Wall = calcParam.PWall();
            m_CurUseFactor.Floor = calcParam.PFloor();
            // Cleared before the calculation; GetUseFactor writes the result back afterwards.
            m_CurUseFactor.UseFactor = 0;

            // If any one reflectance is within 0.1 of zero, all three are set to 0, and the tree
            // then searches the table at zero reflectance for every surface. For example ceiling
            // 0.7, wall 0.5 and floor 0 become 0, 0 and 0.
            if (GeoUtil.IsEqual(m_CurUseFactor.Ceiling, 0, 0.1) || GeoUtil.IsEqual(m_CurUseFactor.Wall, 0, 0.1) ||
                GeoUtil.IsEqual(m_CurUseFactor.Floor, 0, 0.1))
            {
                m_CurUseFactor.Ceiling = 0;
                m_CurUseFactor.Wall = 0;
                m_CurUseFactor.Floor = 0;
            }

            return true;
        }

        /// <summary>
        /// 获取数据库连接类型和连接字符串
        /// </summary>
        private bool GetDataSource(ref DatabaseType databaseType, ref string connStr)
        {
            // Always SqliteDB here; only connStr depends on the electrical library found for this
            // version.
            databaseType = DatabaseType.SqliteDB;

            var tDb = SolneRio.DataManager.FamilyLibDatabase.GetSqliteDB(
                SolneRio.DataManager.SubjectType.Electric, version);
            if (tDb == null)
            {
                this.ErrorDescription = "未找到电气族库！";
                return false;
            }
            connStr = tDb.ConnStr;
            return true;
        }

        /// <summary>
        /// 通过光源的Guid获取对应的利用系数表ID
        /// </summary>
        private bool GetUseFactorIdByLampGuid(ref int Id)
        {
            // Opens the electrical family library for the same version, then follows the lamp's
            // GUID to its family and that family's extra data, whose Eid1 must be a positive table
            // Id.
            var tDb = SolneRio.DataManager.FamilyLibDatabase.GetSqliteDB(
                SolneRio.DataManager.SubjectType.Electric, version);
            if (tDb == null)
            {
                this.ErrorDescription = "未找到电气族库！";
                return false;
            }

            var table = tDb.FamilyTable;
            if (table == null)
            {
                this.ErrorDescription = "打开电气族库失败！";
                return false;
            }

            // The indexer yields null when no family has this GUID.
            var family = table[lampData.GUID];
            if (family == null)
            {
                this.ErrorDescription = "未找到选择的灯具族！";
                return false;
            }

            var exData = family.ExData;
            if (exData == null || exData.Eid1 <= 0)
            {
                this.ErrorDescription = "还未给此灯具族指定利用系数表，请用族库管理工具给此灯具族指定利用系数表！";
                return false;
            }

            Id = exData.Eid1;

            return true;
        }

        /// <summary>
        /// 通过利用系数表名获取ID
        /// </summary>
        private bool GetUseFactorIdByName(DatabaseType dbType, string connStr, ref int Id)
        {
            // A non-positive Id is treated as not found.
            int usefactorId = UtilizationFactor.GetEidByLampName(dbType, connStr, useFactorTableName);
            if (usefactorId <= 0)
            {
                this.ErrorDescription = "获取灯具利用系数失败，可能与该族关联的利用系数表已经不存在了！";
                return false;
            }

            Id = usefactorId;

            return true;
        }
    }

    //树的根节点
    public class StuRoot
    {
        /// <summary>
        /// Subtrees for the lower and upper bracketing ceiling values. Only left is built when the
        /// bounds are equal.
        /// </summary>
        private StuCeilingRef left;
        private StuCeilingRef right;

        public StuRoot()
        {
        }

        //指南1.1.4
        public double Cal()
        {
            // An exact ceiling match in any row uses the target itself for both bounds. Otherwise
            // FindValue supplies neighbouring table values, and a false from it makes the whole
            // result 0.
            InterpolationType iType = InterpolationType.eIn;
            double dLeft = 0;
            double dRight = 0;
            double dRet = 0;
            if (FindEqualValue())
            {
                iType = InterpolationType.eIn;
                dLeft = FindUseFactor.m_CurUseFactor.Ceiling;
                dRight = FindUseFactor.m_CurUseFactor.Ceiling;
            }
            else
            {
                if (!FindClosedValue(ref dLeft, ref dRight, ref iType))
                {
                    return dRet;
                }
            }

            // Equal bounds mean either an exact match or a target outside the table's range, where
            // FindValue gives the nearest table value for both. That value's subtree is returned
            // unchanged, without extrapolation.
            if (GeoUtil.IsEqual(dLeft, dRight, 0.0001))
            {
                this.left = new StuCeilingRef(dLeft);
                dRet = left.Cal();
            }
            else
            {
                this.left = new StuCeilingRef(dLeft);
                this.right = new StuCeilingRef(dRight);
                double dLeftVal = left.Cal();
                double dRightVal = right.Cal();
                // Linear interpolation by the target's position between the bounds. For example
                // bounds 0.7 and 0.8 with subtree results 0.60 and 0.66 and target 0.75 give 0.60
                // + 0.06 × 0.05 / 0.1 = 0.63.
                dRet = dLeftVal + (dRightVal - dLeftVal) * (FindUseFactor.m_CurUseFactor.Ceiling - dLeft) / (dRight - dLeft);
            }

            return dRet;
        }

        //指南1.2.2
        private bool FindEqualValue()
        {
            // True when any row's ceiling matches the target ceiling within the 0.0001 tolerance
            // passed, whatever its other keys are.
            StuUseFactor stuUF = FindUseFactor.m_UseFactorList.Find(u => GeoUtil.IsEqual(u.Ceiling, FindUseFactor.m_CurUseFactor.Ceiling, 0.0001));
            if (stuUF != null)
            {
                return true;
            }

            return false;
        }

        //指南1.3.1
        private bool FindClosedValue(ref double dLeft, ref double dRight, ref InterpolationType InterType)
        {
            double dWillFind = FindUseFactor.m_CurUseFactor.Ceiling;
            List<double> lstCeilng = new List<double>();
            CeilRefComparer objCompr = new CeilRefComparer();
            // Re-sorts the shared list in place; the ceiling values repeat across rows, and
            // FindValue removes the duplicates.
            FindUseFactor.m_UseFactorList.Sort(objCompr);
            foreach (StuUseFactor u in FindUseFactor.m_UseFactorList)
            {
                lstCeilng.Add(u.Ceiling);
            }

            return FindValue.FindClosedValue(lstCeilng, dWillFind, ref dLeft, ref dRight, ref InterType);
        }

        /// <summary>
        /// Orders rows by ceiling, with null rows first.
        /// </summary>
        public class CeilRefComparer : IComparer<StuUseFactor>
        {
            int IComparer<StuUseFactor>.Compare(StuUseFactor first, StuUseFactor second)
            {
                if (first == null && second == null)
                {
                    return 0;
                }
                if (first != null && second == null)
                {
                    return 1;
                }
                if (first == null && second != null)
                {
                    return -1;
                }

                return first.Ceiling.CompareTo(second.Ceiling);
            }
        }

    }
    //反射率的节点
    class StuCeilingRef
    {
        /// <summary>
        /// Ceiling value fixed for this subtree; every wall search below it considers only rows
        /// with this ceiling.
        /// </summary>
        private double dCeiling;
        private StuWallRef left;
        private StuWallRef right;

        public StuCeilingRef(double dVal1)
        {
            dCeiling = dVal1;
        }

        //指南1.2.3
        public double Cal()
        {
            // Brackets the target wall reflectance among rows of this node's ceiling, then returns
            // or blends the floor-level subtrees the same way StuRoot does.
            InterpolationType iType = InterpolationType.eIn;
            double dLeft = 0;
            double dRight = 0;
            double dRet = 0;
            if (FindEqualValue())
            {
                iType = InterpolationType.eIn;
                dLeft = FindUseFactor.m_CurUseFactor.Wall;
                dRight = FindUseFactor.m_CurUseFactor.Wall;
            }
            else
            {
                if (!FindClosedValue(ref dLeft, ref dRight, ref iType))
                {
                    return dRet;
                }
            }

            if (GeoUtil.IsEqual(dLeft, dRight, 0.0001))
            {
                this.left = new StuWallRef(dCeiling, dLeft);
                dRet = left.Cal();
            }
            else
            {
                this.left = new StuWallRef(dCeiling, dLeft);
                this.right = new StuWallRef(dCeiling, dRight);
                double dLeftVal = left.Cal();
                double dRightVal = right.Cal();
                dRet = dLeftVal + (dRightVal - dLeftVal) * (FindUseFactor.m_CurUseFactor.Wall - dLeft) / (dRight - dLeft);
            }

            return dRet;
        }

        //指南2.1.1
        private bool FindEqualValue()
        {
            // An exact wall match needs one row with both this node's ceiling and the target wall.
            StuUseFactor stuUF = FindUseFactor.m_UseFactorList.Find(this.Equals);
            if (stuUF != null)
            {
                return true;
            }
            return false;
        }

        //指南2.1.2
        private bool FindClosedValue(ref double dLeft, ref double dRight, ref InterpolationType InterType)
        {
            double dWillFind = FindUseFactor.m_CurUseFactor.Wall;
            List<double> lstWall = new List<double>();
            WallRefComparer objCompr = new WallRefComparer();
            FindUseFactor.m_UseFactorList.Sort(objCompr);
            foreach (StuUseFactor u in FindUseFactor.m_UseFactorList)
            {
                // Only walls listed under this ceiling count. If there are none, FindValue is left
                // with just the target, returns false, and this subtree yields 0.
                if (GeoUtil.IsEqual(u.Ceiling, dCeiling, 0.0001))
                {
                    lstWall.Add(u.Wall);
                }
            }
            return FindValue.FindClosedValue(lstWall, dWillFind, ref dLeft, ref dRight, ref InterType);
        }

        private bool Equals(StuUseFactor u)
        {
            return GeoUtil.IsEqual(u.Ceiling, dCeiling, 0.0001) &&
                    GeoUtil.IsEqual(u.Wall, FindUseFactor.m_CurUseFactor.Wall, 0.0001);
        }

        /// <summary>
        /// Orders rows by wall reflectance, with null rows first.
        /// </summary>
        public class WallRefComparer : IComparer<StuUseFactor>
        {
            int IComparer<StuUseFactor>.Compare(StuUseFactor first, StuUseFactor second)
            {
                if (first == null && second == null)
                {
                    return 0;
                }
                if (first != null && second == null)
                {
                    return 1;
                }
                if (first == null && second != null)
                {
                    return -1;
                }

                return first.Wall.CompareTo(second.Wall);
            }
        }
    }

    //墙面反射率的节点
    class StuWallRef
    {
        /// <summary>
        /// Ceiling and wall fixed for this subtree; the floor search below uses only rows matching
        /// both.
        /// </summary>
        private double dCeiling;
        private double dWall;
        private StuFloorRef left;
        private StuFloorRef right;

        public StuWallRef(double dVal1, double dVal2)
        {
            dCeiling = dVal1;
            dWall = dVal2;
        }

        //指南1.2.4
        public double Cal()
        {
            // Brackets the target floor reflectance among rows with this node's ceiling and wall,
            // then returns or blends the RCR/RI-level subtrees.
            InterpolationType iType = InterpolationType.eIn;
            double dLeft = 0;
            double dRight = 0;
            double dRet = 0;
            if (FindEqualValue())
            {
                iType = InterpolationType.eIn;
                dLeft = FindUseFactor.m_CurUseFactor.Floor;
                dRight = FindUseFactor.m_CurUseFactor.Floor;
            }
            else
            {
                if (!FindClosedValue(ref dLeft, ref dRight, ref iType))
                {
                    return dRet;
                }
            }

            if (GeoUtil.IsEqual(dLeft, dRight, 0.0001))
            {
                this.left = new StuFloorRef(dCeiling, dWall, dLeft);
                dRet = left.Cal();
            }
            else
            {
                this.left = new StuFloorRef(dCeiling, dWall, dLeft);
                this.right = new StuFloorRef(dCeiling, dWall, dRight);
                double dLeftVal = left.Cal();
                double dRightVal = right.Cal();
                dRet = dLeftVal + (dRightVal - dLeftVal) * (FindUseFactor.m_CurUseFactor.Floor - dLeft) / (dRight - dLeft);
            }

            return dRet;
        }

        //指南2.1.3
        private bool FindEqualValue()
        {
            // An exact floor match needs one row with this node's ceiling and wall and the target
            // floor.
            StuUseFactor stuUF = FindUseFactor.m_UseFactorList.Find(this.Equals);
            if (stuUF != null)
            {
                return true;
            }
            return false;
        }

        //指南2.1.4
        private bool FindClosedValue(ref double dLeft, ref double dRight, ref InterpolationType InterType)
        {
            double dWillFind = FindUseFactor.m_CurUseFactor.Floor;

            List<double> lstFloor = new List<double>();
            FloorRefComparer objCompr = new FloorRefComparer();
            FindUseFactor.m_UseFactorList.Sort(objCompr);
            foreach (StuUseFactor u in FindUseFactor.m_UseFactorList)
            {
                // Floor bounds come only from rows under this ceiling and wall, so a combination
                // missing from the table makes this subtree yield 0.
                if (GeoUtil.IsEqual(u.Ceiling, dCeiling, 0.0001) &&
                    GeoUtil.IsEqual(u.Wall, dWall, 0.0001))
                {
                    lstFloor.Add(u.Floor);
                }
            }
            return FindValue.FindClosedValue(lstFloor, dWillFind, ref dLeft, ref dRight, ref InterType);
        }

        private bool Equals(StuUseFactor u)
        {
            return GeoUtil.IsEqual(u.Ceiling, dCeiling, 0.0001) &&
                    GeoUtil.IsEqual(u.Wall, dWall, 0.0001) &&
                    GeoUtil.IsEqual(u.Floor, FindUseFactor.m_CurUseFactor.Floor, 0.0001);
        }

        /// <summary>
        /// Orders rows by floor reflectance, with null rows first.
        /// </summary>
        public class FloorRefComparer : IComparer<StuUseFactor>
        {
            int IComparer<StuUseFactor>.Compare(StuUseFactor first, StuUseFactor second)
            {
                if (first == null && second == null)
                {
                    return 0;
                }
                if (first != null && second == null)
                {
                    return 1;
                }
                if (first == null && second != null)
                {
                    return -1;
                }

                return first.Floor.CompareTo(second.Floor);
            }
        }
    }

    //地面反射比的节点
    class StuFloorRef
    {
        /// <summary>
        /// All three reflectances are fixed here, so only the RCR/RI key is still free below this
        /// node.
        /// </summary>
        private double dCeiling;
        private double dWall;
        private double dFloor;
        private StuRCR_RI left;
        private StuRCR_RI right;

        public StuFloorRef(double dVal1, double dVal2, double dVal3)
        {
            dCeiling = dVal1;
            dWall = dVal2;
            dFloor = dVal3;
        }

        //指南1.2.5
        public double Cal()
        {
            // Last interpolating level: brackets the target RCR or RI, then reads factors directly
            // from StuRCR_RI leaves instead of building more nodes.
            InterpolationType iType = InterpolationType.eIn;
            double dLeft = 0;
            double dRight = 0;
            double dRet = 0;
            if (FindEqualValue())
            {
                iType = InterpolationType.eIn;
                dLeft = FindUseFactor.m_CurUseFactor.RCR_RI;
                dRight = FindUseFactor.m_CurUseFactor.RCR_RI;
            }
            else
            {
                if (!FindClosedValue(ref dLeft, ref dRight, ref iType))
                {
                    return dRet;
                }
            }

            if (GeoUtil.IsEqual(dLeft, dRight, 0.0001))
            {
                this.left = new StuRCR_RI(dCeiling, dWall, dFloor, dLeft);
                dRet = left.Find();
            }
            else
            {
                this.left = new StuRCR_RI(dCeiling, dWall, dFloor, dLeft);
                this.right = new StuRCR_RI(dCeiling, dWall, dFloor, dRight);
                double dLeftVal = left.Find();
                double dRightVal = right.Find();
                // For example bounds 1 and 2 with factors 0.80 and 0.70 and target 1.25 give 0.80
                // + (−0.10) × 0.25 / 1 = 0.775.
                dRet = dLeftVal + (dRightVal - dLeftVal) * (FindUseFactor.m_CurUseFactor.RCR_RI - dLeft) / (dRight - dLeft);
            }

            return dRet;
        }

        //指南2.1.5
        private bool FindEqualValue()
        {
            // Equal only when this node's ceiling, wall and floor and the target RCR/RI all match
            // one row.
            StuUseFactor stuUF = FindUseFactor.m_UseFactorList.Find(u => GeoUtil.IsEqual(u.Ceiling, dCeiling, 0.0001) &&
                    GeoUtil.IsEqual(u.Wall, dWall, 0.0001) &&
                    GeoUtil.IsEqual(u.Floor, dFloor, 0.0001) &&
                    GeoUtil.IsEqual(u.RCR_RI, FindUseFactor.m_CurUseFactor.RCR_RI, 0.0001));
            if (stuUF != null)
            {
                return true;
            }
            return false;
        }

        //指南2.1.6
        private bool FindClosedValue(ref double dLeft, ref double dRight, ref InterpolationType InterType)
        {
            double dWillFind = FindUseFactor.m_CurUseFactor.RCR_RI;
            List<double> lstRCR_RI = new List<double>();
            RCR_RIComparer objCompr = new RCR_RIComparer();
            FindUseFactor.m_UseFactorList.Sort(objCompr);
            foreach (StuUseFactor u in FindUseFactor.m_UseFactorList)
            {
                // RCR/RI bounds come only from rows with this ceiling, wall and floor.
                if (GeoUtil.IsEqual(u.Ceiling, dCeiling, 0.0001) &&
                    GeoUtil.IsEqual(u.Wall, dWall, 0.0001) &&
                    GeoUtil.IsEqual(u.Floor, dFloor, 0.0001))
                {
                    lstRCR_RI.Add(u.RCR_RI);
                }
            }
            return FindValue.FindClosedValue(lstRCR_RI, dWillFind, ref dLeft, ref dRight, ref InterType);
        }


        /// <summary>
        /// Orders rows by RCR or RI, with null rows first.
        /// </summary>
        public class RCR_RIComparer : IComparer<StuUseFactor>
        {
            int IComparer<StuUseFactor>.Compare(StuUseFactor first, StuUseFactor second)
            {
                if (first == null && second == null)
                {
                    return 0;
                }
                if (first != null && second == null)
                {
                    return 1;
                }
                if (first == null && second != null)
                {
                    return -1;
                }

                return first.RCR_RI.CompareTo(second.RCR_RI);
            }
        }
    }

    //RCR、RI的节点
    class StuRCR_RI
    {
        /// <summary>
        /// All four keys are fixed here, so a leaf identifies at most one table cell.
        /// </summary>
        private double dCeiling;
        private double dWall;
        private double dFloor;
        private double dRCR_RI;

        public StuRCR_RI(double dVal1, double dVal2, double dVal3, double dVal4)
        {
            dCeiling = dVal1;
            dWall = dVal2;
            dFloor = dVal3;
            dRCR_RI = dVal4;
        }

        //指南2.2
        public double Find()
        {
            // Returns the factor of the first row matching all four keys within 0.0001, or 0 when
            // none does. A 0 from one leaf still takes part in its parent's interpolation.
            StuUseFactor stuUF = FindUseFactor.m_UseFactorList.Find(this.Equals);
            if (stuUF != null)
            {
                return stuUF.UseFactor;
            }
            return 0;
        }

        private bool Equals(StuUseFactor u)
        {
            return GeoUtil.IsEqual(u.Ceiling, dCeiling, 0.0001) &&
                    GeoUtil.IsEqual(u.Wall, dWall, 0.0001) &&
                    GeoUtil.IsEqual(u.Floor, dFloor, 0.0001) &&
                    GeoUtil.IsEqual(u.RCR_RI, dRCR_RI, 0.0001);
        }
    }

    //根据给定的数值找到左右相邻的正常数值（指南3.2~3.4.3）
    class FindValue
    {
        //指南3.2~3.4.3
        public static bool FindClosedValue(List<double> lstValue, double dWillFind, ref double dLeft, ref double dRight, ref InterpolationType InterType)
        {
            // Sorts the caller's list in place, then removes duplicates, because the same value
            // repeats across many rows.
            lstValue.Sort();
            List<double> lstValueNoRepeat = lstValue.Distinct().ToList<double>();
            // The target joins the list so that its neighbours can be read by index.
            if (!lstValueNoRepeat.Contains(dWillFind))
            {
                lstValueNoRepeat.Add(dWillFind);
            }
            // Fewer than two entries means the table offered no value at this level and only the
            // target remains. For example an empty list plus target 0.6 gives a count of 1 and
            // returns false.
            if (lstValueNoRepeat.Count < 2)
            {
                return false;
            }

            lstValueNoRepeat.Sort();
            // Target below every table value: both bounds become the smallest table value. For
            // example values 0.5, 0.7 and 0.8 with target 0.3 give the list 0.3, 0.5, 0.7, 0.8 and
            // bounds 0.5 and 0.5.
            if (GeoUtil.IsEqual(dWillFind, lstValueNoRepeat.First(), 0.0001))
            {
                dLeft = dRight = lstValueNoRepeat.ElementAt(1);
                InterType = InterpolationType.eMinOut;
            }
            else if (GeoUtil.IsEqual(dWillFind, lstValueNoRepeat.Last(), 0.0001))
            {
                // Target above every table value: both bounds become the largest table value. For
                // example target 0.9 with values 0.5, 0.7 and 0.8 gives bounds 0.8 and 0.8.
                dLeft = dRight = lstValueNoRepeat.ElementAt(lstValueNoRepeat.Count - 2);
                InterType = InterpolationType.eMaxOut;
            }
            else
            {
                // Inside the range, the neighbours of the target's index are the bounds. For
                // example target 0.6 sits at index 1 of 0.5, 0.6, 0.7, 0.8, giving 0.5 and 0.7.
                int index = lstValueNoRepeat.FindIndex(d => GeoUtil.IsEqual(d, dWillFind, 0.0001));
                // An index at either end, or −1 when no entry is found, has no neighbour on both
                // sides, so no bounds are returned.
                if (index <= 0 || index >= lstValueNoRepeat.Count - 1)
                {
                    return false;
                }
                dLeft = lstValueNoRepeat.ElementAt(index - 1);
                dRight = lstValueNoRepeat.ElementAt(index + 1);
                InterType = InterpolationType.eIn;
            }
            return true;
        }
    }
}
