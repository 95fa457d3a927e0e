using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 목록 위젯의 항목 컨테이너
    /// </summary>
    public class ListBoxItemImpl : ListBoxItem
    {
    }
}
