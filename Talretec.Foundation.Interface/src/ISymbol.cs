/*
 * Pairs a symbol item collection with the index of its selected item.
 */
namespace Talretec.Foundation.Interface
{
    public interface ISymbol
    {
        ISymbolItems Items { get; set; }
        int SelectedIndex { get; set; }
    }
}
