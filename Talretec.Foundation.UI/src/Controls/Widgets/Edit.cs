/*
 * Wraps an EditImpl text box created on first use and turns typing into commits. Enter in a
 * single-line box, or loss of keyboard focus, calls Commit, which runs the command and raises
 * Commanding only when the text differs from committedText. Assigning Text from code updates
 * committedText under IsEventLock, so that text is never committed as a user change. Typed
 * characters are filtered by IsNumeric and IsAlphanumeric before they reach the box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A text box. Commanding (and the command) runs when the user commits a changed text with
    /// Enter or by leaving the box.
    /// </summary>
    public class Edit : CommandingWidget, ITalretecTextEditable
    {
        private EditImpl impl;
        /// <summary>
        /// The last text committed or set from code; it starts empty like the box, so leaving an
        /// untouched box commits nothing.
        /// </summary>
        private string committedText = string.Empty;
        private bool disposed;

        public Edit(Engine engine)
            : base(engine)
        {
        }

        #region Properties

        public string Text
        {
            get { return GetImpl().Text; }
            set
            {
                IsEventLock = true;
                GetImpl().Text = value ?? string.Empty;
                // Reads back the box text, so a null value is recorded as empty and the next
                // commit compares like with like.
                this.committedText = GetImpl().Text;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// The text of the edit.
        /// </summary>
        public string Caption
        {
            get { return this.Text; }
        }

        /// <summary>
        /// Grey text shown while the box is empty.
        /// </summary>
        public string HintText
        {
            get { return GetImpl().EmptyText; }
            set { GetImpl().EmptyText = value; }
        }

        public bool IsEditable
        {
            get { return !GetImpl().IsReadOnly; }
            // Editable is the inverse of the box's read-only flag.
            set { GetImpl().IsReadOnly = !value; }
        }

        public bool Multiline
        {
            get { return GetImpl().AcceptsReturn; }
            set
            {
                // A multiline box takes Enter as a new line, wraps and scrolls vertically; Enter
                // then no longer commits, so only losing focus does.
                GetImpl().AcceptsReturn = value;
                GetImpl().TextWrapping = value ? TextWrapping.Wrap : TextWrapping.NoWrap;
                GetImpl().VerticalScrollBarVisibility = value ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden;
            }
        }

        /// <summary>
        /// Only digits can be typed.
        /// </summary>
        public bool IsNumeric { get; set; }

        /// <summary>
        /// Only letters and digits can be typed.
        /// </summary>
        public bool IsAlphanumeric { get; set; }

        public int MaxLength
        {
            get { return GetImpl().MaxLength; }
            set { GetImpl().MaxLength = value; }
        }

        /// <summary>
        /// The width the box takes when the layout gives it no width of its own.
        /// </summary>
        public double DefaultWidth
        {
            get { return GetImpl().MinWidth; }
            // Stored as the box's minimum width, so the layout can widen the box but not shrink it
            // below this.
            set { GetImpl().MinWidth = value; }
        }

        public TextAlignment TextAlign
        {
            get { return GetImpl().TextAlignment; }
            set { GetImpl().TextAlignment = value; }
        }

        #endregion

        #region Events

        public event TextChangedEventHandler TextChanged
        {
            add { GetImpl().TextChanged += value; }
            remove { GetImpl().TextChanged -= value; }
        }

        /// <summary>
        /// The text of the box changed, by the user or by code.
        /// </summary>
        public event TextChangedEventHandler InnerTextChanged
        {
            // Attaches to the same event as TextChanged, so both hear changes made by code and by
            // the user.
            add { GetImpl().TextChanged += value; }
            remove { GetImpl().TextChanged -= value; }
        }

        public event KeyEventHandler PreviewKeyDown
        {
            add { GetImpl().PreviewKeyDown += value; }
            remove { GetImpl().PreviewKeyDown -= value; }
        }

        public event KeyEventHandler KeyDown
        {
            add { GetImpl().KeyDown += value; }
            remove { GetImpl().KeyDown -= value; }
        }

        public event RoutedEventHandler GotFocus
        {
            add { GetImpl().GotFocus += value; }
            remove { GetImpl().GotFocus -= value; }
        }

        public event RoutedEventHandler LostFocus
        {
            add { GetImpl().LostFocus += value; }
            remove { GetImpl().LostFocus -= value; }
        }

        #endregion

        #region Methods

        public void SelectAll()
        {
            GetImpl().SelectAll();
        }

        public void Select(int start, int length)
        {
            GetImpl().Select(start, length);
        }

        public int SelectionStart
        {
            get { return GetImpl().SelectionStart; }
            set { GetImpl().SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return GetImpl().SelectionLength; }
            set { GetImpl().SelectionLength = value; }
        }

        public string SelectedText
        {
            get { return GetImpl().SelectedText; }
            set { GetImpl().SelectedText = value ?? string.Empty; }
        }

        public int CaretIndex
        {
            get { return GetImpl().CaretIndex; }
            set { GetImpl().CaretIndex = value; }
        }

        public bool IsFocused
        {
            // True also when focus is on an element inside the box.
            get { return GetImpl().IsKeyboardFocusWithin; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.impl != null)
            {
                this.impl.KeyDown -= impl_KeyDown;
                this.impl.LostKeyboardFocus -= impl_LostKeyboardFocus;
                this.impl.PreviewTextInput -= impl_PreviewTextInput;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        protected EditImpl GetImpl()
        {
            if (this.impl == null)
            {
                // Handlers are hooked once here and unhooked in Dispose.
                this.impl = new EditImpl();
                this.impl.KeyDown += impl_KeyDown;
                this.impl.LostKeyboardFocus += impl_LostKeyboardFocus;
                this.impl.PreviewTextInput += impl_PreviewTextInput;
            }
            return this.impl;
        }

        #endregion

        #region Private

        private void impl_KeyDown(object sender, KeyEventArgs e)
        {
            // In a single-line box Enter commits; in a multiline one it only adds a line.
            if (e.Key == Key.Enter && !Multiline)
            {
                Commit();
            }
        }

        private void impl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Leaving the box commits; with no change since the last commit this does nothing.
            Commit();
        }

        private void impl_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            foreach (char c in e.Text)
            {
                // One bad character refuses the whole input: with IsNumeric, "4a" is refused
                // entirely. With both flags set only digits pass.
                if ((IsNumeric && !char.IsDigit(c)) || (IsAlphanumeric && !char.IsLetterOrDigit(c)))
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Runs the command and raises Commanding once per changed text.
        /// </summary>
        private void Commit()
        {
            // With committedText "abc", pressing Enter on "abcd" commits once; leaving the box
            // afterwards finds equal texts and returns.
            if (IsEventLock || GetImpl().Text == this.committedText) return;
            // Recorded before the command runs, so a commit raised again while it runs, such as by
            // a focus change, finds the text unchanged.
            this.committedText = GetImpl().Text;

            OnCommanding();
        }

        #endregion
    }
}
