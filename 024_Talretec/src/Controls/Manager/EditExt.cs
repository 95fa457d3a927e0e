using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Input method extension of the edit widgets: the typing language and keyboard layout, and
    /// prefix matching that accepts a Hangul syllable still being composed. One instance per
    /// process, started by the app with its input method site.
    /// </summary>
    public sealed class EditExt
    {
        private static readonly EditExt instance = new EditExt();

        // Initial consonants, medial vowels and final consonants of a precomposed syllable, as
        // compatibility jamo (the letters a composing IME shows).
        private const string Initials = "ㄱㄲㄴㄷㄸㄹㅁㅂㅃㅅㅆㅇㅈㅉㅊㅋㅌㅍㅎ";
        private const string Medials = "ㅏㅐㅑㅒㅓㅔㅕㅖㅗㅘㅙㅚㅛㅜㅝㅞㅟㅠㅡㅢㅣ";
        private static readonly string[] Finals =
        {
            "", "ㄱ", "ㄲ", "ㄱㅅ", "ㄴ", "ㄴㅈ", "ㄴㅎ", "ㄷ", "ㄹ", "ㄹㄱ", "ㄹㅁ", "ㄹㅂ", "ㄹㅅ", "ㄹㅌ",
            "ㄹㅍ", "ㄹㅎ", "ㅁ", "ㅂ", "ㅂㅅ", "ㅅ", "ㅆ", "ㅇ", "ㅈ", "ㅊ", "ㅋ", "ㅌ", "ㅍ", "ㅎ"
        };

        [DllImport("user32.dll")]
        private static extern IntPtr GetKeyboardLayout(uint idThread);

        private IEditExtSite site;

        private EditExt()
        {
        }

        public static EditExt Instance
        {
            get { return instance; }
        }

        public bool IsStarted { get; private set; }

        public Engine Engine { get; private set; }

        public void Start(Engine engine, IEditExtSite site)
        {
            this.Engine = engine;
            this.site = site;
            this.IsStarted = true;
        }

        /// <summary>
        /// The Windows language id of the current keyboard (1042 Korean, 1033 US English).
        /// </summary>
        public int GetHimLang()
        {
            return (int)(GetKeyboardLayout(0).ToInt64() & 0xFFFF);
        }

        /// <summary>
        /// The keyboard layout of the input method; -1 while no input method site is started.
        /// </summary>
        public int GetHimKeyboard()
        {
            if (!this.IsStarted || this.site == null)
                return -1;
            return this.site.GetHimKeyboard();
        }

        /// <summary>
        /// Whether item starts with the typed text, where the last typed syllable may still be
        /// incomplete: "가나다" matches "가", "가ㄴ" and "가나". Letters compare case-insensitively.
        /// </summary>
        public bool IsTypingPrefix(string item, string typed)
        {
            if (string.IsNullOrEmpty(typed))
                return true;
            if (string.IsNullOrEmpty(item))
                return false;

            if (item.StartsWith(typed, StringComparison.CurrentCultureIgnoreCase))
                return true;

            return ToJamo(item).StartsWith(ToJamo(typed), StringComparison.CurrentCultureIgnoreCase);
        }

        private static string ToJamo(string text)
        {
            StringBuilder jamo = new StringBuilder(text.Length * 3);
            foreach (char c in text)
            {
                if (c >= '\uAC00' && c <= '\uD7A3')
                {
                    int index = c - 0xAC00;
                    jamo.Append(Initials[index / 588]);
                    jamo.Append(Medials[(index % 588) / 28]);
                    jamo.Append(Finals[index % 28]);
                }
                else
                {
                    jamo.Append(c);
                }
            }
            return jamo.ToString();
        }
    }
}
