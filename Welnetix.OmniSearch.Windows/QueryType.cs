/*
 * Declares four query kinds with explicit values 0 through 3, ending with Unknown.
 */
namespace Welnetix.OmniSearch.Windows
{
    public enum QueryType
    {
        ActiveCount = 0,
        PowerSearch = 1,
        SQL = 2,
        Unknown = 3
    }
}
