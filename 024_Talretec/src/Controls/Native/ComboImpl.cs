using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Combo 위젯의 구현
    /// </summary>
    public class ComboImpl : ComboBox
    {
        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            return new ComboBoxItemImpl();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ComboBoxItemImpl;
        }
    }
}
