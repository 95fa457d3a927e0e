using Talretec.Controls;

namespace Hwp.XControl
{
    /// <summary>
    /// A list or combo item that also carries the native item data (SetItemData/GetItemData).
    /// </summary>
    public class ItemData : Data
    {
        public int m_Data;

        public ItemData(string caption, Image image = null, int data = 0)
            : base(caption, image)
        {
            m_Data = data;
        }
    }
}
