namespace SolneRio.DataManager
{
    /// <summary>
    /// 族的扩展数据：FamilyTable 的 eID1、eID2、tag1、tag2 列（如灯具族的利用系数表 ID 存于 Eid1，0 表示未指定）。
    /// </summary>
    public class DbExData
    {
        public int Eid1 { get; set; }
        public int Eid2 { get; set; }
        public string Tag1 { get; set; }
        public string Tag2 { get; set; }
    }
}
