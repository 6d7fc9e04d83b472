/*
 * An immutable pair of a parameter definition and its raw type-table value, which
 * DbFamilySymbol.SetValue writes onto a Revit family type.
 */
namespace SolneRio.DataManager
{
    /// <summary>
    /// 族类型的一个参数值：参数定义及类型表中该类型的值。
    /// </summary>
    public class DbParameter
    {
        public DbParameter(DbParamDefinition paramDefinition, object value)
        {
            this.ParamDefinition = paramDefinition;
            this.Value = value;
        }

        public DbParamDefinition ParamDefinition { get; private set; }

        public object Value { get; private set; }
    }
}
