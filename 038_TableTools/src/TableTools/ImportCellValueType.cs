/*
 * Lists the kinds of imported cell value; CVT_STRING and _Enum_ICVT_String are other names for
 * CVT_NORMAL (0).
 */
namespace TableTools
{
    /// <summary>
    /// 导入表格单元格的值类型：普通文字（字符串）、图例名、系统族图例名
    /// </summary>
    public enum _Tag_ImportCellValueType
    {
        CVT_NORMAL = 0,
        CVT_LEGEND_NAME = 1,
        CVT_SYSFAMILY_LEGEND_NAME = 2,
        CVT_STRING = CVT_NORMAL,
        _Enum_ICVT_String = CVT_NORMAL
    }
}
