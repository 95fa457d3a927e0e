/*
 * Converts between a number format code and the settings of one shared panel. UpdateControl reads
 * a code: it takes the first ';' section and classifies it. It then fills the decimal, separator,
 * currency, negative, country and preset controls, and selects the category last, which decides
 * which controls show. GetFormatString goes the other way and builds the code from whatever the
 * controls hold. GetSelectedCategoryFormatCode and ChangeCountry reset some controls and then
 * rebuild the code through it. All state lives in the static control set, the cached country list
 * and the objType and DoAction fields, and several fills read controls that earlier fills set, so
 * their order matters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BrineVo;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Combo = Talretec.Controls.Widgets.Combo;
using ListWidget = Talretec.Controls.Widgets.List;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The number format panel of a chart element: turns a format code into the panel's controls
    /// (category, decimal places, 1000 separator, negative form, currency symbol, preset, country,
    /// code) and the controls back into a format code. The currency and negative-number tables
    /// and the locales' date and time forms come from the value format engine.
    /// </summary>
    public static class NumberFormatManager
    {
        /// <summary>
        /// The chart element whose format the panel shows.
        /// </summary>
        public enum ObjectType
        {
            DataSeries,
            XLabel,
            YLabel,
            ZLabel,
            DATA_LABEL,
            TREELINE_LAYOUT,
            TITLE,
        }

        /// <summary>
        /// Categories in the order of the panel's category combo.
        /// </summary>
        private enum Category
        {
            General,
            Number,
            Currency,
            Accounting,
            Date,
            Time,
            Percent,
            Fraction,
            Scientific,
            Text,
            /// <summary>
            /// Last value: GetSelectedCategoryFormatCode uses it as the highest valid index, and
            /// UpdateControl falls back to it for codes no other category can show.
            /// </summary>
            Others,
        }

        private const string GeneralCode = "General";
        private const string TextCode = "@";
        /// <summary>
        /// GetDecimalPlaces clamps a typed count into 0..30.
        /// </summary>
        private const int MaxDecimalPlaces = 30;
        /// <summary>
        /// Used when the decimal edit is missing or its text is not an integer, and as the count a
        /// newly chosen category starts with.
        /// </summary>
        private const int DefaultDecimalPlaces = 2;

        /// <summary>
        /// A code's position in this array is its index in the preset combo, both when the combo is
        /// filled and when a code is read or built. Classify treats a code as a fraction only when
        /// it equals one of these exactly.
        /// </summary>
        private static readonly string[] FractionCodes = { "# ?/?", "# ??/??", "# ???/???", "# ?/2", "# ?/4", "# ?/8", "# ??/16", "# ?/10", "# ??/100" };

        /// <summary>
        /// Shared by the whole process; the panel's updater assigns its fields through
        /// GetControlSet. Each control is checked for null before use, so a panel without some of
        /// them still gets a code.
        /// </summary>
        private static readonly NumberFormatControlSet controlSet = new NumberFormatControlSet();

        /// <summary>
        /// Built on the first read of Countries and then kept; the country combo's indexes are
        /// indexes into this list.
        /// </summary>
        private static List<CultureInfo> countries;

        /// <summary>
        /// The element the panel shows; set by UpdateControl, read by the actors that apply a format.
        /// </summary>
        public static ObjectType objType = ObjectType.DataSeries;

        /// <summary>
        /// Set by an actor just before it applies a code taken from the panel, so that the update
        /// that follows keeps the panel as the user left it.
        /// </summary>
        public static bool DoAction;

        /// <summary>
        /// Returns the shared instance itself, so controls the caller assigns to it are the ones
        /// every method here reads.
        /// </summary>
        public static NumberFormatControlSet GetControlSet()
        {
            return controlSet;
        }

        /// <summary>
        /// Shows formatCode (the localized General label counts as General) for the element.
        /// </summary>
        public static void UpdateControl(StringManager stringManager, string formatCode, ObjectType objectType)
        {
            // Recorded before any early return, so the element is known even when the panel is
            // left unchanged.
            objType = objectType;
            // A null code is shown as General too.
            if (formatCode == null || formatCode == stringManager.GetString("IDS_NUMBER_FORMAT_GENERAL", false))
            {
                formatCode = GeneralCode;
            }

            // The flag is cleared by the first update after it is set, whether or not the code
            // matches.
            if (DoAction)
            {
                DoAction = false;
                // When the incoming code is the one the panel already builds, the controls are
                // left as they are instead of being derived again from the code.
                if (formatCode == GetFormatString())
                {
                    return;
                }
            }

            // Decimals, separator and currency come from the positive section alone: "0.00;(0.00)"
            // gives "0.00". The negative form is read from the whole code below.
            string section = FirstSection(formatCode);
            Category category = Classify(formatCode, section);
            switch (category)
            {
                case Category.Number:
                case Category.Currency:
                case Category.Accounting:
                case Category.Percent:
                case Category.Scientific:
                    // "#,##0.000" sets 3.
                    SetDecimalPlaces(CountDecimalPlaces(section));
                    break;
            }

            if (category == Category.Number)
            {
                // A ',' anywhere in the positive section turns on the 1000 separator, so "#,##0"
                // ticks the box.
                SetChecked(section.Contains(","));
            }

            if (category == Category.Currency || category == Category.Accounting)
            {
                // A section with no known symbol gives -1, which FillSymbols turns into the
                // current culture's currency.
                FillSymbols(FindCurrency(section));
            }

            if (category == Category.Number || category == Category.Currency)
            {
                // Runs after the decimal, separator and symbol controls are set, because the
                // engine draws its negative samples with those values and the form is matched
                // against those samples.
                FillNegativeNumbers(category, NegativeFormOf(formatCode));
            }

            if (category == Category.Date || category == Category.Time)
            {
                int lcid;
                // A "[$-hex]" prefix gives the country and is removed, so the rest can be matched
                // against the presets; without one the current culture is used.
                string pattern = StripLocale(formatCode, out lcid);
                // The country must be selected before FindPreset and FillPresets run, since both
                // list the presets of the selected country.
                FillCountries(lcid);
                FillPresets(category, FindPreset(category, pattern));
                // A date or time code that equals none of the country's presets, or a panel
                // without a preset combo, is shown as Others, where the free code edit shows the
                // code unchanged.
                if (controlSet.comboPreset == null || controlSet.comboPreset.SelectedIndex < 0)
                {
                    category = Category.Others;
                }
            }

            if (category == Category.Fraction)
            {
                // Classify returns Fraction only for an exact match, so this index is never -1
                // here.
                FillPresets(category, Array.IndexOf(FractionCodes, formatCode));
            }

            // Selecting the category last also sets which controls are visible.
            ShowCategory(category);
            if (controlSet.editFormatCode != null)
            {
                // The edit gets the code as passed in, not one rebuilt from the controls.
                controlSet.editFormatCode.Text = formatCode;
            }
        }

        /// <summary>
        /// Switches the panel to the category at index (the category combo's order) with its
        /// default settings and returns that category's code.
        /// </summary>
        public static string GetSelectedCategoryFormatCode(int index)
        {
            // Any index outside General..Others gives null and changes nothing.
            if (index < 0 || index > (int)Category.Others)
            {
                return null;
            }

            Category category = (Category)index;
            switch (category)
            {
                case Category.Number:
                case Category.Currency:
                case Category.Accounting:
                case Category.Percent:
                case Category.Scientific:
                    // Every category with decimals restarts at 2 places.
                    SetDecimalPlaces(DefaultDecimalPlaces);
                    break;
            }

            if (category == Category.Number)
            {
                SetChecked(false);
            }

            if (category == Category.Currency || category == Category.Accounting)
            {
                // The current culture's currency, or the first known one.
                FillSymbols(CurrentCurrency());
            }

            if (category == Category.Number || category == Category.Currency)
            {
                // Form 0 is a leading minus.
                FillNegativeNumbers(category, 0);
            }

            if (category == Category.Date || category == Category.Time)
            {
                // A newly chosen date or time category starts with the current culture and its
                // first preset.
                FillCountries(CultureInfo.CurrentCulture.LCID);
                FillPresets(category, 0);
            }

            if (category == Category.Fraction)
            {
                FillPresets(category, 0);
            }

            // ShowCategory must run before GetFormatString, which reads the category from the
            // combo's selection.
            ShowCategory(category);
            string code = GetFormatString();
            // A null code leaves the edit as it was. This happens without a category combo, or
            // when the country has no date or time pattern.
            if (controlSet.editFormatCode != null && code != null)
            {
                controlSet.editFormatCode.Text = code;
            }

            return code;
        }

        /// <summary>
        /// The format code of the panel's current settings; null when no category is chosen.
        /// </summary>
        public static string GetFormatString()
        {
            // Also null while the combo has no selection.
            if (controlSet.comboCategory == null || controlSet.comboCategory.SelectedIndex < 0)
            {
                return null;
            }

            // The combo's index is cast straight to Category, so the combo's items must follow the
            // enum's order.
            Category category = (Category)controlSet.comboCategory.SelectedIndex;
            // With 2 places this is ".00". It is built for every category, even the ones that
            // ignore it.
            string decimals = DecimalPart(GetDecimalPlaces());
            switch (category)
            {
                case Category.General:
                    return GeneralCode;
                case Category.Number:
                    // With the separator on, 2 places and the parentheses form, this gives
                    // "#,##0.00_);(#,##0.00)".
                    return WithNegative((IsChecked() ? "#,##0" : "0") + decimals);
                case Category.Currency:
                    // The symbol is added to the positive pattern first, so the negative section
                    // repeats it.
                    return WithNegative(WithSymbol("#,##0" + decimals, SelectedCurrency()));
                case Category.Accounting:
                    return AccountingCode(decimals, SelectedCurrency());
                case Category.Date:
                case Category.Time:
                    // Null when the country's list has no pattern at the chosen index.
                    return SelectedDateTimeCode(category);
                case Category.Percent:
                    return "0" + decimals + "%";
                case Category.Fraction:
                    int preset = controlSet.comboPreset != null ? controlSet.comboPreset.SelectedIndex : -1;
                    // Without a valid preset selection, the first fraction form is used.
                    return preset >= 0 && preset < FractionCodes.Length ? FractionCodes[preset] : FractionCodes[0];
                case Category.Scientific:
                    // 2 places give "0.00E+00".
                    return "0" + decimals + "E+00";
                case Category.Text:
                    return TextCode;
                default:
                    // Others returns the free edit's text as typed, or null without that edit.
                    return controlSet.editFormatCode != null ? controlSet.editFormatCode.Text : null;
            }
        }

        /// <summary>
        /// Refills the date or time presets for the chosen country (keeping the preset's place)
        /// and returns the code.
        /// </summary>
        public static string ChangeCountry()
        {
            if (controlSet.comboCategory == null)
            {
                return null;
            }

            // With nothing selected the cast gives -1, which is neither Date nor Time, and
            // GetFormatString then returns null.
            Category category = (Category)controlSet.comboCategory.SelectedIndex;
            if (category == Category.Date || category == Category.Time)
            {
                int preset = controlSet.comboPreset != null ? controlSet.comboPreset.SelectedIndex : 0;
                // The preset is kept by position, not by pattern. If the new country has fewer
                // presets, FillPresets selects none and the code is built from the first preset.
                FillPresets(category, Math.Max(preset, 0));
            }

            return GetFormatString();
        }

        #region Code building

        private static string DecimalPart(int places)
        {
            // 3 gives ".000"; zero or a negative count adds no point.
            return places > 0 ? "." + new string('0', places) : string.Empty;
        }

        private static string Quote(string text)
        {
            // Quotes make the format code print the symbol as literal text, and FindCurrency finds
            // symbols again by these quotes.
            return "\"" + text + "\"";
        }

        private static string WithSymbol(string number, int currency)
        {
            // -1 means no currency is selected, and the number stays without a symbol.
            if (currency < 0)
            {
                return number;
            }

            string symbol = Quote(ValueFormatProxy.GetCurrencySymbol(currency));
            // The engine says, per currency, whether the symbol goes before or after the number.
            return ValueFormatProxy.GetCurrencyIsFront(currency) ? symbol + number : number + symbol;
        }

        /// <summary>
        /// Adds the negative section of the chosen negative form: a leading minus needs none,
        /// "(n)" and "n-" get their own section.
        /// </summary>
        private static string WithNegative(string positive)
        {
            string sample = null;
            if (controlSet.listNegativeNumber != null && controlSet.listNegativeNumber.SelectedIndex >= 0)
            {
                // The form is not stored. It is read back from the sample the engine draws for the
                // selected item, using the same values the list was filled with.
                sample = ValueFormatProxy.GetFormattedStringMinusItems(controlSet.listNegativeNumber.SelectedIndex, SelectedCurrency(), GetDecimalPlaces(), IsChecked());
            }

            switch (NegativeFormOfSample(sample))
            {
                case 1:
                    // "_)" reserves the width of a ')' so positives line up with negatives in
                    // parentheses: "0.00" becomes "0.00_);(0.00)".
                    return positive + "_);(" + positive + ")";
                case 2:
                    // "0.00" becomes "0.00;0.00-".
                    return positive + ";" + positive + "-";
                default:
                    // A one-section code already shows negatives with a leading minus, so no
                    // section is added.
                    return positive;
            }
        }

        private static string AccountingCode(string decimals, int currency)
        {
            // Without a currency the symbol is empty and the symbol-first layout is used.
            string symbol = currency >= 0 ? Quote(ValueFormatProxy.GetCurrencySymbol(currency)) : string.Empty;
            bool front = currency < 0 || ValueFormatProxy.GetCurrencyIsFront(currency);
            string number = "#,##0" + decimals;
            if (front)
            {
                // Four sections: positive, negative, zero and text. "* " fills spare width with
                // spaces, zero shows as "-" with two digit widths kept by "??", and "_-" pads by
                // the width of a minus sign. Classify recognises this shape by its leading '_' and
                // "* ".
                return string.Format("_-{0}* {1}_-;-{0}* {1}_-;_-{0}* \"-\"??_-;_-@_-", symbol, number);
            }

            // The symbol follows the number in all three number sections.
            return string.Format("_-* {1}{0}_-;-* {1}{0}_-;_-* \"-\"??{0}_-;_-@_-", symbol, number);
        }

        private static string SelectedDateTimeCode(Category category)
        {
            // The country comes from the country combo, or from the current culture when none is
            // selected.
            int lcid = SelectedCountry();
            int preset = controlSet.comboPreset != null ? controlSet.comboPreset.SelectedIndex : -1;
            string pattern = DateTimePattern(category, lcid, Math.Max(preset, 0));
            if (string.IsNullOrEmpty(pattern))
            {
                return null;
            }

            string code = ToFormatCode(pattern);
            // A locale prefix is added only for a country other than the current culture, with the
            // LCID in hex: 1041 gives "[$-411]". StripLocale reads it back.
            return lcid == CultureInfo.CurrentCulture.LCID ? code : string.Format("[$-{0:X}]{1}", lcid, code);
        }

        /// <summary>
        /// A .NET date or time pattern as a format code: months and minutes in lower case (the
        /// code tells them apart by place), "tt" as AM/PM, quoted text kept.
        /// </summary>
        private static string ToFormatCode(string pattern)
        {
            StringBuilder code = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                // Both quote kinds open or close quoted text and are written as a double quote, so
                // '...' literals become "...".
                if (c == '\'' || c == '"')
                {
                    quoted = !quoted;
                    code.Append('"');
                    continue;
                }

                if (quoted)
                {
                    code.Append(c);
                }
                else if (c == 't')
                {
                    // One or more 't' become a single AM/PM: "h:mm tt" gives "h:mm AM/PM".
                    code.Append("AM/PM");
                    while (i + 1 < pattern.Length && pattern[i + 1] == 't')
                    {
                        i++;
                    }
                }
                else if (c == 'M' || c == 'H')
                {
                    // "MM/dd/yyyy" gives "mm/dd/yyyy" and "HH:mm" gives "hh:mm"; other letters
                    // pass unchanged.
                    code.Append(char.ToLowerInvariant(c));
                }
                else
                {
                    code.Append(c);
                }
            }

            return code.ToString();
        }

        #endregion

        #region Code reading

        private static string FirstSection(string code)
        {
            // Only a ';' outside double quotes ends the section; with none, the whole code is the
            // section.
            int end = IndexOutsideQuotes(code, ';');
            return end < 0 ? code : code.Substring(0, end);
        }

        private static int IndexOutsideQuotes(string code, char c)
        {
            bool quoted = false;
            for (int i = 0; i < code.Length; i++)
            {
                // Each double quote flips the quoted state, and a quote is itself never a match.
                if (code[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && code[i] == c)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// The code without quoted text, escapes and bracketed parts (colours, locales).
        /// </summary>
        private static string Unquoted(string code)
        {
            StringBuilder plain = new StringBuilder();
            bool quoted = false;
            bool bracket = false;
            for (int i = 0; i < code.Length; i++)
            {
                char c = code[i];
                // Quote marks and the text between them are dropped.
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && c == '[')
                {
                    // Everything from '[' to ']' is dropped, such as a colour or "[$-411]".
                    bracket = true;
                }
                else if (!quoted && c == ']')
                {
                    bracket = false;
                }
                else if (!quoted && !bracket && (c == '\\' || c == '_' || c == '*'))
                {
                    // These take the next character with them: an escaped character, a '_' padding
                    // width or a '*' fill. So _-"S"* #,##0.00_- reduces to #,##0.00.
                    i++;
                }
                else if (!quoted && !bracket)
                {
                    plain.Append(c);
                }
            }

            return plain.ToString();
        }

        private static Category Classify(string code, string section)
        {
            // Empty text and any casing of General count as General.
            if (string.IsNullOrEmpty(code) || string.Equals(code, GeneralCode, StringComparison.OrdinalIgnoreCase))
            {
                return Category.General;
            }

            if (code == TextCode)
            {
                return Category.Text;
            }

            // Only the exact fraction presets count; any other code with '?' falls through to
            // Others below.
            if (Array.IndexOf(FractionCodes, code) >= 0)
            {
                return Category.Fraction;
            }

            // The tests below look only at the unquoted, lower-cased first section, so quoted
            // words and bracketed colours or locales can't trigger them.
            string plain = Unquoted(section).ToLowerInvariant();
            // "0.00E+00" lowers to "0.00e+00" and matches here.
            if (plain.Contains("e+") || plain.Contains("e-"))
            {
                return Category.Scientific;
            }

            if (plain.Contains("%"))
            {
                return Category.Percent;
            }

            // A 'y' or 'd' means a date. An 'm' alone also does, but next to 'h' or 's' it is read
            // as minutes, so "mm:ss" falls through to Time below.
            if (plain.IndexOfAny(new[] { 'y', 'd' }) >= 0 || (plain.Contains("m") && !plain.Contains("h") && !plain.Contains("s")))
            {
                return Category.Date;
            }

            if (plain.IndexOfAny(new[] { 'h', 's' }) >= 0 || plain.Contains("am/pm"))
            {
                return Category.Time;
            }

            // Matched on the whole code, in the shape AccountingCode writes.
            if (code.StartsWith("_", StringComparison.Ordinal) && code.Contains("* "))
            {
                return Category.Accounting;
            }

            // Trim removes only characters from the set, so the result is empty only when every
            // character is a placeholder, separator, minus, parenthesis or space. Anything else,
            // such as a '?' or a literal letter, makes the code Others.
            if (plain.Trim('0', '#', ',', '.', '-', '(', ')', ' ').Length != 0)
            {
                return Category.Others;
            }

            // Quoted and [$...] symbols are gone from plain, so the raw section is searched for a
            // known one instead.
            return FindCurrency(section) >= 0 ? Category.Currency : Category.Number;
        }

        private static int CountDecimalPlaces(string section)
        {
            // Counts the '0' and '#' right after the first point: "#,##0.0#" gives 2, and "0.00%"
            // gives 2.
            string plain = Unquoted(section);
            int point = plain.IndexOf('.');
            if (point < 0)
            {
                return 0;
            }

            int places = 0;
            while (point + 1 + places < plain.Length && (plain[point + 1 + places] == '0' || plain[point + 1 + places] == '#'))
            {
                places++;
            }

            return places;
        }

        /// <summary>
        /// The currency whose symbol the section quotes (or names in [$symbol-...]); -1 for none.
        /// </summary>
        private static int FindCurrency(string section)
        {
            // Currencies are tried in the engine's order, and the first whose symbol appears wins;
            // empty symbols are skipped.
            int count = ValueFormatProxy.GetCurrencyCount();
            for (int i = 0; i < count; i++)
            {
                string symbol = ValueFormatProxy.GetCurrencySymbol(i);
                if (!string.IsNullOrEmpty(symbol) && (section.Contains(Quote(symbol)) || section.Contains("[$" + symbol)))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// 0 for a leading minus, 1 for parentheses, 2 for a trailing minus.
        /// </summary>
        private static int NegativeFormOf(string code)
        {
            int end = IndexOutsideQuotes(code, ';');
            if (end < 0)
            {
                return 0;
            }

            // Reads the text after the first ';': "(#,##0.00)" gives 1 and "0.00-" gives 2.
            return NegativeFormOfSample(Unquoted(code.Substring(end + 1)));
        }

        /// <summary>
        /// Used for code sections and for the engine's samples alike, so a form read from a code
        /// and a form shown in the list compare equal. Empty text gives a leading minus.
        /// </summary>
        private static int NegativeFormOfSample(string sample)
        {
            if (string.IsNullOrEmpty(sample))
            {
                return 0;
            }

            sample = sample.Trim();
            if (sample.StartsWith("(", StringComparison.Ordinal))
            {
                return 1;
            }

            return sample.EndsWith("-", StringComparison.Ordinal) ? 2 : 0;
        }

        private static string StripLocale(string code, out int lcid)
        {
            // The default when the code has no locale prefix or its hex can't be read.
            lcid = CultureInfo.CurrentCulture.LCID;
            if (code.StartsWith("[$-", StringComparison.Ordinal))
            {
                int end = code.IndexOf(']');
                int value;
                // "[$-411]h:mm" gives LCID 0x411 (1041) and "h:mm". end > 3 requires at least one
                // character between "[$-" and ']'.
                if (end > 3 && int.TryParse(code.Substring(3, end - 3), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                {
                    lcid = value;
                    return code.Substring(end + 1);
                }
            }

            return code;
        }

        private static int FindPreset(Category category, string code)
        {
            // Reads the selected country, so FillCountries must have run first.
            int lcid = SelectedCountry();
            int count = PresetCount(category, lcid);
            for (int i = 0; i < count; i++)
            {
                // Patterns are converted the same way as when building, so a code this class wrote
                // matches its preset. A missing pattern compares as empty.
                if (ToFormatCode(DateTimePattern(category, lcid, i) ?? string.Empty) == code)
                {
                    return i;
                }
            }

            // -1 when nothing matches, which UpdateControl shows as Others.
            return -1;
        }

        #endregion

        #region Controls

        private static void ShowCategory(Category category)
        {
            if (controlSet.comboCategory != null)
            {
                controlSet.comboCategory.SelectedIndex = (int)category;
            }

            bool decimals = category == Category.Number || category == Category.Currency || category == Category.Accounting
                || category == Category.Percent || category == Category.Scientific;
            bool symbol = category == Category.Currency || category == Category.Accounting;
            bool negative = category == Category.Number || category == Category.Currency;
            bool preset = category == Category.Date || category == Category.Time || category == Category.Fraction;
            bool country = category == Category.Date || category == Category.Time;

            SetVisible(controlSet.editDecimalPlace, decimals);
            SetVisible(controlSet.editDecimalPlace_Label, decimals);
            SetVisible(controlSet.checkUnitComma, category == Category.Number);
            SetVisible(controlSet.listNegativeNumber, negative);
            SetVisible(controlSet.listNegativeNumber_Label, negative);
            SetVisible(controlSet.comboSymbol, symbol);
            SetVisible(controlSet.comboSymbol_Label, symbol);
            SetVisible(controlSet.comboPreset, preset);
            SetVisible(controlSet.comboPreset_Label, preset);
            SetVisible(controlSet.comboCountry, country);
            SetVisible(controlSet.comboCountry_Label, country);
            // The free code edit shows only for Others.
            SetVisible(controlSet.editFormatCode, category == Category.Others);
        }

        private static void SetVisible(View view, bool visible)
        {
            if (view != null)
            {
                view.Visibility = visible ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            }
        }

        private static int GetDecimalPlaces()
        {
            int places;
            // A missing edit, or text that is not an integer, gives 2.
            if (controlSet.editDecimalPlace == null || !int.TryParse(controlSet.editDecimalPlace.Text, out places))
            {
                return DefaultDecimalPlaces;
            }

            // Clamped into 0..30: "-1" gives 0 and "45" gives 30.
            return Math.Max(0, Math.Min(MaxDecimalPlaces, places));
        }

        private static void SetDecimalPlaces(int places)
        {
            if (controlSet.editDecimalPlace != null)
            {
                controlSet.editDecimalPlace.Text = places.ToString(CultureInfo.InvariantCulture);
            }
        }

        private static bool IsChecked()
        {
            return controlSet.checkUnitComma != null && controlSet.checkUnitComma.IsChecked == true;
        }

        private static void SetChecked(bool isChecked)
        {
            if (controlSet.checkUnitComma != null)
            {
                controlSet.checkUnitComma.IsChecked = isChecked;
            }
        }

        /// <summary>
        /// The currency of the current locale, or the first one.
        /// </summary>
        private static int CurrentCurrency()
        {
            // The current culture's symbol is matched exactly against the engine's table. No match
            // gives the first currency, and an empty table gives -1.
            int count = ValueFormatProxy.GetCurrencyCount();
            string symbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
            for (int i = 0; i < count; i++)
            {
                if (ValueFormatProxy.GetCurrencySymbol(i) == symbol)
                {
                    return i;
                }
            }

            return count > 0 ? 0 : -1;
        }

        private static int SelectedCurrency()
        {
            // Outside Currency and Accounting no symbol is used, so Number codes and samples get
            // none even while the symbol combo keeps a selection.
            if (controlSet.comboSymbol == null || controlSet.comboCategory == null)
            {
                return -1;
            }

            Category category = (Category)controlSet.comboCategory.SelectedIndex;
            if (category != Category.Currency && category != Category.Accounting)
            {
                return -1;
            }

            // -1 when the combo has no selection.
            return controlSet.comboSymbol.SelectedIndex;
        }

        private static void FillSymbols(int selected)
        {
            Combo combo = controlSet.comboSymbol;
            if (combo == null)
            {
                return;
            }

            int count = ValueFormatProxy.GetCurrencyCount();
            // The list is rebuilt only when its length differs from the engine's count, so an
            // existing list keeps its items.
            if (combo.Count != count)
            {
                combo.Clear();
                for (int i = 0; i < count; i++)
                {
                    combo.Add(new Data(string.Format("{0} {1}", ValueFormatProxy.GetCurrencySymbol(i), ValueFormatProxy.GetCurrencyDescription(i))));
                }
            }

            // -1 falls back to the current culture's currency.
            combo.SelectedIndex = selected >= 0 ? selected : CurrentCurrency();
        }

        /// <summary>
        /// Fills the negative forms (shown on a sample number by the engine) and picks the one of
        /// the given form.
        /// </summary>
        private static void FillNegativeNumbers(Category category, int form)
        {
            ListWidget list = controlSet.listNegativeNumber;
            if (list == null)
            {
                return;
            }

            bool isCurrency = category == Category.Currency;
            // Only Currency samples use a symbol, taken from the symbol combo, so FillSymbols must
            // run first.
            int currency = isCurrency && controlSet.comboSymbol != null ? controlSet.comboSymbol.SelectedIndex : -1;
            // The engine keeps separate negative lists for currency and for plain numbers.
            int count = ValueFormatProxy.GetItemCount(isCurrency);
            int selected = 0;

            // Cleared every time, because the samples depend on decimals, separator and symbol.
            list.Clear();
            for (int i = 0; i < count; i++)
            {
                string sample = ValueFormatProxy.GetFormattedStringMinusItems(i, currency, GetDecimalPlaces(), category == Category.Number && IsChecked());
                list.Add(new Data(sample));
                // When several samples share the form, the last one wins; when none do, the first
                // item is selected.
                if (NegativeFormOfSample(sample) == form)
                {
                    selected = i;
                }
            }

            // An empty list selects nothing.
            list.SelectedIndex = count > 0 ? selected : -1;
        }

        private static List<CultureInfo> Countries
        {
            get
            {
                if (countries == null)
                {
                    // Only specific cultures, one per LCID (the first when several share one),
                    // sorted by display name in the current culture's order.
                    countries = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                        .GroupBy(culture => culture.LCID)
                        .Select(group => group.First())
                        .OrderBy(culture => culture.DisplayName, StringComparer.CurrentCulture)
                        .ToList();
                }

                return countries;
            }
        }

        private static void FillCountries(int lcid)
        {
            Combo combo = controlSet.comboCountry;
            if (combo == null)
            {
                return;
            }

            // Rebuilt only when the count differs.
            if (combo.Count != Countries.Count)
            {
                combo.Clear();
                foreach (CultureInfo culture in Countries)
                {
                    combo.Add(new Data(culture.DisplayName));
                }
            }

            int index = Countries.FindIndex(culture => culture.LCID == lcid);
            // An LCID not in the list selects the current culture's entry, or nothing when that is
            // missing too.
            combo.SelectedIndex = index >= 0 ? index : Countries.FindIndex(culture => culture.LCID == CultureInfo.CurrentCulture.LCID);
        }

        private static int SelectedCountry()
        {
            int index = controlSet.comboCountry != null ? controlSet.comboCountry.SelectedIndex : -1;
            // Without a valid selection, the current culture's LCID is used.
            return index >= 0 && index < Countries.Count ? Countries[index].LCID : CultureInfo.CurrentCulture.LCID;
        }

        private static int PresetCount(Category category, int lcid)
        {
            if (category == Category.Date)
            {
                return ValueFormatProxy.GetLocaleDateFormatCount(lcid);
            }

            // Any category other than Date and Time counts the fraction presets.
            return category == Category.Time ? ValueFormatProxy.GetLocaleTimeFormatCount(lcid) : FractionCodes.Length;
        }

        private static string DateTimePattern(Category category, int lcid, int index)
        {
            // Every category except Date reads the time forms.
            return category == Category.Date ? ValueFormatProxy.GetLocaleDateFormatItem(lcid, index) : ValueFormatProxy.GetLocaleTimeFormatItem(lcid, index);
        }

        /// <summary>
        /// Fills the presets of the category (the country's date or time forms, or the
        /// fractions) and selects the one at index.
        /// </summary>
        private static void FillPresets(Category category, int selected)
        {
            Combo combo = controlSet.comboPreset;
            if (combo == null)
            {
                return;
            }

            int lcid = SelectedCountry();
            int count = PresetCount(category, lcid);
            // Always rebuilt, since the list depends on both category and country.
            combo.Clear();
            for (int i = 0; i < count; i++)
            {
                // Date and time captions are the locale's own patterns, not the converted codes.
                string caption = category == Category.Fraction ? FractionCodes[i] : DateTimePattern(category, lcid, i);
                combo.Add(new Data(caption));
            }

            // An index out of range selects nothing, and UpdateControl then shows the code as
            // Others.
            combo.SelectedIndex = selected >= 0 && selected < count ? selected : -1;
        }

        #endregion
    }
}
