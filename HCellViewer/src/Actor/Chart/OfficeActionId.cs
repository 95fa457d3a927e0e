namespace Hcl.Actor.Chart
{
    /// <summary>
    /// Engine actions that apply a chart number format.
    /// </summary>
    internal enum OfficeActionId
    {
        SET_CHART_CATEGORY_AXIS_FORMAT = 41473,
        SET_CHART_LEGEND_FORMAT_CODE = 41474,
    }
}
