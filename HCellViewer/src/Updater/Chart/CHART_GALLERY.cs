namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Chart kinds of the engine's chart gallery, as the chart sub type reports them.
    /// </summary>
    internal enum CHART_GALLERY
    {
        CHART_GALLERY_SPIDER,
        CHART_GALLERY_PIE,
        CHART_GALLERY_DOUGHNUT,
        CHART_GALLERY_PIE_OF_PIE,
        CHART_GALLERY_PIE_EXPLOSION,
        CHART_GALLERY_XY_SCATTER,
        CHART_GALLERY_BUBBLE,
        CHART_GALLERY_AREA,
        CHART_GALLERY_FUNNEL,
        CHART_GALLERY_COLUMN,
        CHART_GALLERY_SURFACE,
        CHART_GALLERY_BAR,
        CHART_GALLERY_LINE,
        CHART_GALLERY_STOCK,
    }
}
