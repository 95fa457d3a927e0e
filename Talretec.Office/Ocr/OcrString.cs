using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The OCR's messages: the app's string of the id, or the given text while the app's string
    /// table lacks it.
    /// </summary>
    internal static class OcrString
    {
        internal static string Get(Engine engine, string id, string fallback)
        {
            string text = engine != null && engine.StringManager != null ? engine.StringManager.GetString(id, false) : null;
            return string.IsNullOrEmpty(text) ? fallback : text;
        }

        /// <summary>
        /// A format string ("\n" as line breaks), or the given one.
        /// </summary>
        internal static string GetFormat(Engine engine, string id, string fallback)
        {
            string text = engine != null && engine.StringManager != null ? engine.StringManager.GetFormatString(id) : null;
            return string.IsNullOrEmpty(text) ? fallback : text;
        }
    }
}
