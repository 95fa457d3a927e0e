namespace Talretec.Frame
{
    using System.Collections.Generic;
    using System.Windows.Input;

    /// <summary>
    /// 단축키를 UX XML 값으로 쓰고 분류하는 확장 메서드. 값은 Loader.ConvertModifiers/ConvertKey가 읽는 형식이다.
    /// </summary>
    public static class KeyExtensions
    {
        private static readonly KeyConverter keyConverter = new KeyConverter();

        /// <summary>
        /// "Ctrl+Alt+Shift" 형식 (없으면 빈 문자열).
        /// </summary>
        public static string ToShortCutUxXmlValue(this ModifierKeys modifiers)
        {
            List<string> tokens = new List<string>();
            if ((modifiers & ModifierKeys.Control) != 0)
            {
                tokens.Add("Ctrl");
            }
            if ((modifiers & ModifierKeys.Alt) != 0)
            {
                tokens.Add("Alt");
            }
            if ((modifiers & ModifierKeys.Shift) != 0)
            {
                tokens.Add("Shift");
            }

            return string.Join("+", tokens);
        }

        /// <summary>
        /// KeyConverter의 키 이름 (Key.None이면 빈 문자열).
        /// </summary>
        public static string ToShortCutUxXmlValue(this Key key)
        {
            if (key == Key.None)
            {
                return string.Empty;
            }

            return keyConverter.ConvertToInvariantString(key);
        }

        /// <summary>
        /// 숫자 키 (0-9, 숫자 패드 0-9) 여부.
        /// </summary>
        public static bool IsNumberKey(this Key key)
        {
            return (key >= Key.D0 && key <= Key.D9) || (key >= Key.NumPad0 && key <= Key.NumPad9);
        }

        /// <summary>
        /// Ctrl, Alt, Shift, Windows 키 여부.
        /// </summary>
        public static bool IsModifierKey(this Key key)
        {
            switch (key)
            {
                case Key.LeftCtrl:
                case Key.RightCtrl:
                case Key.LeftAlt:
                case Key.RightAlt:
                case Key.LeftShift:
                case Key.RightShift:
                case Key.LWin:
                case Key.RWin:
                    return true;
                default:
                    return false;
            }
        }
    }
}
