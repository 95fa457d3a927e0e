namespace Hsl.Controls.Manager
{
    /// <summary>
    /// How an animation list row stands in its group (TimeLineData.ItemUIState, a number the
    /// engine hands over): alone, head of a group with or without its fold button, or a child.
    /// </summary>
    public static class ItemUIState
    {
        public const uint IUS_None = 0;
        public const uint IUS_GroupTopNoChild = 1;
        public const uint IUS_GroupTopWithFoldButton = 2;
        public const uint IUS_GroupTopWithUnFoldButton = 3;
        public const uint IUS_Child = 4;
    }
}
