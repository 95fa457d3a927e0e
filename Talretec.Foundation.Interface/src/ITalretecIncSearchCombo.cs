/*
 * Defines an incremental-search combo box that joins the selection, commanding and text-editing
 * contracts with item-list operations: adding, inserting, removing, lookup by caption or search
 * text, and per-index attached data.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecIncSearchCombo : ITalretecSelectEditable, ITalretecSelectable, ITalretecCommanding, ITalretecTextEditable, ITalretecTextable
    {
        ITalretecData GetSelectedItem();
        int GetItemIndex(string caption);
        void AddItem(ITalretecData item);
        void InsertItem(int index, ITalretecData item);
        void RemoveItemAt(int index);
        void RemoveAll();
        void SetItemData(int index, object data);
        object GetItemData(int index);
        int FindString(string findText);
    }
}
