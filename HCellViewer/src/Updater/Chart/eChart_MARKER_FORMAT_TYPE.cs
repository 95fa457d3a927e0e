namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Marker formats of a series marker, as the engine stores them.
    /// </summary>
    internal enum eChart_MARKER_FORMAT_TYPE
    {
        CHART_MARKER_FORMAT_BLACK,
    }
}
