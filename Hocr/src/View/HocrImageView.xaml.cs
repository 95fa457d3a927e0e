/*
 * Shows one page image of an OCR batch in a scrolling WPF view, scaled in percent and rotated, and
 * holds an exclusive read lock on that page's file while it is shown. Every public DrawImage
 * overload runs through one private loader. The loader decodes the file, resampling very large
 * ones into a temp copy, can fit the zoom to the document space, and builds a rotated bitmap that
 * sizes the image and its two border rectangles. Zoom and per-page angles live in the
 * HocrViewManager singleton, and page paths and the current index live in OcrManager, so both must
 * be set before drawing. The mouse wheel zooms when Ctrl is held and flips pages at the scroll
 * ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talretec.Controls;
using Talretec.Office.Dlg;
using System.IO;

namespace Hocr.View
{
    public partial class HocrImageView : UserControl, IDisposable
    {
        #region field

        /// <summary>
        /// Set by Dispose so later calls do nothing.
        /// </summary>
        private bool disposed;

        #endregion //field

        #region property
        /// <summary>
        /// The decoded page. Clear disposes its stream and drops it.
        /// </summary>
        private BitmapImage Image { get; set; }
        /// <summary>
        /// Wraps Image with RotateTransform and is what ImageView actually displays.
        /// </summary>
        private TransformedBitmap RotatedBitmap { get; set; }
        /// <summary>
        /// One instance is reused for every draw, with only its Angle changed per page.
        /// </summary>
        private RotateTransform RotateTransform { get; set; }
        /// <summary>
        /// Exclusive read handle (FileShare.None) on the shown page's title path, so no other
        /// process can open that file while it is displayed.
        /// </summary>
        private FileStream FileStream { get; set; }
        /// <summary>
        /// Track whether the scroll offset is at the top or bottom. The wheel handler uses them to
        /// decide when scrolling should turn the page.
        /// </summary>
        private bool HomeScrolled { get; set; }
        private bool EndScrolled { get; set; }
        /// <summary>
        /// True only after a draw succeeds, and reset by Clear. The overloads without a path refuse
        /// to redraw while it is false.
        /// </summary>
        public bool HasImage { get; private set; }
        public bool IsScaleDirty { get; set; }
        #endregion //proerty

        #region constructors
        public HocrImageView()
        {
            // Must run before ScrollViewer is used below, since that element comes from the XAML.
            InitializeComponent();

            RotateTransform = new RotateTransform();
            HomeScrolled = false;
            EndScrolled = false;
            HasImage = false;
            IsScaleDirty = false;

            // These three subscriptions are undone in UnregisterEvent during Dispose.
            this.PreviewGotKeyboardFocus += HocrView_PreviewGotKeyboardFocus;
            this.PreviewMouseWheel += HocrView_PreviewMouseWheel;
            this.ScrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
        }

        #endregion //constructors

        #region public method

        //IDisposable implement
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here without touching the released image again.
            if (disposed)
            {
                return;
            }
            
            if (disposing)
            {
                // Handlers are removed first so no wheel or scroll event reaches the view while
                // the image is being released.
                UnregisterEvent();
                Clear();
                RotateTransform = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            this.PreviewGotKeyboardFocus -= HocrView_PreviewGotKeyboardFocus;
            this.PreviewMouseWheel -= HocrView_PreviewMouseWheel;
            this.ScrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
        }
        //IDisposable implement

        private void HocrView_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Marking the preview focus event handled stops keyboard focus from moving into the
            // view or its children.
            e.Handled = true;
        }

        private void HocrView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel input does nothing until a page has been drawn, so an empty view never zooms
            // or changes page.
            if (HocrViewManager.Instance.MainView.ImageView.HasImage)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (e.Delta > 0)
                    {
                        // Zoom-in is swallowed only when both axes are already at the 300 maximum.
                        // Otherwise the ZoomInc actor runs and the event continues on to the
                        // ScrollViewer.
                        if (HocrViewManager.Instance.ScaleX >= HocrViewManager.maxScaleValue && HocrViewManager.Instance.ScaleY >= HocrViewManager.maxScaleValue)
                        {
                            e.Handled = true;
                            return;
                        }

                        HocrApp.ControlEngine.ActorManager.Run("ZoomInc");
                    }

                    else if (e.Delta < 0)
                    {
                        // Mirror of the zoom-in limit: both axes at or below 10 stop further
                        // zoom-out.
                        if (HocrViewManager.Instance.ScaleX <= HocrViewManager.minScaleValue && HocrViewManager.Instance.ScaleY <= HocrViewManager.minScaleValue)
                        {
                            e.Handled = true;
                            return;
                        }

                        HocrApp.ControlEngine.ActorManager.Run("ZoomDec");
                    }
                }
                else
                {
                    // Without Ctrl, the wheel scrolls normally and only turns the page once the
                    // view already sits at the top (wheel up) or bottom (wheel down). It stays
                    // within the first and last page index.
                    if (e.Delta > 0 && HomeScrolled && 0 < HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex)
                    {
                        HocrApp.ControlEngine.ActorManager.Run("PrevImage");
                    }
                    else if (e.Delta < 0 && EndScrolled && HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex < OcrManager.Instance.imagePaths.Length - 1)
                    {
                        HocrApp.ControlEngine.ActorManager.Run("NextImage");
                    }
                }
            }
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollViewer = (sender as ScrollViewer);

            if (scrollViewer == null)
            {
                return;
            }

            // When the page fits without scrolling, ScrollableHeight and VerticalOffset are both
            // 0, so both flags become true and either wheel direction turns the page.
            if (scrollViewer.VerticalOffset == 0)
            {
                HomeScrolled = true;
            }
            else
            {
                HomeScrolled = false;
            }

            if (scrollViewer.VerticalOffset == scrollViewer.ScrollableHeight)
            {
                EndScrolled = true;
            }
            else
            {
                EndScrolled = false;
            }
        }
        /// <summary>
        /// Loads the named file, fits the zoom to the window and writes that zoom back into the
        /// manager's shared ScaleX and ScaleY by ref. The rotation used is the stored angle for the
        /// current page index.
        /// </summary>
        public bool DrawImage(string imagePath)
        {
            bool done = false;
            if (!string.IsNullOrEmpty(imagePath))
            {
                done = DrawImage(imagePath, ref HocrViewManager.Instance.ScaleX, ref HocrViewManager.Instance.ScaleY, HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex], true, true);
            }

            return done;
        }

        /// <summary>
        /// Loads the file at exactly the given scale and angle. The scales are passed by ref as
        /// local copies, so the manager's zoom is not changed.
        /// </summary>
        public bool DrawImage(string imagePath, double scaleX, double scaleY, double rotateAngle)
        {
            bool done = false;
            if (!string.IsNullOrEmpty(imagePath))
            {
                done = DrawImage(imagePath, ref scaleX, ref scaleY, rotateAngle, false, true);
            }

            return done;
        }

        public bool DrawImage()
        {
            // Redraws the already decoded page without reopening the file and recomputes the fit
            // zoom into the manager. It returns false without drawing when the current path is
            // empty or no page has been drawn yet.
            return string.IsNullOrEmpty(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex]) ? false :
                HasImage && DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex], ref HocrViewManager.Instance.ScaleX, ref HocrViewManager.Instance.ScaleY, HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex], true, false);
        }

        public bool DrawImage(double scaleX, double scaleY, double rotateAngle)
        {
            // Redraws the already decoded page at the given scale with no fit. The rotation is
            // read from RotateAngles for the current page.
            return string.IsNullOrEmpty(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex]) ? false :
                HasImage && DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex], ref scaleX, ref scaleY, HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex], false, false);
        }

        public void DrawNullImage()
        {
            // Releases the image and lock, then hides both border rectangles so no empty frame
            // remains.
            Clear();
            ImageView.Source = null;
            ImageStrokeBackground.Visibility = Visibility.Hidden;
            ImageStroke.Visibility = Visibility.Hidden;
        }

        public void Clear()
        {
            if (Image != null)
            {
                // The image, its rotated wrapper and the file lock are released only when the
                // image has a stream source. HasImage is reset in either case.
                if (Image.StreamSource != null)
                {
                    Image.StreamSource.Dispose();
                    Image = null;
                    RotatedBitmap = null;
                    // The original's lock goes with the image, also while a resampled temp file
                    // is in use.
                    if (FileStream != null)
                    {
                        FileStream.Close();
                        FileStream = null;
                    }
                    // Forces a collection so the memory of the disposed bitmap is reclaimed before
                    // the next page decodes.
                    HocrApp.Framework.GC();
                }
            }
            HasImage = false;
        }

        public void ScrollToHome()
        {
            this.ScrollViewer.ScrollToHome();
        }
        #endregion //public method

        #region private method

        /// <summary>
        /// Core loader. With needOpenFile it decodes the file and takes an exclusive read handle on
        /// the page, and with useAutoScale it writes a fit-to-window zoom back through the ref
        /// scale arguments. It returns false and leaves the previous page shown on any failure. The
        /// wait cursor is cleared on every exit path.
        /// </summary>
        private bool DrawImage(string imagePath, ref double scaleX, ref double scaleY, double rotateAngle, bool useAutoScale, bool needOpenFile)
        {
            // The wait cursor is reset on each return below, and every early exit path clears it
            // before returning.
            Mouse.OverrideCursor = Cursors.Wait;

            // A path that no longer exists goes straight to the not-found toast at the end,
            // without touching the current image.
            if (System.IO.File.Exists(imagePath))
            {
                this.ImageStrokeBackground.Visibility = Visibility.Visible;
                this.ImageStroke.Visibility = Visibility.Visible;

                if (needOpenFile)
                {
                    BitmapImage newImage = null;
                    // Cleared for every fresh load so a temp path from an earlier page is not
                    // applied to this one.
                    OcrManager.Instance.TempImagePath = null;
                    string tempPath = null;

                    try
                    {
                        // The held lock is released before decoding because FileShare.None would
                        // also block this process from reading the same file. Its name is kept so
                        // the catch below can lock it again.
                        if (FileStream != null)
                        {
                            tempPath = FileStream.Name;
                            FileStream.Close();
                            FileStream = null;
                        }
                        
                        double[] imageDpiArray = new double[2];
                        // Also fills imageDpiArray, which the resampler reuses for the temp copy.
                        bool isOriginalImageTooBig = OcrUtil.CheckOriginalImageSize(imagePath, ref imageDpiArray);

                        // Very large originals are resampled into a temp file per page index
                        // (temp0.jpg...) under the user data folder, which cuts memory use. Each
                        // page keeps its own copy, since imagePaths points at it afterwards.
                        if (isOriginalImageTooBig == true) // 매우 큰사이즈 이미지는 리샘플링하여 메모리 사용을 줄인다
                        {
                            // For example, page index 2 resamples to temp2.jpg in the user data
                            // directory.
                            OcrManager.Instance.TempImagePath = HocrApp.FilePath.UserDataDirectory + @"\temp" + OcrManager.Instance.currentImageIndex + ".jpg";
                            OcrUtil.TouchupReSamplingImage(imagePath, OcrManager.Instance.TempImagePath, imageDpiArray);
                            newImage = OcrUtil.CreateBitmapImageFromImageFile(OcrManager.Instance.TempImagePath);
                        }
                        else
                        {
                            newImage = OcrUtil.CreateBitmapImageFromImageFile(imagePath);
                        }

                        if (newImage == null)
                        {
                            HocrApp.Framework.Toast(HocrApp.StringManager.GetString("IDS_ERR_CANNOT_OPEN_FILE"));
                            // Thrown only to reach the catch, which restores the earlier lock and
                            // returns false.
                            throw new System.Exception();
                        }
                    }
                    catch (System.Exception)
                    {
                        Mouse.OverrideCursor = null;
                        // 원래 파일 핸들 복원
                        if (tempPath != null)
                        {
                            // Relocks the previous page's file, so a failed load leaves the
                            // earlier page still locked as before.
                            FileStream file = System.IO.File.Open(tempPath, FileMode.Open, FileAccess.Read, FileShare.None);
                            if (file != null)
                            {
                                FileStream = file;
                            }
                        }
                        return false;
                    }

                    // The old image is released only after the new one decoded, so the swap
                    // happens just on success.
                    Clear();

                    Image = newImage;

                    FileStream fileStream = null;

                    try
                    {
                        // The lock is taken on the title path for this index, which stays the
                        // original file even when a temp copy is displayed.
                        fileStream = System.IO.File.Open(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex], FileMode.Open, FileAccess.Read, FileShare.None);
                        if (fileStream != null)
                        {
                            FileStream = fileStream;
                        }
                    }
                    catch (System.Exception)
                    {
                        if (fileStream != null)
                        {
                            fileStream.Close();
                            fileStream = null;
                        }
                        Mouse.OverrideCursor = null;
                        HocrApp.Framework.Toast(HocrApp.StringManager.GetString("IDS_ERR_CANNOT_OPEN_FILE"));
                        return false;
                    }
                }

                if (useAutoScale)
                {
                    // Fit example: with a 1000x700 document space and a 2480x3508 image, width
                    // gives round(960/2480, 2)*100 = 39 and height gives round(660/3508, 2)*100 =
                    // 19. The smaller value, 19, is used for both axes.
                    Size docSpaceSize = HocrApp.Instance.FrameWindow.GetDocumentSpaceSize();
                    double scaleWidth = 0.0;
                    double scaleHeight = 0.0;
                    // An image smaller than the space along an axis uses 100 percent for that
                    // axis, so small pages are never enlarged. A fit ratio below 10 is raised to
                    // 10.
                    if (docSpaceSize.Width < Image.PixelWidth)
                    {
                        scaleWidth = Math.Round((docSpaceSize.Width - 40) / Image.PixelWidth, 2) * 100;
                        scaleWidth = scaleWidth > HocrViewManager.minScaleValue ? scaleWidth : HocrViewManager.minScaleValue;
                    }
                    else
                    {
                        scaleWidth = HocrViewManager.defaultScaleValue;
                    }
                    if (docSpaceSize.Height < Image.PixelHeight)
                    {
                        scaleHeight = Math.Round((docSpaceSize.Height - 40) / Image.PixelHeight, 2) * 100;
                        scaleHeight = scaleHeight > HocrViewManager.minScaleValue ? scaleHeight : HocrViewManager.minScaleValue;
                    }
                    else
                    {
                        scaleHeight = HocrViewManager.defaultScaleValue;
                    }

                    // Both axes always get the same value, the smaller fit, so the aspect ratio is
                    // kept and the whole page is visible.
                    if (scaleWidth <= scaleHeight)
                    {
                        scaleX = scaleWidth;
                        scaleY = scaleWidth;
                    }
                    else if (scaleHeight < scaleWidth)
                    {
                        scaleX = scaleHeight;
                        scaleY = scaleHeight;
                    }
                }

                if (Image != null)
                {
                    try
                    {
                        // Setting the angle on the shared transform before EndInit fixes the
                        // rotation into this TransformedBitmap.
                        RotateTransform.Angle = rotateAngle;
                        RotatedBitmap = new TransformedBitmap();
                        RotatedBitmap.BeginInit();
                        RotatedBitmap.Source = Image;
                        RotatedBitmap.Transform = RotateTransform;
                        RotatedBitmap.EndInit();
                    }
                    catch (ArgumentException)
                    {
                        Mouse.OverrideCursor = null;
                        System.Diagnostics.Trace.WriteLine(HocrApp.StringManager.GetString("IDS_ERR_INVALID_FORMAT1") + @"[" + Path.GetFullPath(imagePath) + "]" + HocrApp.StringManager.GetString("IDS_ERR_INVALID_FORMAT2")); 
                        HocrApp.Framework.Toast(HocrApp.StringManager.GetString("IDS_ERR_INVALID_FORMAT1") + @"["+ imagePath + "]" + HocrApp.StringManager.GetString("IDS_ERR_INVALID_FORMAT2"));
                        return false;
                    }

                    // Sizes come from the rotated bitmap, so a 90-degree turn swaps width and
                    // height. For example, 2480 pixels at 19 percent gives a width of 471.2.
                    this.ImageView.Width = RotatedBitmap.PixelWidth * (scaleX / 100.0);
                    this.ImageView.Height = RotatedBitmap.PixelHeight * (scaleY / 100.0);
                    this.ImageView.Source = RotatedBitmap;

                    // The white background rectangle and the skin-colored stroke rectangle are
                    // matched to the image size to frame the page.
                    this.ImageStrokeBackground.Width = this.ImageView.Width;
                    this.ImageStrokeBackground.Height = this.ImageView.Height;
                    this.ImageStrokeBackground.StrokeThickness = 1.0;
                    this.ImageStrokeBackground.Stroke = new SolidColorBrush(System.Windows.Media.Colors.White);

                    this.ImageStroke.Width = this.ImageView.Width;
                    this.ImageStroke.Height = this.ImageView.Height;
                    this.ImageStroke.StrokeThickness = 1.0;
                    this.ImageStroke.Stroke = new SolidColorBrush((Color)HocrApp.ControlEngine.SkinManager.Dic["No6"]);

                    HasImage = true;
                    // Points the page's path at the resampled copy when one exists, so later
                    // readers of imagePaths for this page get the smaller file.
                    if (OcrManager.Instance.TempImagePath != null && System.IO.File.Exists(OcrManager.Instance.TempImagePath))
                    {
                        OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex] = OcrManager.Instance.TempImagePath;
                    }
                    else
                    {
                        OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex] = imagePath;
                    }
                }
            }
            else
            {
                Mouse.OverrideCursor = null;
                HocrApp.Framework.Toast(HocrApp.StringManager.GetString("IDS_ClipartNotFound"));
                return false;
            }

            Mouse.OverrideCursor = null;
            return true;
        }
        #endregion //private method
    }
}
