namespace HwordAppModule
{
    /// <summary>
    /// Items of the find action's parameter set.
    /// </summary>
    public enum HwordFind
    {
        SZ_FIND_NAME = 512,
        FIND_USE_MATCH_CASE = 2,
        FIND_USE_MATCH_WORD = 3,
    }
}
