namespace Talretec.Controls
{
    /// <summary>
    /// The mode a shortcut map belongs to; the frame switches maps by the mode of the focused view.
    /// </summary>
    public enum ShortCutMode
    {
        None,
        Default,
        Custom,
        Launcher,
        Preview,
        Edit,
        NoneEdit,
        Object,
        Shape,
        ShapeTFOffice,
        Chart,
        Media,
        Equation,
        Field,
        Table,
        TableCell,
        TableEdit,
        TableTabMoveCell,
        InTable,
        SlideShow,
    }
}
