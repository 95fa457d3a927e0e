namespace HclAppModule
{
    /// <summary>
    /// The engine actions the format panes run with a parameter set. Values follow declaration order.
    /// </summary>
    public enum ActionID
    {
        AID_FILL,
        MarkerFillTab,
        SetTileStyle,
        TextSetTileStyle,
        TextOutlineGradientStop
    }
}
