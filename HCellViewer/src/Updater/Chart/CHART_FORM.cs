namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Chart element forms of the chart format pane, as the engine numbers them.
    /// </summary>
    internal enum CHART_FORM
    {
        CHART_FORM_DATA_POINT,
        CHART_FORM_DATA_POINT_GROUP,
        CHART_FORM_TRENDLINE,
        CHART_FORM_TREELINE_LAYOUT,
        TITLE_CHART_FORM_START,
        TITLE_CHART_FORM_END,
    }
}
