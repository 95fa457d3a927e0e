/*
 * Shows a web page inside a WPF user control by floating a borderless Windows Forms window that
 * hosts a WebBrowser over a placeholder element. UpdateBrowser checks that the URI answers an HTTP
 * request, captures a preview image of the page and passes the URI to WebBrowserOverlayWF, which
 * is created on the first OnApplyTemplate and needs the placeholder to already sit in a Window.
 * Visible swaps the preview for the live overlay or an error panel. Hide copies the overlay back
 * into the preview before hiding it. The overlay follows owner moves and placeholder resizes,
 * converting positions to device pixels and screen coordinates.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Drawing.Imaging;


namespace EvriLor.Update.Web
{
    /// <summary>
    /// UpdateBrowser.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UpdateBrowser : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created on the first OnApplyTemplate call. It stays null until then, so the null checks
        /// in Initialize, Visible and Hide are needed.
        /// </summary>
        private WebBrowserOverlayWF m_webOverlayWF;
        /// <summary>
        /// Preview taken during Initialize; it reaches PreviewImage only in OnApplyTemplate.
        /// </summary>
        private System.Windows.Media.ImageSource m_captureIamge;
        /// <summary>
        /// URI last accepted by CheckUri; it also lets CheckUri skip the request when the same URI
        /// comes again.
        /// </summary>
        private Uri m_navigateUri;
        /// <summary>
        /// Set only when Initialize gets a null URI, which includes a string that TryCreate
        /// rejects. A URI that fails CheckUri returns false but leaves this flag unchanged. Visible
        /// reads it to choose the error panel.
        /// </summary>
        private bool m_errorOccured = false;

        public UpdateBrowser()
        {
            InitializeComponent();
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The overlay is built once. If Initialize has already stored a URI, navigation starts
            // here; otherwise Initialize navigates when it runs later.
            if (m_webOverlayWF == null)
            {
                m_webOverlayWF = new WebBrowserOverlayWF(_webBrowserPlacementTarget);
                if (m_navigateUri != null)
                    m_webOverlayWF.SetUri(m_navigateUri);
            }

            // The type test doubles as a null check, since the field stays null until a capture
            // succeeds.
            if (m_captureIamge is System.Windows.Media.ImageSource)
            {
                PreviewImage.Source = m_captureIamge;
            }
        }

        public Boolean Initialize(string uriPath)
        {
            Uri uri = null;
            // On failure TryCreate leaves uri null, which the overload below treats as an error.
            // Relative strings fail too, because only absolute URIs are accepted.
            Uri.TryCreate(uriPath, UriKind.Absolute, out uri);
            return Initialize(uri);
        }

        public Boolean Initialize(Uri uri)
        {
            if (uri == null)
            {
                m_errorOccured = true;
                return false;
            }

            if (CheckUri(uri))
            {
                m_navigateUri = uri;
                
                // The capture runs on the UI thread, because WebpageCapture creates a WebBrowser
                // control and pumps messages until the page has been drawn, for at most 30
                // seconds.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    m_captureIamge = WebpageCapture.GetImageFromURL(uri.AbsoluteUri, (int)this.Width, (int)this.Height);
                }));
                

                // Navigates now only if the overlay already exists; otherwise OnApplyTemplate does
                // it.
                if (m_webOverlayWF != null && m_navigateUri != null)
                    m_webOverlayWF.SetUri(m_navigateUri);
                return true;
            }

            return false;
        }

        private Boolean CheckUri(Uri uri)
        {
            // A URI equal to the one already accepted passes without a new request.
            if (m_navigateUri != null && m_navigateUri.Equals(uri))
            {
                return true;
            }

            Boolean isConnected = false;

            // Needs an available network interface and a response to a real request. WebRequest
            // throws for error statuses such as 404 and for connection failures, and the catch
            // turns these into false.
            if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() && (uri != null))
            {
                System.Net.HttpWebResponse response = null;
                try
                {
                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri);
                    if (request != null)
                    {
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                        if (response != null)
                        {
                            isConnected = true;
                        }
                    }
                }
                catch(Exception)
                {
                    
                }
                finally
                {
                    // The response is closed on every path so its connection is released.
                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }
                }
            }
              
            return isConnected;
        }

        /// <summary>
        /// After a successful Initialize, shows the placeholder and the overlay; after a null URI,
        /// shows the error panel instead. The preview is hidden either way.
        /// </summary>
        public void Visible()
        {
            if (m_errorOccured == false)
            {
                _webBrowserPlacementTarget.Visibility = System.Windows.Visibility.Visible;

                if (m_webOverlayWF != null)
                    m_webOverlayWF.VisibleShow();
            }
            else
            {
                WebpageErrorOccured.Visibility = System.Windows.Visibility.Visible;
            }
            PreviewImage.Visibility = System.Windows.Visibility.Hidden;
        }

        public void Hide()
        {
            // The copy is taken before VisibleHide below. It reads screen pixels, so once the form
            // is hidden it would copy whatever lies beneath it.
            System.Windows.Media.ImageSource image = m_webOverlayWF != null ? m_webOverlayWF.GetCurrentScreenImage() : null;
            if (image is System.Windows.Media.ImageSource )
            {
                PreviewImage.Source = image;
                PreviewImage.Visibility = System.Windows.Visibility.Visible;
            }
            
            WebpageErrorOccured.Visibility = System.Windows.Visibility.Collapsed;
            _webBrowserPlacementTarget.Visibility = System.Windows.Visibility.Collapsed;

            if (m_webOverlayWF != null)
                m_webOverlayWF.VisibleHide();
        }
    }

    /// <summary>
    /// Keeps a borderless, non-activating Windows Forms form with a docked WebBrowser placed over a
    /// WPF element. The form is shown once as a window owned by the WPF window, then toggled by
    /// VisibleShow and VisibleHide. VisibleHide sets its opacity to 0, and only _VisibleWebBrowser
    /// raises it to 1.
    /// </summary>
    class WebBrowserOverlayWF
    {

        System.Windows.Forms.WebBrowser _wb = new System.Windows.Forms.WebBrowser();

        Window _owner;

        FrameworkElement _placementTarget;
        

        //WF 렌더링용 폼
        Form_WithoutActivation _form;

        public WebBrowserOverlayWF(FrameworkElement placementTarget)
        {
            _placementTarget = placementTarget;


            // When the target is not yet in a Window, nothing below runs and _form stays null.
            Window owner = Window.GetWindow(placementTarget);
            if (owner != null)
            {
                _owner = owner;

                _form = new Form_WithoutActivation();
                _form.Opacity = owner.Opacity;
                _form.ShowInTaskbar = false;
                _form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

                // Mirrors the form's layout when the WPF owner is right-to-left.
                if (_owner.FlowDirection == System.Windows.FlowDirection.RightToLeft)
                {
                    _form.RightToLeftLayout = true;
                    _form.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                }

                _wb.Dock = System.Windows.Forms.DockStyle.Fill;
                _wb.ScrollBarsEnabled = false;
                _form.Controls.Add(_wb);
                // Keeps the form over the target when the owner moves or the target resizes;
                // Reposition skips these while the form is hidden.
                owner.LocationChanged += (a, b) => OnSizeLocationChanged();
                _placementTarget.SizeChanged += (a, b) => OnSizeLocationChanged();


                _wb.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(_wb_DocumentCompleted);

                // Showing the form as an owned window needs the owner's HWND, which exists once
                // the window is visible or after SourceInitialized.
                if (owner.IsVisible)
                {
                    InitialShow();
                }
                else
                {
                    owner.SourceInitialized += (a, b) =>
                        {
                            InitialShow();
                        };
                }
                // Starts hidden and transparent; VisibleShow brings it back.
                VisibleHide();
                
                
            }
        }

        public void SetUri(Uri uri)
        {
            _wb.Navigate(uri);
        }

        /// <summary>
        /// Set on the first DocumentCompleted and never reset, so later navigations do not make the
        /// page transparent again.
        /// </summary>
        bool m_webDocumentCompleted = false;
        /// <summary>
        /// True once the form has been made opaque; GetCurrentScreenImage returns null before that.
        /// </summary>
        bool m_actived;
        
        void _wb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            m_webDocumentCompleted = true;

            _VisibleWebBrowser();
        }

        /// <summary>
        /// Needs both a loaded document and a visible form. DocumentCompleted and VisibleShow each
        /// call this, so the page becomes opaque whether it finishes loading before or after being
        /// shown.
        /// </summary>
        void _VisibleWebBrowser()
        {
            if (m_webDocumentCompleted == false)
                return;

            if (_form.Visible == false)
                return;

            _form.Opacity = 1.0;

            m_actived = true;
        }

        public void VisibleShow()
        {
            
           // Visible is set before Reposition, because Reposition skips hidden forms.
           _form.Visible = true;
           Reposition();
           _VisibleWebBrowser();
            
        }
        
        public void VisibleHide()
        {
            _form.Opacity = 0.0;
            _form.Visible = false;
        }

        public System.Windows.Media.ImageSource GetCurrentScreenImage()
        {
             if( m_actived == false )
                 return null;

            System.Windows.Int32Rect rect = new System.Windows.Int32Rect();
            // A zero width or height cannot make a Bitmap, so null is returned.
            if ((int)_placementTarget.ActualWidth == 0 || (int)_placementTarget.ActualHeight == 0)
                return null;

            Bitmap printscreen = new Bitmap((int)_placementTarget.ActualWidth, (int)_placementTarget.ActualHeight);

            Graphics graphics = Graphics.FromImage(printscreen);

            // Copies screen pixels starting at the form's top-left corner, in the target's size.
            graphics.CopyFromScreen(new System.Drawing.Point(_form.Left, _form.Top), new System.Drawing.Point(0, 0), new System.Drawing.Size( printscreen.Width, printscreen.Height));
            graphics.Dispose();

            IntPtr hBitmap = printscreen.GetHbitmap();
            try
            {
                // The all-zero rect equals Int32Rect.Empty, so the whole bitmap is converted.
                // GetHbitmap creates a GDI bitmap that the managed side does not free, hence
                // DeleteObject in finally.
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, rect, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                Win32.DeleteObject(hBitmap);
                printscreen.Dispose();
            }
        }

        private void InitialShow()
        {
            System.Windows.Forms.NativeWindow win32Window = new System.Windows.Forms.NativeWindow();
            // Wraps the owner's HWND in a NativeWindow so the form is shown as a window owned by
            // the WPF window, and owned windows stay above their owner. ReleaseHandle then
            // detaches the wrapper without affecting the window.
            win32Window.AssignHandle(((HwndSource)PresentationSource.FromVisual(_owner)).Handle);
            _form.Show(win32Window);
            win32Window.ReleaseHandle();
        }


        private void OnSizeLocationChanged()
        {
            Reposition();
        }

        void Reposition()
        {
            // A hidden form is not moved. It is placed again when it is shown, and on each location
            // or size change while it is visible.
            if (_form.Visible)
            {
                // Target's top-left corner in owner coordinates, in device-independent units.
                System.Windows.Point pt = _placementTarget.TranslatePoint(new System.Windows.Point(), _owner);
                System.Windows.Point ptSize = new System.Windows.Point(_placementTarget.ActualWidth, _placementTarget.ActualHeight);

                // For right-to-left owners, X is mirrored against the owner width and the target
                // width is added.
                if (_owner.FlowDirection == System.Windows.FlowDirection.RightToLeft)
                {
                    pt.X = (int)(_owner.ActualWidth - (pt.X));
                    pt.X = (int)(pt.X + ptSize.X);
                }

                var source = (HwndSource)PresentationSource.FromVisual(_owner);
                var trans = source.CompositionTarget;

                // Converts to device pixels. At 144 DPI the factor is 1.5, so 200 becomes 300.
                pt = trans.TransformToDevice.Transform(pt);
                ptSize = trans.TransformToDevice.Transform(ptSize);

                Win32.POINT p = new Win32.POINT(pt);
                Win32.POINT s = new Win32.POINT(ptSize);

                // ClientToScreen turns the client-area point into the screen coordinates that
                // MoveWindow needs for a top-level form.
                Win32.ClientToScreen(source.Handle, ref p);
                Win32.MoveWindow(_form.Handle, p.X, p.Y, s.X, s.Y, true);
            }
        }




        class Win32
        {
            public struct POINT
            { 
                public int X;
                public int Y;

                public POINT(int x, int y)
                {
                    X = x;
                    Y = y;
                }

                public POINT(System.Windows.Point pt)
                {
                    // Convert.ToInt32 rounds ties to the nearest even integer: 2.5 gives 2 and 3.5
                    // gives 4.
                    X = Convert.ToInt32(pt.X);
                    Y = Convert.ToInt32(pt.Y);
                }
            }

            [System.Runtime.InteropServices.DllImport("user32.dll")]
            internal static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

            [System.Runtime.InteropServices.DllImport("user32.dll")]
            internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

            [System.Runtime.InteropServices.DllImport("gdi32.dll")]
            internal static extern bool DeleteObject(IntPtr hObject);
        }



        class Form_WithoutActivation : Form
        {
            /// <summary>
            /// Showing the form does not take focus from the WPF window.
            /// </summary>
            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }
        }
    }
}
