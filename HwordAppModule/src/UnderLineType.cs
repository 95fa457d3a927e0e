namespace HwordAppModule
{
    /// <summary>
    /// Underline kinds of the current character shape.
    /// </summary>
    public enum UnderLineType
    {
        NONE = 0,
        SINGLE = 1,
        DOUBLE = 2,
    }
}
