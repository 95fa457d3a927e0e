namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Where dragged thumbnails would drop: before (IsTop) or after the item at ThumbnailIndex.
    /// IsUpdate is false when the drop place is the same as the last one. A default instance is
    /// not valid.
    /// </summary>
    public struct HslThumbnailMoveData
    {
        public int ThumbnailIndex;
        public bool IsTop;
        public bool IsValid;
        public bool IsUpdate;

        public HslThumbnailMoveData(int thumbnailIndex, bool isTop, bool isValid, bool isUpdate = true)
        {
            this.ThumbnailIndex = thumbnailIndex;
            this.IsTop = isTop;
            this.IsValid = isValid;
            this.IsUpdate = isUpdate;
        }
    }
}
