/*
 * Defines a named, observable collection of items. It combines indexed item access with
 * enumeration and collection-change notification. It also adds an item size, an image source and a
 * reference count, and it can add an item from a caption.
 */
namespace Talretec.Foundation.Interface
{
    using System.Collections.Specialized;

    public interface ITalretecDataSource : ITalretecItems, System.Collections.IEnumerable, INotifyCollectionChanged
    {
        string Name { get; set; }
        string ImageSource { get; set; }
        int ItemWidth { get; set; }
        int ItemHeight { get; set; }
        int RefCount { get; set; }
        void Dispose();
        void Add(string caption);
    }
}
