namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Where a dropped time line row would be inserted. A default instance is not valid.
    /// </summary>
    public class HslTimeLineInsertData
    {
        public int ItemIndex;
        public bool IsValid;

        public HslTimeLineInsertData()
        {
            this.ItemIndex = -1;
        }
    }
}
