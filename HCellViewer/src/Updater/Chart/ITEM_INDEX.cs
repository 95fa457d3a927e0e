namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Item ids of the engine's chart format parameter set.
    /// </summary>
    internal enum ITEM_INDEX
    {
        item_type_0_smoothedline = 1,
        item_type_0_chart_type,
        item_chart_datalabel,
        item_type_13_format_code,
        item_type_13_format_link,
        item_type_14_format,
        item_type_14_format_link,
        item_type_0_invert_if_negative,
        item_type_0_vary_colors_by_points,
    }
}
