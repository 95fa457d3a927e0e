/*
 * Extends the WPF ComboBox so that its editable text box can open the EditExt symbol and Hanja
 * dialogs, either from hotkeys or from a custom context menu. OnApplyTemplate finds the template's
 * text box, hooks its preview key events and subscribes the control's own HotKeyRun handler. It
 * also attaches an EditExt menu when EditExt has started. textBox_PreviewKeyDown tracks Shift,
 * Ctrl and Alt in fields, which textBox_PreviewKeyUp clears again, and passes other keys to
 * DoHotKey. DoHotKey raises HotKeyRun with an event type chosen from the key and modifiers, and
 * HclNameCombo_HotKeyRun then opens the matching dialog on this control. Dispose removes the
 * handlers that were added and releases the menu.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Key = System.Windows.Input.Key;
using ContextMenu = Talretec.Controls.Views.ContextMenu;
using Talretec.Controls.Native;

namespace Hcl.Widgets
{
    class HclNameCombo : ComboBox, IDisposable, IContextMenuable
    {
        /// <summary>
        /// EditExt menu wrapper. It is created in InitContextMenu and may be replaced by
        /// ChangeMenuMode through its ref parameter. Dispose releases it.
        /// </summary>
        private ContextMenu menu;

        /// <summary>
        /// Set once the menu has been recreated and pointed at this control on a context-menu
        /// opening. While it stays false, each later opening tries again.
        /// </summary>
        bool isInitMenu;
        /// <summary>
        /// The template's PART_EditableTextBox. It is assigned only in InitContextMenu, so the
        /// members that delegate to it need the template applied first, or they dereference null.
        /// </summary>
        TextBox textBox;

        /// <summary>
        /// Modifier state kept between key events. It is set on key down and cleared on key up, and
        /// all of it is also reset after a hotkey fires.
        /// </summary>
        private bool shiftPressed;
        private bool ctrlPressed;
        private bool altPressed;
        /// <summary>
        /// Set when a Hanja key arrives through the IME and is turned into a synthetic F9, so that
        /// the next F9 is treated as a Hanja input request whatever modifiers are held.
        /// </summary>
        private bool hanjaToF9;

        Key prevkey;

        #region ITalretecEditExtension 멤버
        /// <summary>
        /// Raised by DoHotKey. This control subscribes its own handler in InitContextMenu, so when
        /// that has run the event is not null and hotkeys are dispatched.
        /// </summary>
        public event EventHandler<Talretec.Controls.Native.EditExtEventArgs> HotKeyRun;

        public string SelectedText
        {
            get { return textBox.SelectedText; }
            set { textBox.SelectedText = value; }
        }
        public int SelectionStart
        {
            get { return textBox.SelectionStart; }
        }

        public int SelectionLength
        {
            get { return textBox.SelectionLength; }
        }

        public int MaxLength
        {
            get { return textBox.MaxLength; }
        }

        /// <summary>
        /// Always reports false, and assignments are ignored. In HclNameCombo_HotKeyRun this means
        /// only IsEditable decides whether a dialog opens.
        /// </summary>
        public bool IsNumeric
        {
            get { return false; }
            set {  }
        }

        public void Select(int start, int length)
        {
            textBox.Select(start, length);
        }

        public System.Windows.FrameworkElement GetNativeCommandTarget()
        {
            return textBox;
        }

        public void SetSelectedText(string text)
        {
            textBox.SelectedText = text;
        }
        #endregion

        public HclNameCombo() : base()
        {

        }

        bool disposed;
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs only once. Handlers are unregistered before textBox is cleared, because
        /// UnregisterEvent needs the text box reference to detach its key handlers.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                if (menu != null)
                {
                    menu.Dispose();
                    menu = null;
                }

                if (textBox != null)
                    textBox = null;

                HotKeyRun = null;
            }
            
          
            disposed = true;
        }

        /// <summary>
        /// Resolving the text box here rather than in the constructor is needed because the
        /// template part only exists after the template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            InitContextMenu();
        }

        /// <summary>
        /// Runs in two modes. With isOpen false (from OnApplyTemplate) it wires the text box and
        /// attaches the native menu. With isOpen true (from ContextMenuOpening) it recreates the
        /// menu once through CreateMenu(menu) and makes this control its target. If no
        /// PART_EditableTextBox exists, nothing is hooked.
        /// </summary>
        private void InitContextMenu(bool isOpen = false)
        {
            if (!isOpen)
            {
                textBox = Template.FindName("PART_EditableTextBox", this) as TextBox;
                if (textBox == null)
                    return;

                textBox.PreviewKeyDown += textBox_PreviewKeyDown;
                textBox.PreviewKeyUp += textBox_PreviewKeyUp;

                ContextMenuOpening += HclNameCombo_ContextMenuOpening;
                HotKeyRun += HclNameCombo_HotKeyRun;

                // When EditExt has not started, both menu and the text box's context menu are left
                // null.
                menu = EditExt.Instance.IsStarted ? EditExt.Instance.CreateMenu() : null;
                textBox.ContextMenu = menu != null ? (System.Windows.Controls.ContextMenu)menu.GetImpl() : null;
            }
            else
            {
                if (!isInitMenu)
                {
                    menu = EditExt.Instance.IsStarted ? EditExt.Instance.CreateMenu(menu) : null;
                    // isInitMenu stays false here, so the next opening retries once EditExt has
                    // started.
                    if (menu == null)
                        return;

                    menu.ContextMenuableTarget = this;

                    isInitMenu = true;
                }

            }
        
        }

        private void HclNameCombo_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            InitContextMenu(true);

            // menu is passed by ref, so this call may replace the field's value.
            EditExt.Instance.ChangeMenuMode(this, ref menu, ContextMenuStyle.ShowMenu);
        }

        private void HclNameCombo_HotKeyRun(object sender, Talretec.Controls.Native.EditExtEventArgs e)
        {
            // Nothing opens while the combo is not editable.
            if (!IsEditable || IsNumeric)
                return;

            switch (e.EventType)
            {
                case EditExtEventType.Symbol:
                    EditExt.Instance.DoSymbolDlg(this);
                    break;

                case EditExtEventType.HanjaInput:
                    EditExt.Instance.DoHanjaDlg(this);
                    break;

                case EditExtEventType.HanjaBusu:
                    EditExt.Instance.DoHanjaBusuDlg(this);
                    break;

                case EditExtEventType.HanjaMean:
                    EditExt.Instance.DoHanjaMeanDlg(this);
                    break;
            }
        }

        private void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is TextBox))
                return;

            Key key = e.Key;

            // The JunjaMode toggle flips the FullShape flag of the current IME conversion mode. It
            // marks the event handled but does not return, so the key still goes through the
            // hotkey checks below.
            if (e.GetRealKey() == Key.JunjaMode && InputMethod.Current != null)
            {
                if (InputMethod.Current.ImeConversionMode.HasFlag(ImeConversionModeValues.FullShape))
                    InputMethod.Current.ImeConversionMode &= ~ImeConversionModeValues.FullShape;
                else
                    InputMethod.Current.ImeConversionMode |= ImeConversionModeValues.FullShape;

                e.Handled = true;
            }

            Key checkKey = key; 

            // For IME-processed keys the real key is taken from ImeProcessedKey for the hotkey
            // check. Modifier tracking below still uses the original key.
            if (key == Key.ImeProcessed)
            {
                // The Hanja key is replaced by a synthesized F9 press and release through
                // keybd_event. That F9 comes back through this handler later and, because
                // hanjaToF9 is set, DoHotKey raises HanjaInput.
                if (e.ImeProcessedKey == Key.HanjaMode)
                {
                    hanjaToF9 = true;
                    NativeMethods.keybd_event((byte)KeyInterop.VirtualKeyFromKey(Key.F9), 0, NativeMethods.KEYEVENTF_EXTENDEDKEY, (UIntPtr)0);
                    NativeMethods.keybd_event((byte)KeyInterop.VirtualKeyFromKey(Key.F9), 0, NativeMethods.KEYEVENTF_EXTENDEDKEY | NativeMethods.KEYEVENTF_KEYUP, (UIntPtr)0);

                    e.Handled = true;
                    return;
                }
                checkKey = e.ImeProcessedKey;
            }

            if (key == Key.LeftShift || key == Key.RightShift)
                shiftPressed = true;
            else if (key == Key.LeftCtrl || key == Key.RightCtrl)
            {
                // Ctrl key down returns before DoHotKey and before prevkey is recorded.
                ctrlPressed = true;
                return;
            }
            else
            {
                if (key == Key.LeftAlt || key == Key.RightAlt)
                    altPressed = true;

                // Alt is recorded first, so pressing Alt itself reaches DoHotKey with altPressed
                // already true and never fires a hotkey.
                if (DoHotKey(checkKey))
                {
                    // The modifiers are cleared after a hotkey fires. Otherwise a key-up that the
                    // opened dialog swallows would leave them stuck as pressed for the next key.
                    shiftPressed = false;
                    ctrlPressed = false;
                    altPressed = false;
                    hanjaToF9 = false;

                    e.Handled = true;
                    return;
                }
            }

            prevkey = key;
        }

        /// <summary>
        /// Only clears modifier flags. Key up of any other key is ignored.
        /// </summary>
        private void textBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                shiftPressed = false;
                return;
            }
            else if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                ctrlPressed = false;
                return;
            }
            else if (e.Key == Key.LeftAlt || e.Key == Key.RightAlt)
            {
                altPressed = false;
                return;
            }
        }

        /// <summary>
        /// Removes exactly the handlers that InitContextMenu adds. A null textBox skips only the
        /// key handlers.
        /// </summary>
        private void UnregisterEvent()
        {
            if (textBox != null)
            {
                textBox.PreviewKeyDown -= textBox_PreviewKeyDown;
                textBox.PreviewKeyUp -= textBox_PreviewKeyUp;
            }

            ContextMenuOpening -= HclNameCombo_ContextMenuOpening;
            HotKeyRun -= HclNameCombo_HotKeyRun;
        }

        /// <summary>
        /// Returns true when a hotkey was raised. Example traces: F9 after the IME Hanja key gives
        /// HanjaInput; Ctrl+Shift+F9 gives HanjaMean; Ctrl+F9 gives HanjaBusu; plain F9 gives
        /// HanjaInput; Shift+F9 gives nothing. Ctrl+F10 or Ctrl with Key.System without Shift gives
        /// Symbol, and the Hanja key gives HanjaInput. Held Alt, or no subscriber, blocks them all.
        /// </summary>
        private bool DoHotKey(Key key)
        {
            bool isDo = false;
            if (HotKeyRun == null)
                return isDo;

            if (altPressed)
                return isDo;

            if (key == Key.F9)
            {
                if (hanjaToF9)
                {
                    EditExtEventArgs arg = new EditExtEventArgs(EditExtEventType.HanjaInput);

                    HotKeyRun(this, arg);
                    isDo = true;
                }
                else if (ctrlPressed)
                {
                    if (shiftPressed)
                    {
                        EditExtEventArgs arg = new EditExtEventArgs(EditExtEventType.HanjaMean);

                        HotKeyRun(this, arg);
                        isDo = true;
                    }
                    else
                    {
                        EditExtEventArgs arg = new EditExtEventArgs(EditExtEventType.HanjaBusu);

                        HotKeyRun(this, arg);
                        isDo = true;
                    }
                }
                else if (!shiftPressed)
                {
                    EditExtEventArgs arg = new EditExtEventArgs(EditExtEventType.HanjaInput);

                    HotKeyRun(this, arg);
                    isDo = true;
                }
            }
            else if (key == Key.F10 || key == Key.System)
            {
                if (ctrlPressed && !shiftPressed)
                {
                    EditExtEventArgs arg = new EditExtEventArgs(EditExtEventType.Symbol);

                    HotKeyRun(this, arg);
                    isDo = true;
                }
            }
            else if (key == Key.HanjaMode)
            {
                EditExtEventArgs arg = new EditExtEventArgs(EditExtEventType.HanjaInput);

                HotKeyRun(this, arg);
                isDo = true;
            }

            return isDo;
        }

        #region IContextMenuable 멤버
        /// <summary>
        /// Explicit interface members forward to the ComboBox's own Text and IsEditable, so menu
        /// code edits the combo through the interface.
        /// </summary>
        string IContextMenuable.Text
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        bool IContextMenuable.IsEditable
        {
            get
            {
                return IsEditable;
            }
            set
            {
                IsEditable = value;
            }
        }
        #endregion
    }
}
