using Talretec.Controls;

namespace Talretec.Office.Util
{
    /// <summary>
    /// An item of a "recently used" gallery list: the caption and image of an item of another
    /// gallery, and where it came from (its group and its index in that group).
    /// </summary>
    public class RecentData : Data
    {
        public RecentData(string caption, Image image, int groupIndex, int itemIndex)
            : base(caption, image)
        {
            GroupIndex = groupIndex;
            ItemIndex = itemIndex;
        }

        public int GroupIndex { get; set; }

        public int ItemIndex { get; set; }
    }
}
