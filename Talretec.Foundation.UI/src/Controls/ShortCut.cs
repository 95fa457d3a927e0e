/*
 * Describes one key binding of a named command, with a mode, and compares it with pressed keys.
 * IsFirstKey checks the modifiers and the first key only, so a caller can tell whether a press
 * starts this binding, while Matches compares the modifiers and both keys. A single-key binding
 * has NextKey Key.None, the constructor's default. ToString writes the modifiers in a fixed order,
 * then the keys.
 */
using System.Text;
using System.Windows.Input;

namespace Talretec.Controls
{
    /// <summary>
    /// A key binding of a command: modifiers with one key, or with a two-key sequence (PrevKey
    /// then NextKey).
    /// </summary>
    public class ShortCut
    {
        public ShortCut(ShortCutMode mode, string commandName, ModifierKeys modifiers, Key prevKey, Key nextKey = Key.None)
        {
            this.Mode = mode;
            this.CommandName = commandName;
            this.Modifiers = modifiers;
            this.PrevKey = prevKey;
            this.NextKey = nextKey;
        }

        public ShortCutMode Mode { get; set; }

        public string CommandName { get; set; }

        public ModifierKeys Modifiers { get; set; }

        public Key PrevKey { get; set; }

        public Key NextKey { get; set; }

        /// <summary>
        /// Whether the first key (with the modifiers) is this binding's one key or the start of
        /// its sequence.
        /// </summary>
        public bool IsFirstKey(ModifierKeys modifiers, Key key)
        {
            // For Ctrl+K, B: Ctrl with K gives true; K alone, Ctrl+Shift+K or Ctrl+B gives false,
            // because the modifiers must be equal, not just included.
            return this.Modifiers == modifiers && this.PrevKey == key;
        }

        /// <summary>
        /// Whether this binding uses exactly these keys.
        /// </summary>
        public bool Matches(ModifierKeys modifiers, Key prevKey, Key nextKey)
        {
            // Mode and CommandName are not compared, so bindings of different commands with the
            // same keys match.
            return this.Modifiers == modifiers && this.PrevKey == prevKey && this.NextKey == nextKey;
        }

        public bool Matches(ShortCut shortCut)
        {
            // A null binding never matches.
            return shortCut != null && Matches(shortCut.Modifiers, shortCut.PrevKey, shortCut.NextKey);
        }

        /// <summary>
        /// E.g. "Ctrl+Shift+S", or "Ctrl+K, B" for a sequence.
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            // The order is always Ctrl, Shift, Alt, Win, whichever flags are set.
            if ((this.Modifiers & ModifierKeys.Control) != 0)
                text.Append("Ctrl+");
            if ((this.Modifiers & ModifierKeys.Shift) != 0)
                text.Append("Shift+");
            if ((this.Modifiers & ModifierKeys.Alt) != 0)
                text.Append("Alt+");
            if ((this.Modifiers & ModifierKeys.Windows) != 0)
                text.Append("Win+");
            text.Append(KeyToString(this.PrevKey));
            if (this.NextKey != Key.None)
            {
                text.Append(", ");
                text.Append(KeyToString(this.NextKey));
            }
            return text.ToString();
        }

        private static string KeyToString(Key key)
        {
            // Digits are contiguous in Key, so the difference is the digit: Key.D7 gives "7" and
            // Key.NumPad3 gives "Num 3".
            if (key >= Key.D0 && key <= Key.D9)
                return (key - Key.D0).ToString();
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
                return "Num " + (key - Key.NumPad0).ToString();
            switch (key)
            {
                case Key.OemPlus: return "+";
                case Key.OemMinus: return "-";
                case Key.OemComma: return ",";
                case Key.OemPeriod: return ".";
                case Key.Add: return "Num +";
                case Key.Subtract: return "Num -";
                case Key.Multiply: return "Num *";
                case Key.Divide: return "Num /";
                // Explicit names are needed here because Key.Next, Key.Prior and Key.Return share
                // values with PageDown, PageUp and Enter, and the enum name of a shared value is
                // not fixed.
                case Key.Next: return "PageDown";
                case Key.Prior: return "PageUp";
                case Key.Return: return "Enter";
                case Key.Escape: return "Esc";
                case Key.Delete: return "Del";
                case Key.Insert: return "Ins";
            }
            // Other keys use their enum name, e.g. Key.F5 gives "F5".
            return key.ToString();
        }
    }
}
