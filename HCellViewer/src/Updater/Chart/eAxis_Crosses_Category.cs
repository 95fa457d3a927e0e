namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Rows of the axis crossing list of the axis pane.
    /// </summary>
    internal enum eAxis_Crosses_Category
    {
        E_CATEGORY_AXIS,
        E_VALUE_AXIS,
        E_AXIS_MAX_VALUE,
    }
}
