namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The range, position and page size of a scroll bar, as the views hand them to ScrollBarImpl.
    /// </summary>
    public class ScrollBarInfo
    {
        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public double Value { get; set; }

        public double ViewportSize { get; set; }
    }
}
