using System;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Controls.Widgets
{
    /// <summary>
    /// The list of the office clipboard's items (IDC_Clipboard). It raises Initialized when it
    /// is shown, so that the app registers it with its engine as the clipboard site that fills
    /// it, and Uninitialized when it is taken off the screen or disposed.
    /// </summary>
    public class Clipboard : List
    {
        private bool isInitialized;
        private bool disposed;

        public Clipboard(Engine engine, DataSource dataSource = null)
            : base(engine, dataSource)
        {
            FrameworkElement impl = GetNativeImpl();
            impl.Loaded += impl_Loaded;
            impl.Unloaded += impl_Unloaded;
        }

        /// <summary>
        /// The list came on the screen (the handlers FrameManager.RegisterEventHandler registered
        /// for "IDC_Clipboard" are attached by then).
        /// </summary>
        public event EventHandler Initialized;

        /// <summary>
        /// The list left the screen or is disposed; raised once for each Initialized.
        /// </summary>
        public event EventHandler Uninitialized;

        /// <summary>
        /// Whether the list is between Initialized and Uninitialized.
        /// </summary>
        public bool IsInitialized
        {
            get { return this.isInitialized; }
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                OnUninitialized();
                FrameworkElement impl = GetNativeImpl();
                impl.Loaded -= impl_Loaded;
                impl.Unloaded -= impl_Unloaded;
                this.Initialized = null;
                this.Uninitialized = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void OnInitialized()
        {
            if (this.isInitialized) return;
            this.isInitialized = true;
            if (this.Initialized != null) this.Initialized(this, EventArgs.Empty);
        }

        private void OnUninitialized()
        {
            if (this.isInitialized == false) return;
            this.isInitialized = false;
            if (this.Uninitialized != null) this.Uninitialized(this, EventArgs.Empty);
        }

        private void impl_Loaded(object sender, RoutedEventArgs e)
        {
            OnInitialized();
        }

        private void impl_Unloaded(object sender, RoutedEventArgs e)
        {
            OnUninitialized();
        }
    }
}
