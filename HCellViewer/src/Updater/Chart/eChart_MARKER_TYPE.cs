namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Marker kinds of a line series, as the engine stores them.
    /// </summary>
    internal enum eChart_MARKER_TYPE
    {
        CHART_MARKER_TYPE_NORMAL,
        CHART_MARKER_TYPE_AUTOMATIC,
        CHART_MARKER_TYPE_NONE,
    }
}
