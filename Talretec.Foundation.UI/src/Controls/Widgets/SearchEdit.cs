/*
 * Turns an Edit into a type-ahead search box for a ListView. Each text change selects the first
 * row whose first column matches the typed text, as judged by EditExt, and scrolls to it after
 * input is processed. While focus stays in the box, Up and Down move the list selection, and Tab
 * without Shift hands focus to the list item. SyncWithTalretecIME separately sets up input-method
 * state on an element, once per instance.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls.Native;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    public class SearchEdit : Edit
    {
        ListView listControlRef = null;
        ListViewImpl listImplRef = null;
        bool disposed = false;
        bool isInitIME = false;

        public SearchEdit(Engine engine, ListView listView)
            : base(engine)
        {
            this.listControlRef = listView;
            // The direct cast throws if the list's native element is not a ListViewImpl. All key
            // and text handlers work on this reference rather than on the widget.
            this.listImplRef = (ListViewImpl)listView.GetNativeImpl();

            this.GetImpl().TextChanged += SearchEdit_TextChanged;
            this.GetImpl().GotKeyboardFocus += SearchEdit_GotKeyboardFocus;
            this.KeyDown += SearchEdit_KeyDown;
            this.PreviewKeyDown += SearchEdit_PreviewKeyDown;

            this.HintText = engine.StringManager.GetString("IDS_SEARCH_TEXT");
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                // Clearing the reference makes the key handlers return early and keeps the
                // deferred scroll from acting after disposal.
                this.listImplRef = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// 등록한 이벤트를 해제한다.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.GetImpl() != null)
            {
                this.GetImpl().TextChanged -= SearchEdit_TextChanged;
                this.GetImpl().GotKeyboardFocus -= SearchEdit_GotKeyboardFocus;
            }

            this.PreviewKeyDown -= SearchEdit_PreviewKeyDown;
            this.KeyDown -= SearchEdit_KeyDown;
        }


        private void SearchEdit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this.listImplRef == null)
                return;

            // Key Up arrow, Key Down arrow는 listView를 선택후 원상복구할때 조정 하도록 한다.
            if (e.Key == Key.Up && 0 < this.listImplRef.SelectedIndex)
            {
                // Up moves only while the index is above 0, and Down only while it is below the
                // last row. With 5 rows, index 4 ignores Down. With nothing selected (-1), Up is
                // ignored and Down selects row 0. Marking the key handled keeps the edit box from
                // also acting on it.
                this.listImplRef.SelectedIndex--;
                this.listImplRef.ScrollToSelectedItem();
                e.Handled = true;
            }
            else if (e.Key == Key.Down && this.listImplRef.SelectedIndex < this.listImplRef.DataTable.Rows.Count - 1)
            {
                this.listImplRef.SelectedIndex++;
                this.listImplRef.ScrollToSelectedItem();
                e.Handled = true;
            }
        }

        private void SearchEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.listImplRef == null)
                return;

            // Tab 누르면 리스트 탭으로 이동하도록 
            if (e.Key == Key.Tab && Keyboard.Modifiers != ModifierKeys.Shift)
            {
                // Any Tab whose modifiers are not exactly Shift moves focus into the list, while
                // Shift+Tab alone keeps normal backward navigation. Handling the key stops the
                // usual focus move.
                this.listImplRef.SetItemFocus();
                e.Handled = true;
            }
        }

        private void SearchEdit_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        private void SearchEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Emptying the box leaves the current list selection as it is.
            if (string.IsNullOrEmpty(this.Text) == true)
                return;

            int newIndex = -1;

            // Rows are scanned in order, stopping at the first row whose column 0, cast to string,
            // passes IsTypingPrefix against the current text.
            for (int i = 0; i < this.listImplRef.DataTable.Rows.Count; i++)
            {
                if (EditExt.Instance.IsTypingPrefix((string)this.listImplRef.DataTable.Rows[i][0], this.Text) == true)
                {
                    newIndex = i;
                    break;
                }
            }

            // When nothing matches, newIndex stays -1 and the selection is left unchanged.
            if (newIndex != -1)
            {
                // 검색 결과가 있으면
                if (this.listImplRef != null)
                {
                    this.listImplRef.SelectedIndex = newIndex;

                    // 선택된 아이템이 포커스를 받을 수 있는 시점까지 ScrollToSelectedItem() 동작을 지연하는 방식입니다.
                    // 포커스를 받기전에 Scroll을 이동하면 스크롤이 동작하지 않을 수 있는 상황을 방지합니다.
                    // 값을 입력할 때 마다 동작하므로 성능상 이슈는 없을것임.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                        new Action(() =>
                        {
                            // The reference is checked again because the queued action can run
                            // after Dispose has cleared it.
                            if (this.listImplRef != null)
                                this.listImplRef.ScrollToSelectedItem();
                        }));
                }
            }
        }

        public void SyncWithTalretecIME(DependencyObject element)
        {
            if (element == null)
                return;

            // The setup runs once per instance. The flag is set only at the end of a full setup,
            // so every early return lets a later call try again.
            if (this.isInitIME == true)
                return;

            int langid = EditExt.Instance.GetHimLang();
            if (0 < langid)
            {
                System.Globalization.CultureInfo cultureInfo = null;
                if (langid == 0x400)
                {
                    // For this one value, only the current input method's conversion mode is
                    // changed, not the element, and the flag stays false.
                    InputMethod.Current.ImeConversionMode = ImeConversionModeValues.Symbol;
                    return;
                }
                else
                {
                    try
                    {
                        // The id is read as a Windows locale identifier. An unknown one ends the
                        // call with nothing changed.
                        cultureInfo = new CultureInfo(langid);
                    }
                    catch (CultureNotFoundException)
                    {
                        return;
                    }

                    // Korean maps to native conversion, US English to alphanumeric, and every
                    // other culture to DoNotCare.
                    if (cultureInfo.Name == "ko-KR")
                    {
                        InputMethod.SetPreferredImeConversionMode(element, ImeConversionModeValues.Native);
                    }
                    else if (cultureInfo.Name == "en-US")
                    {
                        InputMethod.SetPreferredImeConversionMode(element, ImeConversionModeValues.Alphanumeric);
                    }
                    else
                    {
                        InputMethod.SetPreferredImeConversionMode(element, ImeConversionModeValues.DoNotCare);
                    }
                }
                
                // This runs only after a culture was resolved. It sets the element's input
                // language, enables the IME and turns it on, then sets the flag that blocks later
                // calls.
                InputLanguageManager.SetInputLanguage(element, cultureInfo);
                InputMethod.SetIsInputMethodEnabled(element, true);
                InputMethod.SetPreferredImeState(element, InputMethodState.On);
                this.isInitIME = true;
            }
        }
    }
}
