using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ComboImpl의 항목 컨테이너
    /// </summary>
    public class ComboBoxItemImpl : ComboBoxItem
    {
    }
}
