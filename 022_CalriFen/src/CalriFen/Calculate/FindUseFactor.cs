/*
 * Estimates a luminaire's utilization factor by nested linear interpolation over rows read from a
 * SQLite table. FindUseFactor.GetUseFactor loads the lamp model's rows into the static list
 * m_arUseFactor. It then fills the static target m_stuUseFactor with the room's ceiling, wall and
 * floor reflectances and its RCR or RI, and hands off to StuRoot. StuRoot, StuCeilingRef,
 * StuWallRef and StuFloorRef each bracket one coordinate in that order, using only rows that match
 * the coordinates fixed above them, and blend one or two children; StuRCR_RI reads the tabulated
 * factor. Both static fields must be filled before StuRoot.Cal runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assist;
using SolneRio.DataManager;

namespace CalriFen.Calculate
{
    /// <summary>
    /// 利用系数
    /// </summary>
    public class StuUseFactor
    {
        /// <summary>
        /// 天棚反射率
        /// </summary>
        public Double dCeiling;

        /// <summary>
        /// 墙壁反射率
        /// </summary>
        public Double dWall;

        /// <summary>
        /// 地面反射率
        /// </summary>
        public Double dFloor;

        /// <summary>
        /// RCR
        /// </summary>
        public Double dRCR_RI;

        /// <summary>
        /// 利用系数
        /// </summary>
        public Double dUseFactor;

        /// <summary>
        /// Used for the shared target and for each row read from the table; in both places every
        /// field is overwritten before it is read.
        /// </summary>
        public StuUseFactor()
        {
            dCeiling = 0;
            dWall = 0;
            dFloor = 0;
            dRCR_RI = 0;
            dUseFactor = 0;
        }

        /// <summary>
        /// Arguments map in order to ceiling, wall and floor reflectance, RCR/RI and utilization
        /// factor.
        /// </summary>
        public StuUseFactor(Double dVal1, Double dVal2, Double dVal3, Double dVal4, Double dVal5)
        {
            dCeiling = dVal1;
            dWall = dVal2;
            dFloor = dVal3;
            dRCR_RI = dVal4;
            dUseFactor = dVal5;
        }
    };

    /// <summary>
    /// 根据设计参数，来计算灯具的利用系数
    /// </summary>
    class FindUseFactor
    {
        /// <summary>
        /// 从【光源与灯具数据表】中查到的所有与传入灯具对应的一组利用系数数据 
        /// </summary>
        public static List<StuUseFactor> m_arUseFactor;

        /// <summary>
        /// 待求的利用系数
        /// </summary>
        public static StuUseFactor m_stuUseFactor;

        /// <summary>
        /// 传入的灯具与设计条件
        /// </summary>
        private DGVRowData m_dgvRowData;

        #region 光源与灯具数据表
        /// <summary>
        ///  记录【光源与灯具数据】的数据库对象
        /// </summary>
        private SqliteElectricDatabase dbIllAndPower = null;
        #endregion

        /// <summary>
        /// Runs once before the class is first used, so every FindUseFactor instance and every
        /// interpolation node reads and writes these same two objects. Each GetUseFactor call
        /// therefore replaces the list and target left by the previous call.
        /// </summary>
        static FindUseFactor()
        {
            m_arUseFactor = new List<StuUseFactor>();
            m_stuUseFactor = new StuUseFactor();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="data"></param>
        public FindUseFactor(DGVRowData data)
        {
            // The database file is expected at Data\IlluminanceCal.db3 below the application root,
            // joined with backslash separators.
            string appPath = AssistFunc.GetAppRootPath();
            string strPath = appPath + "\\Data\\IlluminanceCal.db3";
            dbIllAndPower = new SqliteElectricDatabase(strPath);

            // Later steps read only the lamp model (djcsData.sDJXH) and the room data that
            // CalRoomParam derives from this row.
            m_dgvRowData = data;
        }

        /// <summary>
        /// 入口
        /// </summary>
        /// <returns></returns>
        public Double GetUseFactor()
        {
            // Stays 0 when the lamp, its table rows or its type flag cannot be found, so each of
            // those cases yields a factor of 0.
            Double fRet = 0;

            // The short-circuit order matters: the list must be loaded before the target is set,
            // and both before StuRoot reads them. If the list load fails, InitCurUseFactor does
            // not run.
            if (InitUseFactorList() && InitCurUseFactor())
            {
                StuRoot stuRoot = new StuRoot();
                fRet = stuRoot.Cal();
            }

            // The result is written back into the shared target as well as returned. Negative
            // interpolated values are clamped, so -0.02 becomes 0; there is no upper clamp.
            return (m_stuUseFactor.dUseFactor = (fRet < 0 ? 0 : fRet));
        }

        /// <summary>
        /// 根据灯具型号，查询【光源与灯具数据表】
        /// 初始化m_arUseFactor
        /// </summary>
        /// <returns></returns>
        private bool InitUseFactorList()
        {
            string strLampStyle = m_dgvRowData.djcsData.sDJXH;
            // A null or empty model name ends the lookup before any query is sent.
            if (strLampStyle == null || strLampStyle == "")
            {
                return false;
            }

            string LampId = "-1";
            // Single quotes in the model name are doubled so the name stays inside the SQL string
            // literal.
            string strSelect1 = "select [ID] from [Lamp] where [LampStyle] =" + "\'" + strLampStyle.Replace("'", "''") + "\'";
            System.Data.DataTable dataTable = dbIllAndPower.ExecQuery(strSelect1);
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return false;
            }
            else
            {
                // If several Lamp rows share the style, only the ID of the first returned row is
                // used, and it is matched against LYXS.LuminaireID as text.
                LampId = dataTable.Rows[0][0].ToString();
                string strSelect = "select [CeiRef], [WallRef], [GroundRef], [RCR_RI], [UtilizationFactor] " +
                                    "from [LYXS] where [LuminaireID] =" + "\'" + LampId.Replace("'", "''") + "\'";

                System.Data.DataTable dataTableNew = dbIllAndPower.ExecQuery(strSelect);
                // An empty result set passes this check; the loop then adds nothing and the method
                // returns false at the end.
                if (dataTableNew == null)
                {
                    return false;
                }
                // The previous lamp's rows are discarded only here, after both queries succeeded.
                // An earlier false return leaves the old rows in place, but GetUseFactor then
                // skips the interpolation.
                m_arUseFactor.Clear();
                for (int i = 0; i < dataTableNew.Rows.Count; i++)
                {
                    StuUseFactor stu = new StuUseFactor();

                    stu.dCeiling = Convert.ToDouble(dataTableNew.Rows[i][0].ToString());
                    stu.dWall = Convert.ToDouble(dataTableNew.Rows[i][1].ToString());
                    stu.dFloor = Convert.ToDouble(dataTableNew.Rows[i][2].ToString());
                    stu.dRCR_RI = Convert.ToDouble(dataTableNew.Rows[i][3].ToString());
                    stu.dUseFactor = Convert.ToDouble(dataTableNew.Rows[i][4].ToString());

                    m_arUseFactor.Add(stu);
                }
            }

            // True only when at least one tabulated row was read.
            return m_arUseFactor.Count > 0;
        }

        /// <summary>
        /// 初始化m_stuUseFactor
        /// </summary>
        /// <returns></returns>
        private bool InitCurUseFactor()
        {
            // Only a default; it is overwritten whenever FindUseFactorType succeeds and is not
            // used otherwise.
            UseFactorType eType = UseFactorType.RCR;
            if (!FindUseFactorType(ref eType))
            {
                return false;
            }

            CalRoomParam room = new CalRoomParam(m_dgvRowData);

            // The target's fourth coordinate is computed as RCR or RI to match the lamp's
            // UtilizationFactorType flag, because it is compared against the RCR_RI column of the
            // same table.
            if (eType == UseFactorType.RCR)
            {
                m_stuUseFactor.dRCR_RI = room.RoomRCR();
            }
            else
            {
                m_stuUseFactor.dRCR_RI = room.RoomRI();
            }

            m_stuUseFactor.dCeiling = room.PCeiling();
            m_stuUseFactor.dWall = room.PWall();
            m_stuUseFactor.dFloor = room.PFloor();
            // Cleared so that no stale factor from a previous call remains while the interpolation
            // runs.
            m_stuUseFactor.dUseFactor = 0;

            // If any one reflectance counts as zero under GeoUtil.IsEqual with the 0.1 tolerance
            // argument, all three are forced to 0. The lookup then matches ceiling-0 rows if the
            // table has any; otherwise FindValue clamps each coordinate to its lowest tabulated
            // value.
            if (GeoUtil.IsEqual(m_stuUseFactor.dCeiling, 0, 0.1) ||
                GeoUtil.IsEqual(m_stuUseFactor.dWall, 0, 0.1) ||
                GeoUtil.IsEqual(m_stuUseFactor.dFloor, 0, 0.1))
            {
                m_stuUseFactor.dCeiling = 0;
                m_stuUseFactor.dWall = 0;
                m_stuUseFactor.dFloor = 0;
            }

            // The computed reflectances and index are not range-checked here; values outside the
            // table are handled later by clamping in FindValue.
            return true;
        }

        /// <summary>
        /// 从【灯具数据库表】中，查找当前灯具对应的UtilizationFactorType属性
        /// 0代表RCR，1代表RI
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool FindUseFactorType(ref UseFactorType type)
        {
            string strLampStyle = m_dgvRowData.djcsData.sDJXH;
            // Same guard as InitUseFactorList, because this method sends its own query on the same
            // Lamp table.
            if (strLampStyle == null || strLampStyle == "")
            {
                return false;
            }

            string strSelect = "select [UtilizationFactorType] from [Lamp] " +
                               "where [LampStyle] =" + "\'" + strLampStyle.Replace("'", "''") + "\'";

            System.Data.DataTable dataTable = dbIllAndPower.ExecQuery(strSelect);
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return false;
            }

            // Only the text "0" after trimming selects RCR; any other content, including an empty
            // column, selects RI.
            if (dataTable.Rows[0][0].ToString().Trim() == "0")
            {
                type = UseFactorType.RCR;
            }
            else
            {
                type = UseFactorType.RI;
            }

            return true;
        }

    }

  
    /// <summary>
    /// Root节点
    /// </summary>
    class StuRoot
    {
        /// <summary>
        /// Children at the two bracketing ceiling reflectances; right stays null when one child is
        /// enough.
        /// </summary>
        private StuCeilingRef left;
        private StuCeilingRef right;

        public StuRoot()
        {
        }

        /// <summary>
        /// 计算利用系数的入口
        /// </summary>
        /// <returns></returns>
        public Double Cal()
        {
            InterpolationType InterType = InterpolationType.eIn;

            // These receive the lower and upper ceiling keys, which are equal when a single child
            // is used.
            Double dVal1 = 0;
            Double dVal2 = 0;
            Double fRet = 0;

            // When some row has the target ceiling, the target value itself becomes the single
            // child key, so lower levels filter rows by tolerance match against it.
            if (this.FindEqualValue())
            {
                dVal1 = FindUseFactor.m_stuUseFactor.dCeiling;
                dVal2 = FindUseFactor.m_stuUseFactor.dCeiling;
            }
            else
            {
                if (!this.FindClosedValue(ref dVal1, ref dVal2, ref InterType))
                {
                    // No bracket can be formed, for example when the list is empty and holds only
                    // the target, so the whole lookup yields 0.
                    return fRet;
                }
            }

            // Equal keys come from an exact match, or from a target outside the table range, where
            // FindValue returns the nearest tabulated value twice; then only one child is
            // evaluated.
            if (GeoUtil.IsEqual(dVal1, dVal2))
            {
                left = new StuCeilingRef(dVal1);
                fRet = left.Cal();
            }
            else
            {
                left = new StuCeilingRef(dVal1);
                right = new StuCeilingRef(dVal2);

                Double fRetLeft = left.Cal();
                Double fRetRight = right.Cal();
                // Linear interpolation on ceiling reflectance. With children 0.5 → 0.60 and 0.7 →
                // 0.70 and a target of 0.6: 0.60 + 0.10 × (0.6 − 0.5) / 0.2 = 0.65.
                fRet = fRetLeft + (fRetRight - fRetLeft) * (FindUseFactor.m_stuUseFactor.dCeiling - dVal1) / (dVal2 - dVal1);
            }

            return fRet;
        }

        /// <summary>
        /// 查找等值数据
        /// </summary>
        /// <returns></returns>
        private bool FindEqualValue()
        {
            // Any row whose ceiling is close to the target counts here; wall, floor and index are
            // checked at the lower levels.
            StuUseFactor stu = FindUseFactor.m_arUseFactor.Find(u => GeoUtil.IsEqual(u.dCeiling, FindUseFactor.m_stuUseFactor.dCeiling));
            if (stu != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 查找最近的两个值
        /// </summary>
        /// <param name="dLeft"></param>
        /// <param name="dRight"></param>
        /// <param name="InterType"></param>
        /// <returns></returns>
        private bool FindClosedValue(ref Double dLeft, ref Double dRight, ref InterpolationType InterType)
        {
            double dFind = FindUseFactor.m_stuUseFactor.dCeiling;
            List<double> ls = new List<double>();

            CeilRefComparer classCompare = new CeilRefComparer();
            // Sorts the shared list in place. Later Find calls still scan every row, so the only
            // thing that can change is which matching row is found first.
            FindUseFactor.m_arUseFactor.Sort(classCompare);              //排序
            foreach (StuUseFactor su in FindUseFactor.m_arUseFactor)
            {
                ls.Add(su.dCeiling);
            }

            // Values are passed with duplicates, because many rows share one ceiling; FindValue
            // removes them.
            return FindValue.FindClosedValue(ls, dFind, ref dLeft, ref dRight, ref InterType);
        }

        /// <summary>
        /// 为天棚反射系数建立类型比对算法
        /// </summary>
        public class CeilRefComparer : System.Collections.Generic.IComparer<StuUseFactor>
        {
            /// <summary>
            /// Nulls sort before any non-null entry; non-null entries are ordered by ceiling
            /// reflectance, ascending, through Double.CompareTo.
            /// </summary>
            int System.Collections.Generic.IComparer<StuUseFactor>.Compare(StuUseFactor first, StuUseFactor second)
            {
                if (first == null && second == null)
                {
                    return 0;
                }
                else if (first != null && second == null)
                {
                    return 1;
                }
                else if (first == null && second != null)
                {
                    return -1;
                }
                return first.dCeiling.CompareTo(second.dCeiling);
            }
        }
    }

    /// <summary>
    /// One ceiling node: among rows with this ceiling it brackets the target wall reflectance and
    /// interpolates between wall children.
    /// </summary>
    class StuCeilingRef
    {
        /// <summary>
        /// Fixed by the parent: either the target ceiling or a tabulated neighbour of it.
        /// </summary>
        private Double dCeiling;
        private StuWallRef left;
        private StuWallRef right; 

        public StuCeilingRef(Double dVal1)
        {
            dCeiling = dVal1;
        }

        public Double Cal()
        {
            InterpolationType InterType = InterpolationType.eIn;

            Double dVal1 = 0;
            Double dVal2 = 0;
            Double fRet = 0;

            // An exact hit needs a row with both this ceiling and the target wall.
            if (this.FindEqualValue())
            {
                dVal1 = FindUseFactor.m_stuUseFactor.dWall;
                dVal2 = FindUseFactor.m_stuUseFactor.dWall;
            }
            else
            {
                if (!this.FindClosedValue(ref dVal1, ref dVal2, ref InterType))
                {
                    // On failure this node contributes 0, which the parent then blends like any
                    // other child value.
                    return fRet;
                }
            }

            if (GeoUtil.IsEqual(dVal1, dVal2))
            {
                left = new StuWallRef(dCeiling, dVal1);
                fRet = left.Cal();
            }
            else
            {
                left = new StuWallRef(dCeiling, dVal1);
                right = new StuWallRef(dCeiling, dVal2);

                Double fRetLeft = left.Cal();
                Double fRetRight = right.Cal();
                // Same formula as the ceiling level, with wall reflectances as the keys.
                fRet = fRetLeft + (fRetRight - fRetLeft) * (FindUseFactor.m_stuUseFactor.dWall - dVal1) / (dVal2 - dVal1);
            }
            return fRet;
        }

        /// <summary>
        /// 查找等值数据
        /// </summary>
        /// <returns></returns>
        private bool FindEqualValue()
        {
            // The method group binds to the private Equals(StuUseFactor) overload rather than
            // object.Equals, because Predicate<StuUseFactor> needs a StuUseFactor parameter.
            StuUseFactor stu = FindUseFactor.m_arUseFactor.Find(this.Equals);
            if (stu != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 查找最近的两个值 
        /// </summary>
        /// <param name="dLeft"></param>
        /// <param name="dRight"></param>
        /// <param name="InterType"></param>
        /// <returns></returns>
        private bool FindClosedValue(ref Double dLeft, ref Double dRight, ref InterpolationType InterType)
        {
            Double dFind = FindUseFactor.m_stuUseFactor.dWall;
            List<Double> ls = new List<Double>();

            WallRefComparer classCompare = new WallRefComparer();
            FindUseFactor.m_arUseFactor.Sort(classCompare);              //排序
            foreach (StuUseFactor su in FindUseFactor.m_arUseFactor)
            {
                // Only walls tabulated under this node's ceiling become candidates; rows of other
                // ceilings are skipped.
                if (GeoUtil.IsEqual(su.dCeiling, dCeiling))
                {
                    ls.Add(su.dWall);
                }
            }
            return FindValue.FindClosedValue(ls, dFind, ref dLeft, ref dRight, ref InterType);
        }

        /// <summary>
        /// Matches a row with this node's ceiling whose wall equals the target wall under the
        /// two-argument GeoUtil.IsEqual.
        /// </summary>
        private bool Equals(StuUseFactor u)
        {
            return GeoUtil.IsEqual(u.dCeiling, dCeiling) &&
                        GeoUtil.IsEqual(u.dWall, FindUseFactor.m_stuUseFactor.dWall);
        }

        /// <summary>
        /// 为墙壁反射系数建立类型比对算法
        /// </summary>
        public class WallRefComparer : System.Collections.Generic.IComparer<StuUseFactor>
        {
            int System.Collections.Generic.IComparer<StuUseFactor>.Compare(StuUseFactor first, StuUseFactor second)
            {
                if (first == null && second == null)
                {
                    return 0;
                }
                else if (first != null && second == null)
                {
                    return 1;
                }
                else if (first == null && second != null)
                {
                    return -1;
                }
                // Orders by wall reflectance, ascending, with the same null handling as the
                // ceiling comparer.
                return first.dWall.CompareTo(second.dWall);
            }
        }
    }

    /// <summary>
    /// One wall node: with ceiling and wall fixed, it brackets the target floor reflectance and
    /// blends floor children.
    /// </summary>
    class StuWallRef
    {
        private Double dCeiling;
        private Double dWall;
        private StuFloorRef left;
        private StuFloorRef right; 

        public StuWallRef(Double dVal1, Double dVal2)
        {
            dCeiling = dVal1;
            dWall = dVal2;
        }

        public Double Cal()
        {
            InterpolationType InterType = InterpolationType.eIn;

            Double dVal1 = 0;
            Double dVal2 = 0;
            Double fRet = 0;

            if (FindEqualValue())
            {
                dVal1 = FindUseFactor.m_stuUseFactor.dFloor;
                dVal2 = FindUseFactor.m_stuUseFactor.dFloor;
            }
            else
            {
                if (!this.FindClosedValue(ref dVal1, ref dVal2, ref InterType))
                {
                    // On failure this node contributes 0 to its parent's interpolation.
                    return fRet;
                }
            }

            if (GeoUtil.IsEqual(dVal1, dVal2))
            {
                left = new StuFloorRef(dCeiling, dWall, dVal1);
                fRet = left.Cal();
            }
            else
            {
                left = new StuFloorRef(dCeiling, dWall, dVal1);
                right = new StuFloorRef(dCeiling, dWall, dVal2);

                Double fRetLeft = left.Cal();
                Double fRetRight = right.Cal();

                // Floor interpolation. With children 0.1 → 0.52 and 0.3 → 0.48 and a target of
                // 0.2: 0.52 − 0.04 × 0.1 / 0.2 = 0.50.
                fRet = fRetLeft + (fRetRight - fRetLeft) * (FindUseFactor.m_stuUseFactor.dFloor - dVal1) / (dVal2 - dVal1);
            }
            return fRet;
        }

        /// <summary>
        /// 查找等值数据
        /// </summary>
        /// <returns></returns>
        private bool FindEqualValue()
        {
            StuUseFactor stu = FindUseFactor.m_arUseFactor.Find(this.Equals);
            if (stu != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 查找最近的两个值 
        /// </summary>
        /// <param name="dLeft"></param>
        /// <param name="dRight"></param>
        /// <param name="InterType"></param>
        /// <returns></returns>
        private bool FindClosedValue(ref Double dLeft, ref Double dRight, ref InterpolationType InterType)
        {
            Double dFind = FindUseFactor.m_stuUseFactor.dFloor;
            List<double> ls = new List<double>();

            FloorRefComparer classCompare = new FloorRefComparer();
            FindUseFactor.m_arUseFactor.Sort(classCompare);              //排序
            foreach (StuUseFactor su in FindUseFactor.m_arUseFactor)
            {
                // Floors are taken only from rows matching both this ceiling and this wall.
                if (GeoUtil.IsEqual(su.dCeiling, dCeiling) &&
                            GeoUtil.IsEqual(su.dWall, dWall))
                {
                    ls.Add(su.dFloor);
                }
            }
            return FindValue.FindClosedValue(ls, dFind, ref dLeft, ref dRight, ref InterType);
        }

        /// <summary>
        /// A row matches when its ceiling and wall equal this node's values and its floor equals
        /// the target floor.
        /// </summary>
        private bool Equals(StuUseFactor u)
        {
            return GeoUtil.IsEqual(u.dCeiling, dCeiling) &&
                        GeoUtil.IsEqual(u.dWall, dWall) &&
                        GeoUtil.IsEqual(u.dFloor, FindUseFactor.m_stuUseFactor.dFloor);
        }

        /// <summary>
        /// 为地面反射系数建立类型比对算法
        /// </summary>
        public class FloorRefComparer : System.Collections.Generic.IComparer<StuUseFactor>
        {
            int System.Collections.Generic.IComparer<StuUseFactor>.Compare(StuUseFactor first, StuUseFactor second)
            {
                if (first == null && second == null)
                {
                    return 0;
                }
                else if (first != null && second == null)
                {
                    return 1;
                }
                else if (first == null && second != null)
                {
                    return -1;
                }
                // Orders by floor reflectance, ascending; nulls come first.
                return first.dFloor.CompareTo(second.dFloor);
            }
        }

    }

    /// <summary>
    /// One floor node: with all three reflectances fixed, it brackets the target RCR/RI, and
    /// StuRCR_RI.Find reads the factor at each bracket.
    /// </summary>
    class StuFloorRef
    {
        private Double dCeiling;
        private Double dWall;
        private Double dFloor;
        private StuRCR_RI left;
        private StuRCR_RI right;

        public StuFloorRef(Double dVal1, Double dVal2, Double dVal3)
        {
            dCeiling = dVal1;
            dWall = dVal2;
            dFloor = dVal3;
        }

        public Double Cal()
        {
            InterpolationType InterType = InterpolationType.eIn;

            Double dVal1 = 0;
            Double dVal2 = 0;
            Double fRet = 0;

            if (this.FindEqualValue())
            {
                dVal1 = FindUseFactor.m_stuUseFactor.dRCR_RI;
                dVal2 = FindUseFactor.m_stuUseFactor.dRCR_RI;
            }
            else
            {
                if (!this.FindClosedValue(ref dVal1, ref dVal2, ref InterType))
                {
                    return fRet;
                }
            }

            if (GeoUtil.IsEqual(dVal1, dVal2))
            {
                left = new StuRCR_RI(dCeiling, dWall, dFloor, dVal1);
                fRet = left.Find();
            }
            else
            {
                left = new StuRCR_RI(dCeiling, dWall, dFloor, dVal1);
                right = new StuRCR_RI(dCeiling, dWall, dFloor, dVal2);

                Double fRetLeft = left.Find();
                Double fRetRight = right.Find();

                // Interpolation on the room index. With leaves 2 → 0.70 and 3 → 0.60 and a target
                // of 2.5, the result is 0.65. A target above the largest tabulated index instead
                // takes that index's factor unchanged.
                fRet = fRetLeft + (fRetRight - fRetLeft) * (FindUseFactor.m_stuUseFactor.dRCR_RI - dVal1) / (dVal2 - dVal1);
            }
            return fRet;
        }

        /// <summary>
        /// 查找等值数据
        /// </summary>
        /// <returns></returns>
        private bool FindEqualValue()
        {
            // Equal only when this ceiling, wall and floor group and the target RCR/RI value all
            // match one row.
            StuUseFactor stu = FindUseFactor.m_arUseFactor.Find(u => GeoUtil.IsEqual(u.dCeiling, dCeiling) &&
                        GeoUtil.IsEqual(u.dWall, dWall) &&
                        GeoUtil.IsEqual(u.dFloor, dFloor) &&
                        GeoUtil.IsEqual(u.dRCR_RI, FindUseFactor.m_stuUseFactor.dRCR_RI));
            if (stu != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 查找最近的两个值 
        /// </summary>
        /// <param name="dLeft"></param>
        /// <param name="dRight"></param>
        /// <param name="InterType"></param>
        /// <returns></returns>
        private bool FindClosedValue(ref Double dLeft, ref Double dRight, ref InterpolationType InterType)
        {
            Double dFind = FindUseFactor.m_stuUseFactor.dRCR_RI;
            List<double> ls = new List<double>();

            RCR_RIComparer classCompare = new RCR_RIComparer();
            // The sort changes only the order of the shared list, not its contents.
            FindUseFactor.m_arUseFactor.Sort(classCompare);              //排序
            foreach (StuUseFactor su in FindUseFactor.m_arUseFactor)
            {
                // Only values recorded under this ceiling, wall and floor group are candidates.
                if (GeoUtil.IsEqual(su.dCeiling, dCeiling) &&
                            GeoUtil.IsEqual(su.dWall, dWall) &&
                            GeoUtil.IsEqual(su.dFloor, dFloor))
                {
                    ls.Add(su.dRCR_RI);
                }
            }
            return FindValue.FindClosedValue(ls, dFind, ref dLeft, ref dRight, ref InterType);
        }

        /// <summary>
        /// 为RCR/RI建立类型比对算法
        /// </summary>
        public class RCR_RIComparer : System.Collections.Generic.IComparer<StuUseFactor>
        {
            int System.Collections.Generic.IComparer<StuUseFactor>.Compare(StuUseFactor first, StuUseFactor second)
            {
                if (first == null && second == null)
                {
                    return 0;
                }
                else if (first != null && second == null)
                {
                    return 1;
                }
                else if (first == null && second != null)
                {
                    return -1;
                }
                // Orders by the RCR/RI value, ascending; nulls come first.
                return first.dRCR_RI.CompareTo(second.dRCR_RI);
            }
        }
    }

    /// <summary>
    /// Leaf: holds four fixed coordinates and reads the factor of the first row that matches all of
    /// them.
    /// </summary>
    class StuRCR_RI
    {
        private Double dCeiling;
        private Double dWall;
        private Double dFloor;
        private Double dRCR_RI;

        public StuRCR_RI(Double dVal1, Double dVal2, Double dVal3, Double dVal4)
        {
            dCeiling = dVal1;
            dWall = dVal2;
            dFloor = dVal3;
            dRCR_RI = dVal4;
        }

        public Double Find()
        {
            StuUseFactor stu = FindUseFactor.m_arUseFactor.Find(this.Equals);

            if (stu != null)
            {
                return stu.dUseFactor;
            }

            // When no row matches, the leaf yields 0, which its parent interpolates as an ordinary
            // value.
            return 0;
        }

        private bool Equals(StuUseFactor u)
        {
            return GeoUtil.IsEqual(u.dCeiling, dCeiling)
                    && GeoUtil.IsEqual(u.dWall, dWall)
                    && GeoUtil.IsEqual(u.dFloor, dFloor)
                    && GeoUtil.IsEqual(u.dRCR_RI, dRCR_RI);
        }
    }

    /// <summary>
    /// 实用工具，数据查找
    /// </summary>
    class FindValue
    {
        /// <summary>
        /// 查找最近点
        /// </summary>
        /// <param name="lstValue"></param>
        /// <param name="dWillFind"></param>
        /// <param name="dLeft"></param>
        /// <param name="dRight"></param>
        /// <param name="InterType"></param>
        /// <returns></returns>
        public static bool FindClosedValue(List<Double> lstValue, Double dWillFind, ref Double dLeft, ref Double dRight, ref InterpolationType InterType)
        {
            // Sorts the caller's list in place; Distinct then keeps the first of each exactly
            // equal run, so the order is preserved.
            lstValue.Sort();

            List<double> ls = lstValue.Distinct().ToList();

            // Contains uses exact equality, so a target that is close to but not bit-equal with a
            // table value is added as a separate entry.
            if (!ls.Contains(dWillFind))
            {
                ls.Add(dWillFind);
            }

            // Fewer than two entries means there is nothing to bracket against, for example an
            // empty list plus the target.
            if (ls.Count < 2)
            {
                return false;
            }

            ls.Sort();
            // A target below every table value gets no extrapolation: both bounds become the next
            // value up. With [0.3, 0.5, 0.7] and target 0.2 the list is [0.2, 0.3, 0.5, 0.7] and
            // both bounds are 0.3.
            if (GeoUtil.IsEqual(dWillFind, ls.First()))
            {
                dLeft = dRight = ls.ElementAt(1);
                InterType = InterpolationType.eMinOut;
            }
            else if (GeoUtil.IsEqual(dWillFind, ls.Last()))
            {
                // Mirror case: with [0.3, 0.5, 0.7] and target 0.8, both bounds are 0.7.
                dLeft = dRight = ls.ElementAt(ls.Count - 2);
                InterType = InterpolationType.eMaxOut;
            }
            else
            {
                // Interior case: target 0.6 in [0.3, 0.5, 0.6, 0.7] gives pos 2, so the bounds are
                // 0.5 and 0.7.
                int pos = ls.FindIndex(d => GeoUtil.IsEqual(d,dWillFind));
                // Keeps pos − 1 and pos + 1 inside the list before they are read.
                if (pos <= 0 || pos >= ls.Count - 1)
                {
                    return false;
                }

                dLeft = ls.ElementAt(pos - 1);
                dRight = ls.ElementAt(pos + 1);
                InterType = InterpolationType.eIn;
            }

            return true;
        }

    }
}
