/*
 * Lets a panel place a widget at a row and column, with optional spans and an insert index; note
 * that colSpan comes before rowSpan.
 */
namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// Grid interface
    /// </summary>
    public interface ITalretecGrid : ITalretecPanel
    {
        void Add(ITalretecWidget widget, int rowIndex, int colIndex, int colSpan = 1, int rowSpan = 1 ,int index = 0);
    }
}
