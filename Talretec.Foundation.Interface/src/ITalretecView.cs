/*
 * Forms the base of every view: an id, a parent, enabled and visibility states, focus, search by
 * id with optional descent into children, a flag-driven update, and access to the native WPF
 * element.
 */
namespace Talretec.Foundation.Interface
{
    using System.Windows;

    public interface ITalretecView
    {
        string Id { get; set; }
        ITalretecView Parent { get; set; }
        bool IsEnabled { get; set; }
        AttrType.Visibility Visibility { get; set; }

        void Focus();

        ITalretecView Find(string id, bool descendant);

        void Update(int flag);

        FrameworkElement GetNativeImpl();
    }
}
