namespace HwordAppModule
{
    /// <summary>
    /// Ids of the engine actions that the app runs by id rather than through a command.
    /// </summary>
    public enum ActionID
    {
        FIND_FIND = 53800,
        FILE_OPEN_PDF = 53521,
        INSERT_HORIZONLINE = 54300,
        DOCSECURITY = 54301,
        VIEW_PAGE_PROPERTY = 54302,
    }
}
