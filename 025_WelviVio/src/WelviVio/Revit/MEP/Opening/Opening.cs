using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using SolneRio.DataManager;


namespace WelviVio.Revit.MEP.Opening
{
    /// <summary>
    /// 构件类型
    /// </summary>
    public enum OpeningStatus
    {
        /// <summary>
        /// The values are fixed explicitly, and 2 is not used, so stored or compared numbers keep
        /// their meaning.
        /// </summary>
        Unopen = 0,//表示构件未被创建洞口,包括保存为洞口信息，但洞口构件未真正创建的
        Opened = 1,//表示构件已被创建洞口或者构件外的洞口信息
        /// <summary>
        /// Invalid marks an opening that was created but no longer takes effect, for example one
        /// collapsed to 2D.
        /// </summary>
        Invalid = 3//表示洞口虽已创建但已失效，比如洞口处于2D塌陷
    }

    /// <summary>
    /// 宿主构件类型
    /// </summary>
    public enum HostType
    {
        eArchWall    ,
        eFloor       ,
        eStruWall    ,
    }
    /// <summary>
    /// 标记类型
    /// </summary>
    public enum CutType
    {
        eDuct,
        ePipe,
        eBridge,
        eOther
    }
    /// <summary>
    /// 标记样式
    /// </summary>
    public enum TagStyle
    {
        Position,
        PositionAndSize
    }

    /// <summary>
    /// Each opening can be saved to a database or an XML file, and its tag can be added, updated or
    /// removed in a Revit document.
    /// </summary>
    public interface IDbOpeningBase
    {
        /// <summary>
        /// 增加到数据库方法
        /// </summary>
        /// <param name="db"></param>
        void AddToDb(IDatabase db);
        /// <summary>
        /// 写入XML文件方法
        /// </summary>
        /// <param name="fileName"></param>
        void WirteToXML(string fileName);
        /// <summary>
        /// 更新数据库操作方法
        /// </summary>
        void UpdateToDb();
        /// <summary>
        /// 更新XML文件操作方法
        /// </summary>
        /// <param name="fileName"></param>
        void UpdateToXML(string fileName);
        /// <summary>
        /// 添加开洞标记
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="ts"></param>
        void AddOpeningTag(Document doc, TagStyle ts);

        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="doc"></param>
        bool Create(Document doc);
        /// <summary>
        /// 删除开洞标记
        /// </summary>
        /// <param name="doc"></param>
        void RemoveOpeningTag(Document doc);
        /// <summary>
        /// 更新开洞标记
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="ts"></param>
        void UpdateTag(Document doc, TagStyle ts);
    }

}
