using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Hword.Tests
{
    public class FileDialogFilterTests
    {
        /// <summary>
        /// HwordFileDialogManager builds each dialog kind's filter from these strings, less the *.hwp
        /// pattern (HwordUtil.RemoveHwpFilter), and starts it at the kind's filter index: the file
        /// dialog takes only "description|patterns" pairs, and an index past the last pair selects none.
        /// </summary>
        [Fact]
        public void EveryFilterIsDescriptionPatternPairsWithAPairAtEachIndexUsed()
        {
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            Dictionary<string, string> strings = XDocument.Load(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "HwordViewer_strings.xaml"))
                .Root.Elements().ToDictionary(e => (string)e.Attribute(x + "Key"), e => e.Value);
            Dictionary<string, int> highestIndex = new Dictionary<string, int>
            {
                { "IDS_OPEN_FILE_FILTER", 2 }, { "IDS_INSERT_FILE_FILTER", 1 }, { "IDS_PDF_FILTER", 1 }, { "IDS_SAVE_FILE_FILTER_BLOCK", 2 },
                { "IDS_OPEN_FILE_IMGFILTER", 1 }, { "IDS_SAVE_FILE_FILTER_WORD", 3 }, { "IDS_OPEN_FILE_FILTER_MAILMERGE", 2 },
                { "IDS_SpellSubDicFilter", 2 }, { "IDS_SpellUserDicFilter", 2 }, { "IDS_SAVE_FILE_FILTER", 9 },
            };
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                foreach (KeyValuePair<string, int> kind in highestIndex)
                {
                    string filter = HwordUtil.RemoveHwpFilter(strings[kind.Key]);
                    dialog.Filter = filter;
                    Assert.True(filter.Split('|').Length >= 2 * kind.Value, kind.Key);
                }
                // the "all files" pair goes in front of a kind's own filter
                dialog.Filter = strings["IDS_OPEN_FILE_FILTER_ALL"] + strings["IDS_PDF_FILTER"];
            }
        }
    }
}
