namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// The data of one time line bar.
    /// </summary>
    public interface ITimeLineDataItem
    {
        /// <summary>
        /// Effect class of the animation (entrance, emphasis, exit, path), which sets the bar's look.
        /// </summary>
        uint PresetClass { get; set; }
    }
}
