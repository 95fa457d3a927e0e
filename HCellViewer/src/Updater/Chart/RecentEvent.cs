namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Engine actions of the chart panes that are asked for their enabled state.
    /// </summary>
    internal static class RecentEvent
    {
        public const int ACTION_OBJECT_PROPERTY_CHART_RECOMMEND = 0x7200;
    }
}
