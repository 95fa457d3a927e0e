/*
 * A WPF user control that holds the native equation editor view: the constructor puts an
 * EqEditorViewHost into PART_HostingView, Loaded gives it focus, and Dispose detaches the Loaded
 * handler and disposes the host.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace EqEditor.View
{
    public partial class EqEditorView : UserControl, IDisposable     
    {
        private EqEditorViewHost viewHost;

        private bool disposed = false;

        public EqEditorView()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;

            viewHost = new EqEditorViewHost();
            if (viewHost != null)
            {
                PART_HostingView.Content = viewHost;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// The disposed flag makes repeated Dispose calls do nothing; the host is released and set
        /// to null only on the first.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                if (viewHost != null)
                {
                    viewHost.Dispose();
                    viewHost = null;
                }
            }
            disposed = true;
        }

        private void UnregisterEvent()
        {
            this.Loaded -= this.OnLoaded;
        }

        /// <summary>
        /// Focusing the host on load passes keyboard focus on to the native view through the host's
        /// keyboard-focus handler.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (viewHost != null)
            {
                viewHost.Focus();
            }
        }

        public void FocusViewHost()
        {
            viewHost.Focus();
        }
    }
}
