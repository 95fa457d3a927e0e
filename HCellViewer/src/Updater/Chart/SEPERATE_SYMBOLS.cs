namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Separators between the parts of a data label, as the engine stores them.
    /// </summary>
    internal enum SEPERATE_SYMBOLS
    {
        HCL_SEPARSYMBOLS_COMMA,
        HCL_SEPARSYMBOLS_SEMI_COLON,
        HCL_SEPARSYMBOLS_PERIOD,
        HCL_SEPARSYMBOLS_NEW_LINE,
        HCL_SEPARSYMBOLS_SPACES,
    }
}
