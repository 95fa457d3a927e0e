namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Where the other axis crosses, as the engine stores it.
    /// </summary>
    internal enum E_AXIS_CRSSS_COORD
    {
        E_CATEGORY_AXIS,
        E_VALUE_AXIS,
    }
}
