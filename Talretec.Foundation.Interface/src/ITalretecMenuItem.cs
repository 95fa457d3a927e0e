/*
 * Extends a button into a menu item that holds child items, which can be removed by caption or by
 * index.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecMenuItem : ITalretecButton
    {
        void Add(ITalretecMenuItem item);
        void Add(string caption);
        void Remove(string item);
        void Remove(int index);
        void Clear();
    }
}
