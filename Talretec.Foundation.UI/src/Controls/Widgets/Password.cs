/*
 * Wraps a WPF PasswordBox that is built on first use by any member, including GetNativeImpl. The
 * text, editability and length limit are read and written on that box. Pressing Enter, unless
 * IsEventLock is set, goes through OnCommanding. The KeyDown handler is hooked when the box is
 * created and unhooked in Dispose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A box whose text is hidden. Enter runs the command and raises Commanding.
    /// </summary>
    public class Password : CommandingWidget, ITalretecTextEditable
    {
        private PasswordBox impl;
        private bool disposed;

        public Password(Engine engine)
            : base(engine)
        {
        }

        public string Text
        {
            get { return GetImpl().Password; }
            // A null text becomes empty, so the box is never handed null.
            set { GetImpl().Password = value ?? string.Empty; }
        }

        public bool Editable
        {
            get { return GetImpl().IsHitTestVisible; }
            // Turning off hit testing blocks the mouse and turning off Focusable blocks the
            // keyboard, so a non-editable box takes no input. The getter reads only hit testing.
            set { GetImpl().IsHitTestVisible = value; GetImpl().Focusable = value; }
        }

        public int MaxLength
        {
            get { return GetImpl().MaxLength; }
            set { GetImpl().MaxLength = value; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            // The handler is detached only when the box was ever built. Base cleanup runs either
            // way, and the disposed flag makes a second call return at once.
            if (disposing && this.impl != null)
            {
                this.impl.KeyDown -= impl_KeyDown;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void impl_KeyDown(object sender, KeyEventArgs e)
        {
            // Other keys are left to the box for typing. While IsEventLock is set, Enter does
            // nothing here.
            if (e.Key != Key.Enter || this.IsEventLock) return;
            OnCommanding();
        }

        private PasswordBox GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new PasswordBox();
                // The handler is hooked in the same step that creates the box, so it is attached
                // once per box.
                this.impl.KeyDown += impl_KeyDown;
            }
            return this.impl;
        }
    }
}
