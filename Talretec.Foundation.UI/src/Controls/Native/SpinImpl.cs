using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Spin 위젯의 구현 (입력 칸과 위/아래 단추를 담는다)
    /// </summary>
    public class SpinImpl : DockPanel
    {
        /// <summary>
        /// Steps the value up as a click on the up button does.
        /// </summary>
        public void IncreaseValue()
        {
            ClickSpinButton(0);
        }

        /// <summary>
        /// Steps the value down as a click on the down button does.
        /// </summary>
        public void DecreaseValue()
        {
            ClickSpinButton(1);
        }

        /// <summary>
        /// The up and down buttons are the first and second child of the panel's button column.
        /// </summary>
        private void ClickSpinButton(int index)
        {
            foreach (UIElement child in this.Children)
            {
                UniformGrid buttons = child as UniformGrid;
                if (buttons != null && buttons.Children.Count > index)
                {
                    buttons.Children[index].RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                    return;
                }
            }
        }
    }
}
