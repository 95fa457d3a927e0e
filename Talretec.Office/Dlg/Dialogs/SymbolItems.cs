/*
 * Holds a list of symbol texts, each one or more characters, and answers the per-index questions a
 * symbol widget asks: the text, its code points as a caption, its writing direction, its font and
 * whether that font can draw it. The two static helpers build such lists, ConvertToSymbolItems
 * from stored texts and CreateRange from a span of code points. Font families are created once per
 * name and cached, and RemoveAt drops a symbol and raises Removed. After Dispose the symbol list
 * is null, so every index counts as invalid and the per-index methods return null or their
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Symbols (one text each) shown in one font, for a Symbol widget.
    /// </summary>
    public class SymbolItems : ISymbolItems, IDisposable
    {
        private readonly Engine engine;
        private List<string> symbols;
        private readonly string fontName;
        private readonly Dictionary<string, FontFamily> fontFamilies = new Dictionary<string, FontFamily>();

        /// <param name="symbols">The texts, e.g. from ConvertToSymbolItems.</param>
        /// <param name="fontName">The font to show them in; null or empty for the system font.</param>
        public SymbolItems(Engine engine, IList<string> symbols, string fontName)
        {
            this.engine = engine;
            // The texts are copied, so later changes to the caller's list do not reach this one.
            this.symbols = symbols != null ? new List<string>(symbols) : new List<string>();
            this.fontName = fontName;
        }

        public event EventHandler Removed;

        public int Count
        {
            get { return symbols != null ? symbols.Count : 0; }
        }

        /// <summary>
        /// The symbols of a list of stored texts (e.g. recent symbols): empty entries and repeats
        /// are dropped, the order is kept.
        /// </summary>
        public static IList<string> ConvertToSymbolItems(IEnumerable<string> texts)
        {
            List<string> result = new List<string>();
            if (texts == null)
            {
                return result;
            }

            foreach (string text in texts)
            {
                // For example, {"a", "", "b", "a"} gives {"a", "b"}: the empty entry and the
                // second "a" are dropped, and the first occurrence keeps its place.
                if (string.IsNullOrEmpty(text) || result.Contains(text))
                {
                    continue;
                }
                result.Add(text);
            }
            return result;
        }

        /// <summary>
        /// The texts of the characters first..last that are not control characters or surrogate
        /// halves.
        /// </summary>
        public static IList<string> CreateRange(int first, int last)
        {
            List<string> result = new List<string>();
            for (int code = first; code <= last; code++)
            {
                // Surrogate code points are skipped before ConvertFromUtf32, which throws on them;
                // first and last must otherwise lie in 0..0x10FFFF for the same reason.
                if (code >= 0xD800 && code <= 0xDFFF)
                {
                    continue;
                }

                string text = char.ConvertFromUtf32(code);
                UnicodeCategory category = CharUnicodeInfo.GetUnicodeCategory(text, 0);
                // Besides control characters, unassigned and format characters (e.g. U+200D,
                // zero-width joiner) are dropped too.
                if (category == UnicodeCategory.Control || category == UnicodeCategory.OtherNotAssigned ||
                    category == UnicodeCategory.Format)
                {
                    continue;
                }
                result.Add(text);
            }
            return result;
        }

        public CultureInfo GetCultureInfo()
        {
            // The engine's culture name is used when set; an empty name, or one that .NET does not
            // know, falls back to the current UI culture.
            string cultureName = engine != null && engine.PathManager != null ? engine.PathManager.CultureName : null;
            if (string.IsNullOrEmpty(cultureName))
            {
                return CultureInfo.CurrentUICulture;
            }

            try
            {
                return CultureInfo.GetCultureInfo(cultureName);
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.CurrentUICulture;
            }
        }

        public string GetFontName(int index)
        {
            if (IsValidIndex(index) == false)
            {
                return null;
            }
            return fontName;
        }

        /// <summary>
        /// The font's name when it has a glyph for every character of the symbol; otherwise the
        /// characters it lacks, each in braces.
        /// </summary>
        public string GetFontName(int index, FontFamily fontFamily)
        {
            if (IsValidIndex(index) == false || fontFamily == null)
            {
                return null;
            }

            string missing = string.Empty;
            string text = symbols[index];
            // Only the first typeface whose glyph typeface can be loaded is checked (the break
            // below); if none loads, nothing is reported missing and the family's name is
            // returned.
            foreach (Typeface typeface in fontFamily.GetTypefaces())
            {
                GlyphTypeface glyphs;
                if (typeface.TryGetGlyphTypeface(out glyphs) == false)
                {
                    continue;
                }

                // Steps by code point: a surrogate pair advances i by 2, so a character outside
                // the BMP is looked up as one code, not as two halves.
                for (int i = 0; i < text.Length; i += char.IsSurrogatePair(text, i) ? 2 : 1)
                {
                    int code = char.ConvertToUtf32(text, i);
                    if (glyphs.CharacterToGlyphMap.ContainsKey(code) == false)
                    {
                        missing += "{" + char.ConvertFromUtf32(code) + "}";
                    }
                }
                break;
            }

            // For example, the symbol "→x" in a font lacking only the arrow gives "{→}"; with both
            // glyphs present it gives fontFamily.Source.
            return missing.Length == 0 ? fontFamily.Source : missing;
        }

        public string GetString(int index)
        {
            return IsValidIndex(index) ? symbols[index] : null;
        }

        /// <summary>
        /// The code points of the symbol, e.g. "U+2190".
        /// </summary>
        public string GetCaption(int index)
        {
            if (IsValidIndex(index) == false)
            {
                return null;
            }

            string text = symbols[index];
            List<string> codes = new List<string>();
            for (int i = 0; i < text.Length; i += char.IsSurrogatePair(text, i) ? 2 : 1)
            {
                // X4 pads to at least four hex digits: "A" gives "U+0041" and the pair for U+1F600
                // gives "U+1F600"; several characters are joined with spaces, e.g. "U+0041
                // U+0301".
                codes.Add(string.Format(CultureInfo.InvariantCulture, "U+{0:X4}", char.ConvertToUtf32(text, i)));
            }
            return string.Join(" ", codes);
        }

        public FlowDirection GetDirection(int index)
        {
            if (IsValidIndex(index) == false || symbols[index].Length == 0)
            {
                return FlowDirection.LeftToRight;
            }

            // Hebrew, Arabic and the other right-to-left scripts.
            int code = char.ConvertToUtf32(symbols[index], 0);
            // Only the first code point decides: Hebrew alef U+05D0 lies in 0x0590..0x08FF and
            // gives RightToLeft, while a Latin letter first gives LeftToRight even if Arabic
            // follows.
            bool isRtl = (code >= 0x0590 && code <= 0x08FF) || (code >= 0xFB1D && code <= 0xFDFF) || (code >= 0xFE70 && code <= 0xFEFF);
            return isRtl ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        public FontFamily GetFontFamily(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return SystemFonts.MessageFontFamily;
            }

            FontFamily family;
            // Each name gets one FontFamily instance, reused on later calls until Dispose clears
            // the cache.
            if (fontFamilies.TryGetValue(name, out family) == false)
            {
                family = new FontFamily(name);
                fontFamilies.Add(name, family);
            }
            return family;
        }

        public Brush GetFontColor(int index)
        {
            return SystemColors.ControlTextBrush;
        }

        public void RemoveAt(int index)
        {
            if (IsValidIndex(index) == false)
            {
                return;
            }

            // Removed is raised after the symbol is gone, so handlers already see the new Count
            // and the shifted indexes.
            symbols.RemoveAt(index);
            EventHandler handler = Removed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            if (symbols != null)
            {
                symbols.Clear();
                symbols = null;
            }
            fontFamilies.Clear();
            // A second Dispose finds symbols already null and only clears what is already empty.
            Removed = null;
        }

        private bool IsValidIndex(int index)
        {
            return symbols != null && index >= 0 && index < symbols.Count;
        }
    }
}
