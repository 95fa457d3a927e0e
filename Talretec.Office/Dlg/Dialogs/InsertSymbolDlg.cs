/*
 * Lets the user build a string of symbols by picking characters from a fixed table of code point
 * ranges, shown in a chosen font, and returns it through item 0 of the parameter set. OnInitDialog
 * finds the controls, fills the font and range combos, loads the caller's text and shows the
 * symbols of a range. The combo handlers keep the fontName field and the combo selection in step,
 * and they call FillSymbols to rebuild the symbol items. Each pick in the symbol list is appended
 * to the edit box, and OnOK returns the edit text or, if that is empty, the selected symbol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Picks symbols from the character ranges of a font. Item 0 of the dialog set holds the
    /// text being composed: it starts from the caller's value and, after OK, holds the result.
    /// </summary>
    public class InsertSymbolDlg : ParameterSetDlg
    {
        /// <summary>The composed text (string).</summary>
        public const int PARA_TEXT_ID = 0;

        /// <summary>
        /// The character ranges offered: caption, first and last code point.
        /// </summary>
        private static readonly Tuple<string, int, int>[] Ranges = new Tuple<string, int, int>[]
        {
            Tuple.Create("Latin-1 Supplement", 0x00A0, 0x00FF),
            Tuple.Create("Greek", 0x0370, 0x03FF),
            Tuple.Create("Cyrillic", 0x0400, 0x04FF),
            Tuple.Create("General Punctuation", 0x2000, 0x206F),
            Tuple.Create("Currency Symbols", 0x20A0, 0x20CF),
            Tuple.Create("Letterlike Symbols", 0x2100, 0x214F),
            Tuple.Create("Number Forms", 0x2150, 0x218F),
            Tuple.Create("Arrows", 0x2190, 0x21FF),
            Tuple.Create("Mathematical Operators", 0x2200, 0x22FF),
            Tuple.Create("Enclosed Alphanumerics", 0x2460, 0x24FF),
            Tuple.Create("Box Drawing", 0x2500, 0x257F),
            Tuple.Create("Geometric Shapes", 0x25A0, 0x25FF),
            Tuple.Create("Miscellaneous Symbols", 0x2600, 0x26FF),
            Tuple.Create("Dingbats", 0x2700, 0x27BF),
            Tuple.Create("CJK Symbols and Punctuation", 0x3000, 0x303F),
            Tuple.Create("Hangul Compatibility Jamo", 0x3130, 0x318F),
            Tuple.Create("Enclosed CJK Letters", 0x3200, 0x32FF),
            Tuple.Create("CJK Compatibility", 0x3300, 0x33FF),
        };

        /// <summary>
        /// The requested font name. It may match no installed family, and in that case FillSymbols
        /// still passes it on unchanged.
        /// </summary>
        private string fontName;
        private Combo fontCombo;
        private Combo rangeCombo;
        private Symbol symbolList;
        private Edit inputText;
        private Label charCode;
        /// <summary>
        /// Installed family names in the same order as the font combo items, so a combo index
        /// indexes this list directly.
        /// </summary>
        private List<string> fontNames;
        private bool disposed;

        public InsertSymbolDlg(Engine engine)
            : base(engine, "common_insert_symbol_dlg.xml")
        {
        }

        /// <summary>
        /// The font the symbols are shown in (the font at the caret); unknown fonts fall back to
        /// the system font.
        /// </summary>
        public void SetFont(string fontName)
        {
            // Stored first so that OnInitDialog, when it runs later, selects this font.
            this.fontName = fontName;
            if (fontCombo != null)
            {
                // Skipped until OnInitDialog has found the combo. After that only the combo
                // selection changes, because SelectFont itself does not rebuild the symbol items.
                SelectFont();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose returns here, so handlers are not detached and items are not
            // disposed twice.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (fontCombo != null)
                {
                    fontCombo.Commanding -= new EventHandler(fontCombo_Commanding);
                    fontCombo = null;
                }
                if (rangeCombo != null)
                {
                    rangeCombo.Commanding -= new EventHandler(rangeCombo_Commanding);
                    rangeCombo = null;
                }
                if (symbolList != null)
                {
                    symbolList.Commanding -= new EventHandler(symbolList_Commanding);
                    if (symbolList.Items != null)
                    {
                        // The SymbolItems were created by FillSymbols, so the dialog disposes
                        // them.
                        symbolList.Items.Dispose();
                        symbolList.Items = null;
                    }
                    symbolList = null;
                }
                inputText = null;
                charCode = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // A dialog shown without a parameter set gets an empty one, so the ItemExist and
            // SetString calls below have a set to work on.
            if (Set == null)
            {
                Set = new TalretecParameterSet(0);
            }

            // Once symbolList has been found, a later OnInitDialog skips this block, so fonts,
            // ranges and handlers are not added again.
            if (symbolList == null)
            {
                fontCombo = Find("IDC_FontCombo") as Combo;
                rangeCombo = Find("IDC_RangeCombo") as Combo;
                symbolList = Find("IDC_SymbolList") as Symbol;
                inputText = Find("IDC_InputText") as Edit;
                charCode = Find("IDC_CharCode") as Label;

                if (fontCombo != null)
                {
                    // Family sources sorted in case-insensitive current-culture order, and the
                    // combo receives them in this same order.
                    fontNames = Fonts.SystemFontFamilies.Select(f => f.Source).OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase).ToList();
                    foreach (string name in fontNames)
                    {
                        fontCombo.Add(new Data(name));
                    }
                    fontCombo.Commanding += new EventHandler(fontCombo_Commanding);
                }
                if (rangeCombo != null)
                {
                    foreach (Tuple<string, int, int> range in Ranges)
                    {
                        // Captions are added in table order, so a range combo index is also an
                        // index into Ranges.
                        rangeCombo.Add(new Data(range.Item1));
                    }
                    rangeCombo.Commanding += new EventHandler(rangeCombo_Commanding);
                }
                if (symbolList != null)
                {
                    symbolList.Commanding += new EventHandler(symbolList_Commanding);
                }
            }

            if (inputText != null)
            {
                // A missing item 0 starts the edit box empty.
                inputText.Text = Set.ItemExist(PARA_TEXT_ID) ? Set.GetString(PARA_TEXT_ID) : string.Empty;
            }

            SelectFont();
            // Range 0 is chosen only when no range is selected, so a range kept from an earlier
            // showing stays.
            if (rangeCombo != null && rangeCombo.SelectedIndex < 0)
            {
                rangeCombo.SelectedIndex = 0;
            }
            FillSymbols();
        }

        /// <summary>
        /// The composed text goes to item 0; with nothing composed, the selected symbol does.
        /// Nothing at all keeps the dialog open.
        /// </summary>
        protected override void OnOK()
        {
            string text = inputText != null ? inputText.Text : string.Empty;
            // With nothing in the edit box, the symbol selected in the list alone becomes the
            // result.
            if (string.IsNullOrEmpty(text) && symbolList != null && symbolList.Items != null && symbolList.SelectedIndex >= 0)
            {
                text = symbolList.Items.GetString(symbolList.SelectedIndex);
            }
            if (string.IsNullOrEmpty(text))
            {
                // Returning before base.OnOK keeps the dialog open and leaves item 0 unchanged.
                return;
            }

            Set.SetString(PARA_TEXT_ID, text);
            // The result is recorded as a recent symbol only when the engine's recent manager is
            // an OfficeRecentManager.
            OfficeRecentManager recentManager = Engine.RecentManager as OfficeRecentManager;
            if (recentManager != null)
            {
                recentManager.AddRecentSymbol(Engine.PathManager.AppName, text);
            }
            base.OnOK();
        }

        private void SelectFont()
        {
            if (fontCombo == null || fontNames == null)
            {
                return;
            }

            // The match ignores case, so a name that differs only in case selects the listed
            // family. An empty or unknown name gives -1 and clears the selection.
            int index = string.IsNullOrEmpty(fontName) ? -1 : fontNames.FindIndex(n => string.Equals(n, fontName, StringComparison.CurrentCultureIgnoreCase));
            fontCombo.SelectedIndex = index;
        }

        /// <summary>
        /// Shows the characters of the selected range in the selected font.
        /// </summary>
        private void FillSymbols()
        {
            if (symbolList == null)
            {
                return;
            }

            // No selected range means range 0. For example, index 7 (Arrows) passes 0x2190 and
            // 0x21FF to CreateRange.
            int rangeIndex = rangeCombo != null && rangeCombo.SelectedIndex >= 0 ? rangeCombo.SelectedIndex : 0;
            Tuple<string, int, int> range = Ranges[rangeIndex];

            // A family selected in the combo wins. Otherwise the stored name goes on as given.
            string font = fontName;
            if (fontCombo != null && fontNames != null && fontCombo.SelectedIndex >= 0 && fontCombo.SelectedIndex < fontNames.Count)
            {
                font = fontNames[fontCombo.SelectedIndex];
            }

            if (symbolList.Items != null)
            {
                // The previous items are disposed before they are replaced.
                symbolList.Items.Dispose();
            }
            symbolList.Items = new SymbolItems(Engine, SymbolItems.CreateRange(range.Item2, range.Item3), font);
            // The old selection pointed into the old items, so it is cleared along with the shown
            // code.
            symbolList.SelectedIndex = -1;
            if (charCode != null)
            {
                charCode.Caption = string.Empty;
            }
        }

        private void fontCombo_Commanding(object sender, EventArgs e)
        {
            // A cleared selection (-1) leaves fontName as it was, so FillSymbols then falls back
            // to the earlier name.
            if (fontCombo.SelectedIndex >= 0 && fontCombo.SelectedIndex < fontNames.Count)
            {
                fontName = fontNames[fontCombo.SelectedIndex];
            }
            FillSymbols();
        }

        private void rangeCombo_Commanding(object sender, EventArgs e)
        {
            FillSymbols();
        }

        /// <summary>
        /// A picked symbol is added at the end of the composed text.
        /// </summary>
        private void symbolList_Commanding(object sender, EventArgs e)
        {
            // A cleared selection (-1) does nothing.
            if (symbolList.Items == null || symbolList.SelectedIndex < 0)
            {
                return;
            }

            string symbol = symbolList.Items.GetString(symbolList.SelectedIndex);
            if (charCode != null)
            {
                // The label shows the item's caption for the picked symbol.
                charCode.Caption = symbolList.Items.GetCaption(symbolList.SelectedIndex);
            }
            if (inputText != null && string.IsNullOrEmpty(symbol) == false)
            {
                // A null text counts as empty, and the symbol is always added at the end, not at
                // the caret.
                inputText.Text = (inputText.Text ?? string.Empty) + symbol;
            }
        }
    }
}
