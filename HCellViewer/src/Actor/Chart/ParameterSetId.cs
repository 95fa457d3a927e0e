namespace Hcl.Actor.Chart
{
    /// <summary>
    /// Ids of the chart parameter sets (properties, series, data labels, axis formats).
    /// </summary>
    internal enum ParameterSetId
    {
        BAR_OF_PIE_CHART = 41217,
        CHART_CATEGORY_AXIS_FORMAT = 41218,
        CHART_DATA_LABEL = 41219,
        CHART_LEGEND_FORMAT_CODE = 41220,
        CHART_LEGEND_FORMAT_INDEX = 41221,
        CHART_PROPERTY = 41222,
        CHART_SERIES = 41223,
        CHART_SERIES_AXIS_FORMAT = 41224,
        CHART_VALUE_AXIS_FORMAT = 41225,
        PIE_CHART_PLOT_INFO = 41226,
    }
}
