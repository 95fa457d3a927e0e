namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Where dragged time line rows would drop: before (IsTop) or after the row at ItemIndex.
    /// IsUpdate is false when the drop place is the same as the last one. A default instance is
    /// not valid.
    /// </summary>
    public class HslTimeLineMoveData
    {
        public int ItemIndex;
        public bool IsTop;
        public bool IsValid;
        public bool IsUpdate;

        public HslTimeLineMoveData()
        {
            this.ItemIndex = -1;
        }

        public HslTimeLineMoveData(int itemIndex, bool isTop, bool isValid, bool isUpdate = true)
        {
            this.ItemIndex = itemIndex;
            this.IsTop = isTop;
            this.IsValid = isValid;
            this.IsUpdate = isUpdate;
        }
    }
}
