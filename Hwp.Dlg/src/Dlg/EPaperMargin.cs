namespace Hwp.Dlg
{
    /// <summary>
    /// The margin of the page that the preview marks.
    /// </summary>
    public enum EPaperMargin
    {
        Left = 0,
        Right = 1,
        Top = 2,
        Bottom = 3,
        Header = 4,
        Footer = 5,
        Gutter = 6
    }
}
