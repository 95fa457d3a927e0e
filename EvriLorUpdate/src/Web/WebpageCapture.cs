/*
 * Renders a URL into an image off screen. A temporary WebBrowser navigates to the URL, and once
 * its document is complete it is resized and drawn into a Bitmap of the requested size.
 * GetImageFromURL converts that Bitmap to a WPF BitmapSource through a GDI handle and frees both.
 * It returns null when loading fails, throws or does not finish in time.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EvriLor.Update.Web
{
    class WebpageCapture
    {
        /// <summary>
        /// 화면 이미지를 가져옵니다.
        /// </summary>
        /// <param name="url">이미지로 변환할 URL</param>
        /// <returns>화면에 표시된 페이지를 캡쳐한 Bitmap 객체</returns>
        public static System.Windows.Media.Imaging.BitmapSource GetImageFromURL(string url, int width, int height)
        {
            System.Drawing.Bitmap bitmap = _GetImageFromURL(url,  width, height);

            if (bitmap == null)
                return null;

            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                // Int32Rect.Empty converts the whole bitmap.
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()); ;
            }
            finally
            {
                // GetHbitmap creates a GDI copy that must be freed with DeleteObject; the managed
                // bitmap is disposed as well.
                DeleteObject(hBitmap);
                bitmap.Dispose();
            }
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        private static System.Drawing.Bitmap _GetImageFromURL(string URL, int width, int height)
        {
            using (WebBrowser captureBrowser = new WebBrowser())
            {
                captureBrowser.ScrollBarsEnabled = false;
                captureBrowser.TabStop = false;


                try
                {
                    System.Drawing.Bitmap Result = null;

                    captureBrowser.DocumentCompleted += delegate(Object sender, WebBrowserDocumentCompletedEventArgs e)
                    {
                        // DocumentCompleted can fire more than once, for example for frames, so
                        // only a fully complete browser is drawn.
                        if (captureBrowser.ReadyState != WebBrowserReadyState.Complete)
                        {
                            return;
                        }

                        System.Drawing.Size size = new System.Drawing.Size(width, height);
                        // The browser is resized to the requested size before drawing, so the
                        // bitmap holds the page laid out at that size.
                        captureBrowser.Size = size;

                        Result = new System.Drawing.Bitmap(size.Width, size.Height);
                        captureBrowser.DrawToBitmap(Result, new System.Drawing.Rectangle(System.Drawing.Point.Empty, size));

                    };

                    captureBrowser.Navigate(URL);

                    // Blocks the caller by pumping messages until the capture runs, or gives up
                    // (null) when the page has not finished loading in 30 seconds. Other UI
                    // events can be handled during the wait.
                    DateTime deadline = DateTime.UtcNow.AddSeconds(30);
                    while (Result == null && DateTime.UtcNow < deadline)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }

                    return Result;
                }
                catch (Exception)
                {
                    // Any exception during navigation or drawing yields null, and the using block
                    // still disposes the browser.
                    return null;
                }
            }
        }
    }
}
