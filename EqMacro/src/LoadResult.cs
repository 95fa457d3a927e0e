/*
 * Lists the outcomes that loading a macro list file can report.
 */
namespace EqMacro
{
    public enum LoadResult : int
    {
        Success = 0, NonExistFile = 1, InvalidFormat = 2, EmptyFile = 3, OverCount = 4
    }
}
