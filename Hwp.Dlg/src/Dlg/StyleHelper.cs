using BriraTor;

namespace Hwp.Dlg
{
    /// <summary>
    /// What the dialogs ask the native code about the document's styles.
    /// </summary>
    public static class StyleHelper
    {
        private const int FontSizeItem = 1;
        private const int LineSpacingItem = 2;

        /// <summary>
        /// The default style's font size and line spacing (HWP units); false when the native code
        /// does not give both.
        /// </summary>
        public static bool GetDefaulStyleInfo(NativeInvoker native, ref int fontSize, ref int lineSpacing)
        {
            using (TalretecParameterSet result = new TalretecParameterSet(1))
            {
                if (!native.Invoke("GetDefaultStyleInfo", null, result)
                    || !result.ItemExist(FontSizeItem) || !result.ItemExist(LineSpacingItem))
                    return false;
                fontSize = result.GetInt(FontSizeItem);
                lineSpacing = result.GetInt(LineSpacingItem);
                return fontSize > 0;
            }
        }
    }
}
