/*
 * Wraps a RichEditImpl as a widget that runs its command when the user leaves it after editing.
 * TextChanged sets a changed flag. When focus is lost with the flag set, the flag is cleared and
 * OnCommanding is called, so the command runs once per editing visit rather than per keystroke.
 * Setting Text replaces the whole document under IsEventLock and clears the flag, so text put in
 * by code never counts as an edit. GetImpl builds the native box on first use, and the other
 * properties pass straight through to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A formatted text box. Leaving it after a change runs the command and raises Commanding.
    /// </summary>
    public class RichEdit : CommandingWidget, ITalretecTextEditable
    {
        private RichEditImpl impl;
        /// <summary>
        /// True from the first user edit until focus leaves or Text is set.
        /// </summary>
        private bool changed;
        private bool disposed;

        public RichEdit(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The accessible name of the box.
        /// </summary>
        public string Caption
        {
            get { return AutomationInfo as string; }
            // The name is kept in AutomationInfo, which the getter reads, and is also set as the
            // native box's automation name; a null name is stored as given but set as an empty
            // name.
            set { AutomationInfo = value; System.Windows.Automation.AutomationProperties.SetName(GetImpl(), value ?? string.Empty); }
        }

        /// <summary>
        /// The plain text of the document.
        /// </summary>
        public string Text
        {
            // Reads the text of every block in the document, so text set as "abc" reads back
            // followed by the paragraph's line break.
            get { return new TextRange(GetImpl().Document.ContentStart, GetImpl().Document.ContentEnd).Text; }
            set
            {
                IsEventLock = true;
                // Any formatting in the old document is lost: the value becomes one plain run in
                // one paragraph.
                GetImpl().Document = new FlowDocument(new Paragraph(new Run(value ?? string.Empty)));
                this.changed = false;
                IsEventLock = false;
            }
        }

        public bool IsEditable
        {
            get { return !GetImpl().IsReadOnly; }
            set { GetImpl().IsReadOnly = !value; }
        }

        public double? DefaultWidth
        {
            // An unset size is NaN in WPF and reads here as null; setting null leaves the current
            // size as it is.
            get { return double.IsNaN(GetImpl().Width) ? (double?)null : GetImpl().Width; }
            set { if (value.HasValue) GetImpl().Width = value.Value; }
        }

        public double? DefaultHeight
        {
            get { return double.IsNaN(GetImpl().Height) ? (double?)null : GetImpl().Height; }
            set { if (value.HasValue) GetImpl().Height = value.Value; }
        }

        public bool IsAcceptsReturn
        {
            get { return GetImpl().AcceptsReturn; }
            set { GetImpl().AcceptsReturn = value; }
        }

        public Color Background
        {
            // A null or non-solid background reads as white.
            get { SolidColorBrush brush = GetImpl().Background as SolidColorBrush; return brush != null ? brush.Color : Colors.White; }
            set { GetImpl().Background = new SolidColorBrush(value); }
        }

        public event TextChangedEventHandler TextChanged
        {
            // Handlers go straight onto the native box, so they also see changes made by the Text
            // setter, which the lock does not hide from them.
            add { GetImpl().TextChanged += value; }
            remove { GetImpl().TextChanged -= value; }
        }

        public event System.Windows.Input.KeyEventHandler PreviewKeyDown
        {
            add { GetImpl().PreviewKeyDown += value; }
            remove { GetImpl().PreviewKeyDown -= value; }
        }

        public bool IsFocused
        {
            get { return GetImpl().IsKeyboardFocusWithin; }
        }

        /// <summary>
        /// The colour of the selected text.
        /// </summary>
        public Brush SelectionColor
        {
            // When the selection mixes colours, the value is not a Brush and this returns null.
            get { return GetImpl().Selection.GetPropertyValue(TextElement.ForegroundProperty) as Brush; }
            set { GetImpl().Selection.ApplyPropertyValue(TextElement.ForegroundProperty, value); }
        }

        public FontFamily FontFamily
        {
            get { return GetImpl().FontFamily; }
            set { GetImpl().FontFamily = value; }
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
                this.impl.TextChanged -= impl_TextChanged;
                this.impl.LostKeyboardFocus -= impl_LostKeyboardFocus;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void impl_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Edits made under the lock, that is by the Text setter, leave the flag unset.
            if (!this.IsEventLock) this.changed = true;
        }

        private void impl_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            if (this.changed == false) return;
            this.changed = false;
            OnCommanding();
        }

        private RichEditImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new RichEditImpl();
                this.impl.TextChanged += impl_TextChanged;
                this.impl.LostKeyboardFocus += impl_LostKeyboardFocus;
            }
            return this.impl;
        }
    }
}
