/*
 * Hosts one content element and hides it while the host is narrower or shorter than 50, showing it
 * again once both sizes reach 50. The SizeChanged subscription made in the constructor stays until
 * Dispose removes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native {
    internal sealed class DocumentSpaceImpl : ContentControl, IDisposable {
        private bool disposed = false;

        /// <summary>
        /// Registers this type as its own default style key, so a theme style targeting
        /// DocumentSpaceImpl is used instead of the ContentControl style.
        /// </summary>
        static DocumentSpaceImpl() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentSpaceImpl), new FrameworkPropertyMetadata(typeof(DocumentSpaceImpl)));
        }

        public DocumentSpaceImpl() {
            this.SizeChanged += this_SizeChanged;
        }
        
        #region IDiposable Impl

        public void Dispose() {
            Dispose(true);
        }

        private void Dispose(bool disposing) {
            // A second Dispose call returns here, so the handler is removed only once.
            if (disposed == true) {
                return;
            }
            if (disposing == true) {
                UnregisterEvent();
            }
            disposed = true;
        }

        #endregion

        #region UnregisterEvent

        private void UnregisterEvent() {
            this.SizeChanged -= this_SizeChanged;
        }

        #endregion

        private void this_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e) {
            if (this.Content != null&&this.Content is UIElement) {
                // Example: at 40 by 300 the content is hidden, and at 50 by 50 it is visible.
                // Content that is not a UIElement is left as it is.
                if (this.ActualWidth < 50 || this.ActualHeight < 50) {
                    (this.Content as UIElement).Visibility = Visibility.Hidden;
                } else {
                    (this.Content as UIElement).Visibility = Visibility.Visible;
                }
            }
        }
    }
}
