using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// List 위젯의 구현
    /// </summary>
    public class ListImpl : ListBox
    {
        /// <summary>
        /// 항목 하나의 크기. 정하지 않으면 목록 모양(ItemSizeStyle)을 따른다.
        /// </summary>
        public Size? ItemSize { get; set; }
    }
}
