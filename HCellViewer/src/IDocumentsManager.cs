using System.Collections.Generic;

namespace Hcl
{
    /// <summary>
    /// Lists the open workbooks and their sheets for dialogs that pick a book or sheet
    /// (links to other documents, sheet selection).
    /// </summary>
    public interface IDocumentsManager
    {
        int GetBookList(List<KeyValuePair<string, uint>> books);

        int GetSheetList(int bookIdx, List<string> sheets);

        int GetSheetIndex(int bookIdx, string sheetName);
    }
}
