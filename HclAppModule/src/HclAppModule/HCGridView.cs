namespace HclAppModule
{
    /// <summary>
    /// The engine's grid view of a sheet; a smart tag tells the pane it was raised in by PaneID.
    /// </summary>
    public static class HCGridView
    {
        /// <summary>The panes of a split grid, in the order of SheetTabItem.ViewPos.</summary>
        public enum PaneID
        {
            LeftTop = SheetTabItem.ViewPos.LeftTop,
            LeftBottom = SheetTabItem.ViewPos.LeftBottom,
            RightTop = SheetTabItem.ViewPos.RightTop,
            RightBottom = SheetTabItem.ViewPos.RightBottom,
        }
    }
}
