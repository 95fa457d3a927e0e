namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Display kinds of an axis, as the engine stores them.
    /// </summary>
    internal enum E_AXIS_TYPE
    {
        SHOW,
        HIDALL,
        NONE,
    }
}
