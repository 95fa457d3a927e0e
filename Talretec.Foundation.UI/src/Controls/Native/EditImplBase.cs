using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 글자 입력 칸 구현들의 기반
    /// </summary>
    public class EditImplBase : TextBox, IAutomationPeerImpl, IDisposable
    {
        /// <summary>
        /// Raised for the input-helper hot keys: F9 Hanja input, Ctrl+F9 Hanja by radical,
        /// Ctrl+Shift+F9 Hanja by meaning, Ctrl+F10 symbol, and the Hanja key; none while Alt is
        /// down. A raised key is marked handled.
        /// </summary>
        public event EventHandler<EditExtEventArgs> HotKeyRun;

        public EditImplBase()
        {
            GotKeyboardFocus += new KeyboardFocusChangedEventHandler(EditImplBase_GotKeyboardFocus);
            MouseDoubleClick += new MouseButtonEventHandler(EditImplBase_MouseDoubleClick);
        }

        /// <summary>
        /// 접근성에 읽힐 제목
        /// </summary>
        public string Caption { get; set; }

        public string Mnemonic { get; set; }

        /// <summary>
        /// Only digits can be typed.
        /// </summary>
        public bool IsNumeric { get; set; }

        /// <summary>
        /// Entering the box by focus or by a double-click selects the whole text. Subclasses that
        /// want the plain text box behaviour detach these two handlers.
        /// </summary>
        protected void EditImplBase_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SelectAll();
        }

        protected void EditImplBase_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectAll();
            e.Handled = true;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (IsNumeric)
            {
                foreach (char c in e.Text)
                {
                    if (!char.IsDigit(c))
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (this.HotKeyRun != null && (Keyboard.Modifiers & ModifierKeys.Alt) == 0)
            {
                EditExtEventType? type = GetHotKeyType(e.GetRealKey(), Keyboard.Modifiers);
                if (type.HasValue)
                {
                    this.HotKeyRun(this, new EditExtEventArgs(type.Value));
                    e.Handled = true;
                    return;
                }
            }
            base.OnPreviewKeyDown(e);
        }

        private static EditExtEventType? GetHotKeyType(Key key, ModifierKeys modifiers)
        {
            bool ctrl = (modifiers & ModifierKeys.Control) != 0;
            bool shift = (modifiers & ModifierKeys.Shift) != 0;
            if (key == Key.F9)
            {
                if (ctrl)
                    return shift ? EditExtEventType.HanjaMean : EditExtEventType.HanjaBusu;
                if (!shift)
                    return EditExtEventType.HanjaInput;
            }
            else if (key == Key.F10)
            {
                if (ctrl && !shift)
                    return EditExtEventType.Symbol;
            }
            else if (key == Key.HanjaMode)
            {
                return EditExtEventType.HanjaInput;
            }
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(EditImplBase_GotKeyboardFocus);
                MouseDoubleClick -= new MouseButtonEventHandler(EditImplBase_MouseDoubleClick);
                this.HotKeyRun = null;
            }
        }
    }
}
