/*
 * Defines an indexed, list-like collection of ITalretecData items with add, insert, remove, lookup
 * and clear operations; the membership test is named Contain.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecItems
    {
        ITalretecData this[int index] { get; set; }

        int Count { get; }
        void Add(ITalretecData value);
        int IndexOf(ITalretecData value);
        void Insert(int index, ITalretecData value);
        void Remove(ITalretecData value);
        void RemoveAt(int index);
        bool Contain(ITalretecData value);
        void Clear();
    }
}
