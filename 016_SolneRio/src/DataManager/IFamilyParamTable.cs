/*
 * Holds parameter definitions per family, looked up by family or by family plus parameter name;
 * Add and one Remove overload take a DbTransaction.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace SolneRio.DataManager
{
    public interface IFamilyParamTable
    {
        bool Add(DbFamily family, List<DbParamDefinition> pdList, DbTransaction tr);
        int Remove(DbParamDefinition paramDef, DbFamily family);
        void Remove(DbFamily family, DbTransaction tr);
        List<DbParamDefinition> this[DbFamily family] { get; }
        DbParamDefinition this[DbFamily family, string pName] { get; }
    }
}
