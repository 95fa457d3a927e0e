namespace Hwp.XControl
{
    /// <summary>
    /// Items of the insert symbol dialog's set beyond its text (item 0): the edit's current text
    /// that the chosen symbol is checked against.
    /// </summary>
    public static class INSERT_SYMBOL_DLG_SETID
    {
        public const int VALIDATE_CHAR = 1;
    }
}
