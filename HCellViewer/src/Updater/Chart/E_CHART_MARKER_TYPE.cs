namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Marker kinds of a series marker setting, as the engine stores them.
    /// </summary>
    internal enum E_CHART_MARKER_TYPE
    {
        E_CHART_MARKER_TYPE_AUTOMATIC,
        E_CHART_MARKER_TYPE_NONE,
    }
}
