/*
 * Provides book and sheet listings by forwarding each IDocumentsManager call unchanged to
 * HclApp.Instance.AppProxy and returning its results and filled lists.
 */
using System.Collections.Generic;
using HclAppModule;

namespace Hcl
{
    public class HclDocumentsManager : IDocumentsManager
    {
        public int GetBookList(List<KeyValuePair<string, uint>> books)
        {
            return HclApp.Instance.AppProxy.GetBookList(books);
        }

        public int GetSheetList(int bookIdx, List<string> sheets)
        {
            return HclApp.Instance.AppProxy.GetSheetList(bookIdx, sheets);
        }

        public int GetSheetIndex(int bookIdx, string sheetName)
        {
            return HclApp.Instance.AppProxy.GetSheetIndex(bookIdx, sheetName);
        }
    };
}
