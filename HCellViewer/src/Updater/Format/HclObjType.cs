namespace Hcl.Updater.Format
{
    /// <summary>
    /// Drawing object categories, as the engine reports them.
    /// </summary>
    internal enum HclObjType
    {
        OBJ_GRAPHIC,
        OBJ_TEXTBOX,
        OBJ_TEXTART,
    }
}
