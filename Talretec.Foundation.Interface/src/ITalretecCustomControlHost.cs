/*
 * Defines a widget that can attach a WPF FrameworkElement and detach it again.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecCustomControlHost : ITalretecWidget
    {
        void Attach(FrameworkElement control);
        void Detach();
    }
}
