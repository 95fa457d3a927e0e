/*
 * Implements IHanPhotoAppProperty as callbacks from the photo engine into the frame UI. It reads
 * localized strings and the cursor directory, reports which tool workspace is shown and whether
 * the straighten ruler is being dragged, and writes the image size, pointer position, color and
 * zoom previews into status bar and workspace widgets. A zoom preview copies a region of a
 * caller-supplied device context through GDI into a WPF BitmapSource, round-trips it through a
 * GDI+ Bitmap and assigns it to a PreviewWidget. UI lookups go through the HanPhotoApp singleton,
 * so its frame and engine must already be set up.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using System.Text;
using System.Drawing;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HanPhoto.Control;
using HanPhoto.Loader;
using HanPhotoAppModule;
using HanPhoto.Win32Api;

namespace HanPhoto
{
    class HanPhotoAppProperty : IHanPhotoAppProperty, IDisposable
    {
        /// <summary>
        /// GDI raster operation that makes BitBlt copy source pixels unchanged.
        /// </summary>
        private const int SRCCOPY = 0x00CC0020;

        /// <summary>
        /// Thrown only by CaptureRegion, carrying the requested region in its message.
        /// </summary>
        private class ScreenCaptureException : Exception
        {
            public ScreenCaptureException(string message, Exception innerException)
                : base(message, innerException) { }
            public ScreenCaptureException(string message) : base(message) { }
        }

        /// <summary>
        /// GetActiveWorkspace returns these as ints: Empty is 0, and the others are 1 to 4 in
        /// declaration order.
        /// </summary>
        public enum WorkspaceType
        {
            Empty = 0,
            Adjustment,
            Transparency,
            OutFocusing,
            Straignten
        }
        public void Update(int flag)
        {
            HanPhotoApp.Instance.HanPhotoFrame.Update(flag);
        }

        public string GetString(string key)
        {
            return HanPhotoApp.Instance.FrameEngine.ControlEngine.StringManager.GetString(key, false);
        }

        /// <summary>
        /// Looks up the same string as GetString and returns its length in UTF-16 characters.
        /// </summary>
        public int GetStringLength(string key)
        {
            return HanPhotoApp.Instance.FrameEngine.ControlEngine.StringManager.GetString(key, false).Length;
        }

        /// <summary>
        /// Returns Empty when no workspace item is open. Otherwise it checks Transparency,
        /// Adjustment, OutFocusing and Straighten in that order and returns the first one shown, so
        /// an earlier one wins if several are shown; if none is found or shown, the result is
        /// Empty.
        /// </summary>
        public int GetActiveWorkspace()
        {
            Boolean bOpen = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.IsOpenWorkspaceItem();
            if (!bOpen)
                return (int)WorkspaceType.Empty;
            
            WorkspaceItem workspaceTransparency = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager
                .Find("IDC_TransparencyWorkspace", false) as WorkspaceItem;

            if ((workspaceTransparency != null) && (workspaceTransparency.VisibilityStatus == AttrType.Visibility.Show))
                return (int)WorkspaceType.Transparency;

            WorkspaceItem workspaceAdjustment = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager
                .Find("IDC_AdjustmentWorkspace", false) as WorkspaceItem;

            if ((workspaceAdjustment != null) && (workspaceAdjustment.VisibilityStatus == AttrType.Visibility.Show))
                return (int)WorkspaceType.Adjustment;
            
            WorkspaceItem workspaceOutFocusing = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager
                .Find("IDC_OutFocusingWorkspace", false) as WorkspaceItem;

            if ((workspaceOutFocusing != null) && (workspaceOutFocusing.VisibilityStatus == AttrType.Visibility.Show))
                return (int)WorkspaceType.OutFocusing;
                       
            WorkspaceItem workspaceStraighten = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager
                .Find("IDC_StraightenWorkspace", false) as WorkspaceItem;

            if ((workspaceStraighten != null) && (workspaceStraighten.VisibilityStatus == AttrType.Visibility.Show))
                return (int)WorkspaceType.Straignten;
                        
            return (int)WorkspaceType.Empty;
        }

        public string GetTransparentCursorPath()
        {
            // The file name is appended directly, so CursorDir must end with a path separator.
            return HanPhotoApp.Instance.FrameEngine.ControlEngine.PathManager.CursorDir + "state_transparent.cur";
        }

        public int GetTransparentCursorPathLength()
        {
            string strPath = HanPhotoApp.Instance.FrameEngine.ControlEngine.PathManager.CursorDir + "state_transparent.cur";
            return strPath.Length;
        }        

        public bool GetIsRotating()
        {
            // Searches descendants, and reports false when no ruler is found.
            HanPhotoRuler ruler = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_StraightenRuler", true) as HanPhotoRuler;
            if(ruler == null )
            {
                return false;
            }
            return ruler.IsRotating;
        }

        public void UpdateFileInfo(int width, int height)
        {
            Label SizeLabel = HanPhotoApp.Instance.HanPhotoFrame.StatusBarPanel.Find("IDC_ImageSize", true) as Label;
            if (SizeLabel == null)
                return;
            // For example, width 640 and height 480 display as "640 x 480"; a missing label makes
            // the call do nothing.
            SizeLabel.Caption = string.Format("{0} x {1}",width, height);
        }

        public void UpdateCurrentPositionAndColor(int ptCurrentPosX, int ptCurrentPosY, int clrPixel)
        {
            WorkspaceItem workspaceTransparency = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager
                                                .Find("IDC_TransparencyWorkspace", false) as WorkspaceItem;
            if (null == workspaceTransparency)
                return;

            // Each label is updated on its own, so a missing one does not block the other.
            Label curPosition = workspaceTransparency.Find("IDC_CurrentPositionXY", true) as Label;
            if (null != curPosition)
            {
                curPosition.Caption = string.Format(": {0}, {1}", ptCurrentPosX, ptCurrentPosY);
            }

            Label curColor = workspaceTransparency.Find("IDC_CurrentColorRGB", true) as Label;
            if (null != curColor)
            {
                // clrPixel is a Win32 COLORREF with red in the low byte, so 0x000000FF gives R
                // 255, G 0, B 0.
                System.Drawing.Color drawingColor = System.Drawing.ColorTranslator.FromWin32(clrPixel);
                curColor.Caption = string.Format(": {0}, {1}, {2}", drawingColor.R, drawingColor.G, drawingColor.B);
            }
        }

        public void UpdateZoomPreview(IntPtr hdc, int width, int height)
        {
            WorkspaceItem workspaceTransparency = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager
                                                .Find("IDC_TransparencyWorkspace", false) as WorkspaceItem;
            if (null == workspaceTransparency)
                return;
            
            // Previews are only refreshed while the transparency workspace is shown.
            if (!(workspaceTransparency.VisibilityStatus == AttrType.Visibility.Show))
                return;
            
            PreviewWidget previewWidget = workspaceTransparency.Find("IDC_ZoomedPreview", true) as PreviewWidget;

            int cx = (int)(previewWidget.Width);
            int cy = (int)(previewWidget.Height);

            // Centers the capture on the source: a 200 by 200 source with a 100 by 100 preview
            // gives offsets of 50 and 50, and a preview larger than the source gives negative
            // offsets.
            int xSrc = (width - cx) / 2;
            int ySrc = (height - cy) / 2;

            Bitmap bitmap = BitmapFromSource(CaptureRegion(hdc, xSrc, ySrc, cx, cy));
            BitmapSource source = ToBitmapSource(bitmap);
            previewWidget.Source = source;
            // The GDI+ bitmap is only needed to build the BitmapSource, so it is disposed right
            // after.
            bitmap.Dispose();          
        }

        public void UpdateRGBAPreview(IntPtr hdc)
        {
            WorkspaceItem workspaceTransparency = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager
                                                .Find("IDC_TransparencyWorkspace", false) as WorkspaceItem;
            if (null == workspaceTransparency)
                return;
            
            if (!(workspaceTransparency.VisibilityStatus == AttrType.Visibility.Show))
                return;
            
            PreviewWidget previewWidget = workspaceTransparency.Find("IDC_ZoomedRGBAPreview", true) as PreviewWidget;

            // Always captures the fixed 50 by 50 area at the origin of the source context.
            Bitmap bitmap = BitmapFromSource(CaptureRegion(hdc, 0, 0, 50, 50));
            BitmapSource source = ToBitmapSource(bitmap);
            previewWidget.Source = source;
            bitmap.Dispose(); 
        }
               
        //screen capture utility
        private static BitmapSource CaptureRegion(IntPtr hSrcDC, int xSrc, int ySrc, int width, int height)
        {
            // Creates a memory context compatible with the source, selects a new bitmap into it,
            // BitBlts the region and converts the bitmap to a BitmapSource. The finally block
            // releases all three GDI objects even on failure, and any exception is rethrown as
            // ScreenCaptureException.
            IntPtr hDC = IntPtr.Zero;
            IntPtr hBmp = IntPtr.Zero;
            IntPtr hOldObj = IntPtr.Zero;
            BitmapSource result = null;

            try
            {
                hDC = Gdi32.CreateCompatibleDC(hSrcDC);
                hBmp = Gdi32.CreateCompatibleBitmap(hSrcDC, width, height);
                hOldObj = Gdi32.SelectObject(hDC, hBmp);
                Gdi32.BitBlt(hDC, 0, 0, width, height, hSrcDC, xSrc, ySrc, SRCCOPY);
                result = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBmp, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Exception ex)
            {
                throw new ScreenCaptureException(
                    String.Format("Error capturing region {0},{1},{2},{3}", xSrc, ySrc, width, height), ex);
            }
            finally
            {
                // Reselects the original object first, since GDI should not delete a bitmap that
                // is still selected into a context.
                Gdi32.SelectObject(hDC, hOldObj);
                Gdi32.DeleteObject(hBmp);
                Gdi32.DeleteDC(hDC);
            }

            return result;
        }
        private static BitmapSource ToBitmapSource(Bitmap source)
        {
            BitmapSource bitSrc = null;
            // GetHbitmap creates a new GDI bitmap that this method owns and deletes in finally.
            var hBitmap = source.GetHbitmap();

            try
            {
                bitSrc = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    hBitmap,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Exception)
            {
                // A conversion failure yields null instead of throwing, and callers then assign
                // that null as the preview source.
                bitSrc = null;
            }
            finally
            {
                Gdi32.DeleteObject(hBitmap);
            }

            return bitSrc;
        }

        //bitmap file stream utility
        public static Bitmap BitmapFromSource(BitmapSource bitmapsource)
        {
            // Encodes the source as BMP in memory and copies it into a GDI+ Bitmap that does not
            // need the stream, which is closed here; the caller disposes the result.
            Bitmap bitmap;

            using (MemoryStream ms = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();

                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(ms);

                using (Bitmap loaded = new Bitmap(ms))
                {
                    bitmap = new Bitmap(loaded);
                }

                ms.Close();
            }

            return bitmap;
        }

        public void SimpleAdjustProgressDlg(int pos)
        {
            // Each call creates a new helper, so this class keeps no progress state between calls.
            HanPhotoSimpleAdjust ddd = new HanPhotoSimpleAdjust();  
            ddd.SimpleAdjustProgressDlg(pos);
        }

        public Boolean StartPixelRemoverProgressDlg(IntPtr p, IntPtr pAlphaMask, int x, int y, int width, int height, int stride)
        {
            HanPhotoPixelRemover ddd = new HanPhotoPixelRemover();
            // Passes the pixel and alpha-mask pointers, region and stride to a new remover and
            // returns its result.
            return ddd.StartPixelRemoverProgressDlg(p, pAlphaMask, x, y, width, height, stride);
        }

        public void PixelRemoverProgressDlg(int pos)
        {
            // Uses another new remover, separate from the one that Start created.
            HanPhotoPixelRemover ddd = new HanPhotoPixelRemover();
            ddd.PixelRemoverProgressDlg(pos);
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    };
}
