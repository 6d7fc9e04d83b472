namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 围岩等效耐压材料
    /// </summary>
    public class WhTemplMaterial
    {
        /// <summary>
        /// Template that holds this layer. The setter changes only this reference.
        /// </summary>
        private WhTempl parent;
        // 厚度
        private double dThick;
        // 碎胀系数修正
        private double dDrXsXz;
        // 材料ID
        private int nMaterialID;
        // 键值
        private int nKeyID;

        /// <summary>
        /// 围岩等效耐压材料
        /// </summary>
        /// <param name="whTempl">WhTempl实例</param>
        public WhTemplMaterial(WhTempl whTempl)
        {
            parent = whTempl;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public WhTempl Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// 厚度
        /// </summary>
        public double Thick
        {
            // No range check, so a zero or negative thickness is accepted as is.
            get { return dThick; }
            set { dThick = value; }
        }

        /// <summary>
        /// 碎胀系数修正
        /// </summary>
        public double DrXsXz
        {
            get { return dDrXsXz; }
            set { dDrXsXz = value; }
        }

        /// <summary>
        /// 材料ID
        /// </summary>
        public int MaterialID
        {
            // A plain integer. Nothing here checks that a matching material exists.
            get { return nMaterialID; }
            set { nMaterialID = value; }
        }

        /// <summary>
        /// 键值
        /// </summary>
        public int KeyID
        {
            get { return nKeyID; }
            set { nKeyID = value; }
        }
    }
}
