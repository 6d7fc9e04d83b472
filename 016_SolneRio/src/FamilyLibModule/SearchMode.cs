/*
 * The three ways a family search is keyed: by category, by name or by time.
 */
namespace SolneRio.FamilyLibModule
{
    internal enum SearchMode
    {
        Category,
        Name,
        Time
    }
}
