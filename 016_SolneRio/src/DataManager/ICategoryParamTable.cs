/*
 * Maps a category to its list of parameter definitions, with add, remove and lookup through the
 * indexer.
 */
using System.Collections.Generic;

namespace SolneRio.DataManager
{
    public interface ICategoryParamTable
    {
        void Add(DbCategory category, List<DbParamDefinition> cpdl);
        void Remove(DbCategory category);
        List<DbParamDefinition> this[DbCategory category] { get; }
    }
}
