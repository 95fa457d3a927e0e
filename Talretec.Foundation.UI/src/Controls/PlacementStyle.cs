namespace Talretec.Controls
{
    /// <summary>
    /// Side a tooltip opens on. The values are those of System.Windows.Controls.Primitives.PlacementMode,
    /// because Framework.ShowToolTipUsingRect casts one to the other.
    /// </summary>
    public enum PlacementStyle
    {
        Bottom = 2,
        Right = 4,
        Left = 9,
        Top = 10,
    }
}
