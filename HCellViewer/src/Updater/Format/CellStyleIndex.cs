namespace Hcl.Updater.Format
{
    /// <summary>
    /// Row height kinds of a cell style, as the engine reports them.
    /// </summary>
    internal enum CellStyleIndex
    {
        xlStandard,
        xlNone,
        xlUserDefined,
    }
}
