// Stand-in for the value-format part of the office utility engine (TalretecOfficeUtil): the
// currency, minus-sign and locale date/time tables, taken from the .NET cultures, and the
// format object whose fields the wrapper reads.
using System;
using System.Globalization;
using TalretecOfficeUtil.Value;

namespace TalretecOfficeUtil
{
    public unsafe partial class Natives
    {
        /// <summary>Currencies in the wrapper's VFCurrency order: won, dollar, pound, euro, yen, yuan.</summary>
        static readonly string[] s_CurrencyCultures = { "ko-KR", "en-US", "en-GB", "de-DE", "ja-JP", "zh-CN" };
        static readonly int[] s_Locales = { 1042, 1033, 1041, 2052 };
        static readonly string[] s_Fractions = { "# ?/?", "# ??/??", "# ???/???", "# ?/2", "# ?/4", "# ?/8", "# ??/16", "# ?/10", "# ??/100" };

        static NumberFormatInfo CurrencyFormat(int index) => new CultureInfo(s_CurrencyCultures[index]).NumberFormat;

        static int MinusPos(NumberFormatInfo nf)
        {
            string s = (-1m).ToString("C0", nf);
            int minus = s.IndexOf(nf.NegativeSign, StringComparison.Ordinal), symbol = s.IndexOf(nf.CurrencySymbol, StringComparison.Ordinal), digit = s.IndexOf('1');
            return minus < 0 ? -1 : minus < symbol ? 0 : minus < digit ? 1 : 2;
        }

        internal static string[] DatePatterns(int locale, char kind)
        {
            try { return new CultureInfo(locale).DateTimeFormat.GetAllDateTimePatterns(kind); }
            catch (ArgumentException) { return new string[0]; }
        }

        internal static string Item(string[] items, int index) => index >= 0 && index < items.Length ? items[index] : null;

        // CValueFormat fields
        public static int cuo(CValueFormat* p) => p->category;
        public static int cun(CValueFormat* p) => p->fractionPoint;
        public static int cum(CValueFormat* p) => p->has1000UnitComma;
        public static int cul(CValueFormat* p) => p->minusIndex;
        public static int cuk(CValueFormat* p) => p->formatIndex;
        public static int cuj(CValueFormat* p) => p->currencyFormatIndex;
        public static int cuh(CValueFormat* p) => p->valueLocale;
        public static std.WideString* ctn(CValueFormat* p) => &p->formatString;

        // tables
        public static int cui() => Array.IndexOf(s_Locales, CultureInfo.CurrentCulture.LCID);
        public static int cug() => s_CurrencyCultures.Length;
        public static ushort* cuf(int index) => index >= 0 && index < cug() ? Str(new RegionInfo(s_CurrencyCultures[index]).CurrencyEnglishName) : null;
        public static ushort* cue(int index) => index >= 0 && index < cug() ? Str(CurrencyFormat(index).CurrencySymbol) : null;
        public static int cud(int index) => index >= 0 && index < cug() && CurrencyFormat(index).CurrencyPositivePattern % 2 == 0 ? 1 : 0;
        public static int cuc(int index) => index >= 0 && index < cug() ? MinusPos(CurrencyFormat(index)) : -1;
        public static ushort* cub(int index, int fraction)
        {
            if (index < 0 || index >= cug()) return null;
            string number = "#,##0" + (fraction > 0 ? "." + new string('0', fraction) : "");
            string symbol = CurrencyFormat(index).CurrencySymbol;
            return Str(cud(index) == 1 ? symbol + number : number + symbol);
        }
        public static int cua() => CultureInfo.CurrentCulture.NumberFormat.CurrencyNegativePattern % 4 == 0 ? 1 : 0;
        public static int ctz() => CultureInfo.CurrentCulture.NumberFormat.CurrencyNegativePattern == 0 ? 1 : 0;
        public static int cty(int index) => index >= 0 && index < cug() && CurrencyFormat(index).CurrencyPositivePattern < 2 ? 1 : 0;
        public static int ctx(int currencySymbol) => cuc(currencySymbol);
        /// <summary>Minus items: -n, (n), n- and their currency forms, shown on 1234.5678.</summary>
        public static ushort* ctw(int item, int symbolIndex, int fraction, int comma)
        {
            string n = 1234.5678.ToString((comma != 0 ? "#,##0" : "0") + (fraction > 0 ? "." + new string('0', fraction) : ""), CultureInfo.InvariantCulture);
            string symbol = symbolIndex >= 0 && symbolIndex < cug() ? CurrencyFormat(symbolIndex).CurrencySymbol : "";
            switch (item)
            {
                case 0: return Str("-" + symbol + n);
                case 1: return Str("(" + symbol + n + ")");
                case 2: return Str(symbol + n + "-");
                default: return null;
            }
        }
        public static int ctv(int isCurrency) => 3;
        public static int ctu() => s_Locales.Length;
        public static int ctt(int locale) => DatePatterns(locale, 'd').Length;
        public static int cts(int locale) => DatePatterns(locale, 't').Length;
        public static ushort* ctr(int locale, int index) => Str(Item(DatePatterns(locale, 'd'), index));
        public static ushort* cut(int locale, int index) => Str(Item(DatePatterns(locale, 't'), index));
        public static int cte() => s_Fractions.Length;
    }

    namespace Value
    {
        public unsafe struct CValueFormat
        {
            public int category, fractionPoint, has1000UnitComma, minusIndex, formatIndex, currencyFormatIndex, valueLocale;
            public std.WideString formatString;

            /// <summary>The locale's three-part date form (long date) at the given index.</summary>
            public static ushort* Get3ItemChangeString(int locale, int index) => Natives.Str(Natives.Item(Natives.DatePatterns(locale, 'D'), index));
        }
    }
}
