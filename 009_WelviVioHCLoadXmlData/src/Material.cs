/*
 * Holds one pressure-bearing material record as plain mutable values: identifiers, name,
 * description, a linked crushed-rock id, dry density, bulking coefficient and a mechanical
 * parameter, plus a back reference to the MaterialTable it was built for. No property validates or
 * derives anything, and each getter returns exactly what its setter last stored.
 */
namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 耐压材料
    /// </summary>
    public class Material
    {
        /// <summary>
        /// Back reference handed in at construction. The setter can point it elsewhere, and nothing
        /// here adds this object to a table or removes it from one, so keeping the two in step is
        /// up to the caller.
        /// </summary>
        private MaterialTable parent;
        // 材料编号
        private int nID;
        // 耐压材料名称
        private string sName;
        // 耐压材料ID号
        private int nMaterialID;
        // 耐压材料说明
        private string smaterialDescription;
        // 关联破碎岩石
        private int nSufferId;
        // 耐压材料干密度
        private double dGmd;
        // 碎胀系数
        private double dDrXs;
        // 力学参数
        private double dBrr;

        /// <summary>
        /// 耐压材料
        /// </summary>
        /// <param name="materialTable">MaterialTable 实例</param>
        public Material(MaterialTable materialTable)
        {
            // The argument is stored without a check, so passing null simply leaves Parent null.
            parent = materialTable;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public MaterialTable Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// 材料编号
        /// </summary>
        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }

        /// <summary>
        /// 耐压材料名称
        /// </summary>
        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }

        /// <summary>
        /// 耐压材料ID号
        /// </summary>
        public int MaterialID
        {
            // MaterialID is a separate field from ID. Both are 0 until set, so an unset record
            // looks the same as one whose id really is 0.
            get { return nMaterialID; }
            set { nMaterialID = value; }
        }

        /// <summary>
        /// 耐压材料说明
        /// </summary>
        public string materialDescription
        {
            get { return smaterialDescription; }
            set { smaterialDescription = value; }
        }

        /// <summary>
        /// 关联破碎岩石
        /// </summary>
        public int SufferId
        {
            // Holds only the integer id of the related crushed rock; no lookup or existence check
            // happens here.
            get { return nSufferId; }
            set { nSufferId = value; }
        }

        /// <summary>
        /// 耐压材料干密度
        /// </summary>
        public double Gmd
        {
            // The three doubles start at 0.0 and accept any value, including negative numbers or
            // NaN, because the setters store the value unchanged.
            get { return dGmd; }
            set { dGmd = value; }
        }

        /// <summary>
        /// 耐压材料碎胀系数
        /// </summary>
        public double DrXs
        {
            get { return dDrXs; }
            set { dDrXs = value; }
        }

        /// <summary>
        /// 耐压材料力学参数
        /// </summary>
        public double Brr
        {
            get { return dBrr; }
            set { dBrr = value; }
        }
    }
}
