/*
 * An editable combo box for quick search that reports the chosen text through Commanding. The
 * typed text is sent when Enter is pressed, and the selected item's text is sent when the
 * drop-down closes with a selection. Dispose drops the handlers, the item source and the engine
 * reference.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 빠른 검색 콤보. Enter를 누르거나 목록에서 고르면 그 글자로 Commanding을 알린다.
    /// </summary>
    public class SearchComboImpl : ComboBox, IDisposable
    {
        private bool disposed = false;

        public SearchComboImpl()
        {
            // Editable so any text can be typed, and built-in text search is off so typing does
            // not jump to or select a matching item.
            this.IsEditable = true;
            this.IsTextSearchEnabled = false;
        }

        /// <summary>
        /// 검색할 글자가 정해졌을 때
        /// </summary>
        public event StringEventHandler Commanding;

        public Engine Engine { get; set; }

        /// <summary>
        /// 편집 칸의 글자를 모두 선택하고 포커스를 준다.
        /// </summary>
        public void SelectAll()
        {
            // PART_EditableTextBox exists only once the template is applied, so before that the
            // combo itself takes focus and nothing is selected.
            TextBox editor = this.GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (editor != null)
            {
                editor.Focus();
                editor.SelectAll();
            }
            else
            {
                this.Focus();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Enter)
            {
                this.RaiseCommanding(this.Text);
                // Marked handled so Enter goes no further once the search text has been reported.
                e.Handled = true;
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            // This runs on every close that leaves a selection, even one where no new item was
            // picked, so the same text can be reported again.
            if (this.SelectedItem != null)
                this.RaiseCommanding(this.SelectedItem.ToString());
        }

        private void RaiseCommanding(string text)
        {
            StringEventHandler handler = this.Commanding;
            if (handler != null)
                handler(this, text);
        }

        public void Dispose()
        {
            // Later calls return at once.
            if (this.disposed)
                return;
            this.disposed = true;
            this.Commanding = null;
            this.ItemsSource = null;
            this.Engine = null;
        }
    }
}
