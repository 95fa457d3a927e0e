/*
 * Joins selection and commanding with an item data source that can be read and replaced, and gives
 * indexed access to its items.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecSelectEditable : ITalretecSelectable, ITalretecCommanding
    {
        ITalretecDataSource GetItemsSource();

        void SetItemsSource(ITalretecDataSource dataSource);

        ITalretecData GetItemAt(int index);
    }
}
