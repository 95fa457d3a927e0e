/*
 * Defines a widget container with indexed access, adding, a count and an optional margin for its
 * items.
 */
using System.Windows;
namespace Talretec.Foundation.Interface
{
    public interface ITalretecPanel : ITalretecWidget
    {
        Thickness? ItemMargin { get; set; }

        ITalretecWidget GetAt(int index);
        void Add(ITalretecWidget widget);
        int Count { get; }
    }
}
