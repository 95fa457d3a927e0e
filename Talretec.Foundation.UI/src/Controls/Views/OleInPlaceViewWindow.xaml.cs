namespace Talretec.Controls.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;

    /// <summary>
    /// <para>OleInPlaceViewWindow</para>
    /// <para>The window to arrange the in-place Document component.</para>
    /// </summary>
    public partial class OleInPlaceViewWindow : Window, IDisposable
    {
        #region = Ctor =
        /// <summary>
        /// Initializes a new instance of the <see cref="OleInPlaceViewWindow"/> class.
        /// </summary>
        public OleInPlaceViewWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region = Window handle =
        private IntPtr windowHandle = IntPtr.Zero;
        /// <summary>
        /// Window handle.
        /// </summary>
        /// <returns>Window handle.</returns>
        public IntPtr GetWindowHandle()
        {
            // The handle is cached once it is nonzero. Before the window's source exists it reads
            // as zero and is looked up again on the next call.
            if (this.windowHandle == IntPtr.Zero)
            {
                var hih = new WindowInteropHelper(this);
                if (hih != null)
                {
                    this.windowHandle = hih.Handle;
                }
            }
            return this.windowHandle;
        }
        #endregion

        #region = SetUIElement =
        /// <summary>
        /// Set UIElement.
        /// </summary>
        /// <param name="docTabImpl">Document tab impl.</param>
        public void SetUIElement(FrameworkElement docTabImpl)
        {
            if (docTabImpl != null)
            {
                // Adds the element without clearing, so repeated calls stack elements.
                // GetUIElement returns only the first.
                DocGrid.Children.Add(docTabImpl);
            }
            else
            {
                // Passing null removes all hosted elements.
                DocGrid.Children.Clear();
            }
        }
        #endregion

        #region = GetUIElement =
        /// <summary>
        /// Get UIElement.
        /// </summary>
        /// <returns>UIElement.</returns>
        public FrameworkElement GetUIElement()
        {
            if (DocGrid.Children.Count == 0)
            {
                return null;
            }
            return DocGrid.Children[0] as FrameworkElement;
        }
        #endregion

        #region = Dispose =
        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // Clears the cache and detaches the hosted elements. The window itself is not closed.
            this.windowHandle = IntPtr.Zero;
            DocGrid.Children.Clear();
        }
        #endregion
    }
}
