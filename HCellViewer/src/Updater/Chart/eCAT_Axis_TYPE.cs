namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Rows of the axis type list of the category axis pane.
    /// </summary>
    internal enum eCAT_Axis_TYPE
    {
        E_CAT_AXIS_TYPE_WITH_TICKLABEL,
        E_CATEGORY_AXIS,
        E_CAT_AXIS_TYPE_NONE,
    }
}
