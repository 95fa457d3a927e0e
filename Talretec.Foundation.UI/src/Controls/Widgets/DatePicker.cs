/*
 * Wraps a WPF DatePicker created on first use, showing the long date format by default. A date the
 * user picks raises SelectedDateChanged, whose handler runs the command and then Commanding. A
 * date set through SelectedDate holds IsEventLock, so the handler returns without either.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A date box with a calendar drop-down; picking a date runs the command and raises Commanding.
    /// </summary>
    public class DatePicker : Widget
    {
        private System.Windows.Controls.DatePicker impl;
        private EventHandler commanding;
        private bool disposed;

        public DatePicker(Engine engine)
            : base(engine)
        {
            // Long format is the default; the setter goes through GetImpl, so the native picker
            // and its handler exist from construction.
            this.IsConvertDateFormat = true;
        }

        public DateTime? SelectedDate
        {
            get { return GetImpl().SelectedDate; }
            // The lock is held only during the assignment, so the change event it raises is
            // ignored.
            set { IsEventLock = true; GetImpl().SelectedDate = value; IsEventLock = false; }
        }

        /// <summary>
        /// Shows the date in the long form of the user's culture instead of the short one.
        /// </summary>
        public bool IsConvertDateFormat
        {
            get { return GetImpl().SelectedDateFormat == DatePickerFormat.Long; }
            set { GetImpl().SelectedDateFormat = value ? DatePickerFormat.Long : DatePickerFormat.Short; }
        }

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        public System.Windows.Controls.DatePicker GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new System.Windows.Controls.DatePicker();
                this.impl.SelectedDateChanged += impl_SelectedDateChanged;
            }
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            // Handlers are unhooked and Commanding listeners dropped only when the picker was
            // created; repeat calls return at the flag.
            if (disposing && this.impl != null)
            {
                this.impl.SelectedDateChanged -= impl_SelectedDateChanged;
                this.commanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void impl_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.IsEventLock) return;
            // Runs the command before listeners hear of the change.
            RunCommand();
            if (this.commanding != null) this.commanding(this, EventArgs.Empty);
        }
    }
}
