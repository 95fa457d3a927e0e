using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talretec.Controls.Widgets;
using Talretec.Util;

namespace Hwp.XControl
{
    /// <summary>
    /// Helpers the dialogs and control helpers share: mnemonics, colours, bitmaps, spin input, and
    /// the agent that the native dialog code calls back.
    /// </summary>
    public static class Utility
    {
        private static Agent s_Agent;

        public static void SetAgent(Agent agent)
        {
            s_Agent = agent;
        }

        /// <summary>
        /// False without an agent.
        /// </summary>
        public static bool IsFrameHandle(IntPtr handle)
        {
            return s_Agent != null && s_Agent.IsFrameHandle(handle);
        }

        /// <summary>
        /// "Open(&amp;O)" and "&amp;Open" give "Open"; "&amp;&amp;" gives one "&amp;".
        /// </summary>
        public static string GetTextWithoutMnemonic(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int open = text.IndexOf("(&", StringComparison.Ordinal);
            if (open >= 0 && open + 3 < text.Length && text[open + 3] == ')')
                text = text.Remove(open, 4).TrimEnd();

            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '&')
                {
                    if (i + 1 < text.Length && text[i + 1] == '&')
                    {
                        sb.Append('&');
                        i++;
                    }
                    continue;
                }
                sb.Append(text[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The character after the single '&amp;' of the text, or null when there is none.
        /// </summary>
        public static string GetMnemonicText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;

            for (int i = 0; i < text.Length - 1; i++)
            {
                if (text[i] != '&')
                    continue;
                if (text[i + 1] == '&')
                {
                    i++;
                    continue;
                }
                return text[i + 1].ToString();
            }
            return null;
        }

        /// <summary>
        /// The leading number of a spin text, without its unit: "12.5 pt" gives "12.5".
        /// </summary>
        public static string GetNumericText(string text)
        {
            if (text == null)
                return null;

            string trimmed = text.Trim();
            int end = 0;
            while (end < trimmed.Length
                && (char.IsDigit(trimmed[end]) || trimmed[end] == '.' || ((trimmed[end] == '-' || trimmed[end] == '+') && end == 0)))
            {
                end++;
            }
            return trimmed.Substring(0, end);
        }

        /// <summary>
        /// True when the text typed in the spin is no number or lies outside Min..Max.
        /// </summary>
        public static bool IsSpinValueError(Spin spin)
        {
            TextBox edit = FindTextBox(spin.GetNativeImpl());
            if (edit == null)
                return false;

            double value;
            string number = GetNumericText(edit.Text);
            if (!double.TryParse(number, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return true;
            return value < spin.Min || value > spin.Max;
        }

        private static TextBox FindTextBox(DependencyObject element)
        {
            if (element == null)
                return null;
            TextBox box = element as TextBox;
            if (box != null)
                return box;
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                box = FindTextBox(VisualTreeHelper.GetChild(element, i));
                if (box != null)
                    return box;
            }
            return null;
        }

        /// <summary>
        /// The id of the tab's page at index, or null when there is none.
        /// </summary>
        public static string GetPageId(Tab tab, int index)
        {
            if (tab == null || index < 0 || index >= tab.Children.Count)
                return null;
            return tab.Children[index].Id;
        }

        /// <summary>
        /// A COLORREF (0x00BBGGRR) as an opaque colour.
        /// </summary>
        public static Color ToColor(int colorRef)
        {
            return ColorUtil.ConvertFromUInt32ToColor((uint)colorRef);
        }

        public static int ToColor(Color color)
        {
            return color.ToColor();
        }

        /// <summary>
        /// Null for a zero handle.
        /// </summary>
        public static BitmapSource CreateBitmapSourceFromHBitmap(IntPtr hBitmap)
        {
            if (hBitmap == IntPtr.Zero)
                return null;
            return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
