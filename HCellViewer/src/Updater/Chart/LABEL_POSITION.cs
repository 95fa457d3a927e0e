namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Data label positions, as the engine stores them.
    /// </summary>
    internal enum LABEL_POSITION
    {
        HCL_LABELPOS_AUTO,
        HCL_LABELPOS_BOTTOM,
        HCL_LABELPOS_CENTER,
        HCL_LABELPOS_INSIDE_BASE,
        HCL_LABELPOS_INSIDE_END,
        HCL_LABELPOS_LEFT,
        HCL_LABELPOS_OUTSIDE_END,
        HCL_LABELPOS_RIGHT,
        HCL_LABELPOS_TOP,
    }
}
