namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Item ids of the engine's data label show-items parameter set.
    /// </summary>
    internal enum SHOW_ITEMS
    {
        HCL_SHOWITEMS_CHART_TYPE = 1,
        HCL_SHOWITEMS_PERCENTAGE_SHOWN,
        HCL_SHOWITEMS_VALUE_SHOWN,
        HCL_SHOWITEMS_CATEGORY_NAME_SHOWN,
        HCL_SHOWITEMS_BUBBLE_SIZE_SHOWN,
        HCL_SHOWITEMS_SERIES_NAME_SHOWN,
        HCL_SHOWITEMS_SEPARATE_SYMBOLS,
        HCL_SHOWITEMS_LABEL_POSITION,
    }
}
