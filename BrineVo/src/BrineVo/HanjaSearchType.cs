namespace BrineVo
{
    /// <summary>
    /// Search mode of the hanja dictionary; passed to the native manager unchanged.
    /// </summary>
    public enum HanjaSearchType
    {
    }
}
