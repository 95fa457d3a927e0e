/*
 * Shows one image file in a WPF UserControl, loading it as a BitmapImage, sizing the ImagePreview
 * element by percentage scale values and rotating it through a shared RotateTransform. While an
 * image is shown, the control holds the source file open for exclusive reading. Every public
 * DrawImage overload funnels into the private DrawImage. The overloads differ in whether the file
 * is reopened and whether an auto-fitted scale is written back by ref into HocrViewManager's
 * ScaleX and ScaleY. Images wider or taller than 8192 pixels are saved as a smaller temporary
 * copy, whose path becomes OcrManager's ImagePath. Ctrl with the mouse wheel starts zoom actors,
 * and Dispose unhooks the events before Clear releases the image and the file lock.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using HocrApp;
using Talretec.Office.Dlg;

namespace Hocr.View
{
    /// <summary>
    /// HocrView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HocrView : UserControl, IDisposable
    {
        /// <summary>
        /// 이미지
        /// </summary>
        BitmapImage Image
        {
            get;
            set;
        }

        /// <summary>
        /// Rotated view of Image, rebuilt on every draw and assigned to ImagePreview.Source; Clear
        /// drops it.
        /// </summary>
        TransformedBitmap RotatedBitmap
        {
            get;
            set;
        }

        /// <summary>
        /// Created once and reused by every draw, so rotating only changes its Angle; Dispose sets
        /// it to null, so the view must not be drawn after disposal.
        /// </summary>
        RotateTransform RotateTransform
        {
            get;
            set;
        }

        /// <summary>
        /// Read handle opened with FileShare.None on the displayed file, so no other open of that
        /// file succeeds while it is shown; it is closed by Clear or before another file is loaded.
        /// </summary>
        FileStream FileStream
        {
            get;
            set;
        }

        /// <summary>
        /// 이미지 배치 여부
        /// </summary>
        public bool HasImage
        {
            get;
            set;
        }

        public bool IsScaleDirty
        {
            get;
            set;
        }

        /// <summary>
        /// HocrView 생성자
        /// </summary>
        public HocrView()
        {
            this.InitializeComponent();

            this.RotateTransform = new RotateTransform();
            // HasImage becomes true only after a draw succeeds, and the DrawImage overloads
            // without a path refuse to draw until then.
            this.HasImage = false;
            this.IsScaleDirty = false;

            // Event Handler
            // Key Event
            this.PreviewGotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.HocrView_PreviewGotKeyboardFocus);

            // Mouse Event
            this.PreviewMouseWheel += new MouseWheelEventHandler(this.HocrView_PreviewMouseWheel);
        }

        // Flag: Has Dispose already been called?
        bool disposed = false;

        // Public implementation of Dispose pattern callable by consumers.
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        // Protected implementation of Dispose pattern.
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">true</param>
        private void Dispose(bool disposing)
        {
            // Repeated calls are no-ops, so events are not unhooked and the image is not cleared
            // twice.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed before the image is released, so no wheel event can start a
                // zoom on a view that is being cleared.
                this.UnregisterEvent();

                this.Clear();
                this.RotateTransform = null;
            }

            this.disposed = true;
        }

        /// <summary>
        /// 이벤트 해제
        /// </summary>
        private void UnregisterEvent()
        {
            // Key Event
            this.PreviewGotKeyboardFocus -= new KeyboardFocusChangedEventHandler(this.HocrView_PreviewGotKeyboardFocus);

            // Mouse Event
            this.PreviewMouseWheel -= new MouseWheelEventHandler(this.HocrView_PreviewMouseWheel);
        }

        /// <summary>
        /// 키보드에 포커스 이벤트
        /// </summary>
        /// <param name="sender">이벤트 발생자</param>
        /// <param name="e">이벤트 객체</param>
        private void HocrView_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Marking the preview focus event handled cancels the focus change, so neither this
            // view nor its children take keyboard focus.
            e.Handled = true;
        }

        /// <summary>
        /// 마우스 휠 이벤트
        /// </summary>
        /// <param name="sender">이벤트 발생자</param>
        /// <param name="e">이벤트 객체</param>
        private void HocrView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Zoom only happens while either Ctrl key is held; otherwise the event is left
            // unhandled and the wheel scrolls as usual.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                // A positive delta (wheel forward, e.g. +120) zooms in, a negative one zooms out,
                // and zero does nothing.
                if (e.Delta > 0)
                {
                    HocrApp.ControlEngine.ActorManager.Run("ZoomInc", null);
                }
                else if (e.Delta < 0)
                {
                    HocrApp.ControlEngine.ActorManager.Run("ZoomDec", null);
                }
            }
        }

        /// <summary>
        /// 이미지를 그린다.
        /// </summary>
        /// <param name="imagePath">이미지 파일 경로</param>
        /// <returns>이미지 배치 성공 여부</returns>
        public bool DrawImage(string imagePath)
        {
            bool bResult = false;
            if (!string.IsNullOrEmpty(imagePath))
            {
                // Opens the file and auto-fits it, writing the fitted scale straight into the
                // manager's fields through ref and using the manager's current angle; a null or
                // empty path returns false without a warning.
                bResult = DrawImage(imagePath, ref HocrViewManager.Instance.ScaleX, ref HocrViewManager.Instance.ScaleY,
                                    HocrViewManager.Instance.RotateAngle, true, true);
            }

            return bResult;
        }

        /// <summary>
        /// 이미지를 그린다.
        /// </summary>
        /// <param name="imagePath">이미지 파일 경로</param>
        /// <param name="scaleX">배율X</param>
        /// <param name="scaleY">배율Y</param>
        /// <param name="rotateAngle">회전 각도</param>
        /// <returns>이미지 배치 성공 여부</returns>
        public bool DrawImage(string imagePath, double scaleX, double scaleY, double rotateAngle)
        {
            bool bResult = false;
            if (!string.IsNullOrEmpty(imagePath))
            {
                // The ref arguments are this method's own parameter copies, so the given scale is
                // used unchanged and the manager's fields are not touched.
                bResult = DrawImage(imagePath, ref scaleX, ref scaleY, rotateAngle, false, true);
            }

            return bResult;
        }

        /// <summary>
        /// 이미지를 그린다.
        /// </summary>
        /// <returns>이미지 배치 성공 여부</returns>
        public bool DrawImage()
        {
            // Redraws the current image without reopening it and re-fits the scale into the
            // manager; short-circuiting returns false without drawing when there is no path or no
            // image shown yet.
            return !string.IsNullOrEmpty(OcrManager.Instance.ImagePath) && HasImage &&
                   DrawImage(OcrManager.Instance.ImagePath, ref HocrViewManager.Instance.ScaleX, ref HocrViewManager.Instance.ScaleY,
                             HocrViewManager.Instance.RotateAngle, true, false);
        }

        /// <summary>
        /// 이미지를 그린다.
        /// </summary>
        /// <param name="scaleX">배율X</param>
        /// <param name="scaleY">배율Y</param>
        /// <param name="rotateAngle">회전 각도</param>
        /// <returns>이미지 배치 성공 여부</returns>
        public bool DrawImage(double scaleX, double scaleY, double rotateAngle)
        {
            // Redraws the current image at the given scale, without reopening the file or
            // auto-fitting.
            return !string.IsNullOrEmpty(OcrManager.Instance.ImagePath) && HasImage &&
                   DrawImage(OcrManager.Instance.ImagePath, ref scaleX, ref scaleY, HocrViewManager.Instance.RotateAngle, false, false);
        }

        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            // Image, stream and lock are released only when an image with a stream source is
            // loaded; otherwise only HasImage is reset.
            if (this.Image != null && this.Image.StreamSource != null)
            {
                this.Image.StreamSource.Dispose();
                this.Image = null;
                this.RotatedBitmap = null;

                if (this.FileStream != null)
                {
                    // The lock on the shown file is released with the image, also while a shrunk
                    // temporary copy is in use.
                    this.FileStream.Close();
                    this.FileStream = null;
                }

                HocrApp.Framework.GC();
            }
            this.HasImage = false;
        }

        /// <summary>
        /// 왼쪽 상단으로 이동합니다.
        /// </summary>
        public void ScrollToHome()
        {
            this.ScrollViewer.ScrollToHome();
        }

        /// <summary>
        /// 이미지를 그린다.
        /// </summary>
        /// <param name="imagePath">이미지 파일 경로</param>
        /// <param name="scaleX">배율X</param>
        /// <param name="scaleY">배율Y</param>
        /// <param name="rotateAngle">회전 각도</param>
        /// <param name="useAutoScale">자동 배율 사용 여부</param>
        /// <param name="needOpenFile">파일 오픈 필요 여부</param>
        /// <returns>이미지 배치 성공 여부</returns>
        private bool DrawImage(string imagePath, ref double scaleX, ref double scaleY, double rotateAngle, bool useAutoScale, bool needOpenFile)
        {
            if (File.Exists(imagePath))
            {
                if (needOpenFile)
                {
                    BitmapImage image = null;
                    // Reset on each open so that a temporary copy made for a previous image is not
                    // later taken as the new ImagePath.
                    OcrManager.Instance.TempImagePath = null;
                    string oldFilePath = null;
                    try
                    {
                        //open file
                        if (this.FileStream != null)
                        {
                            // The current lock is released first so that the same file can be read
                            // when it is loaded again; its name is kept so the lock can be
                            // restored if loading fails.
                            oldFilePath = this.FileStream.Name;
                            this.FileStream.Close();
                            this.FileStream = null;
                        }

                        int[] resolution = new int[2];
                        // A negative result means the image is too big and zero means it could not
                        // be read; each failure throws into the catch below, which keeps the
                        // previously shown image.
                        int result = OcrManager.GetImageResolution(OcrManager.Instance.HocrEngine, imagePath.ToCharArray(), resolution);
                        if (result < 0)
                        {
                            Framework.WarningMessage(StringManager.GetString("IDS_ERR_BIG_IMAGE_FILE"), "");
                            throw new System.Exception();
                        }
                        if (result == 0)
                        {
                            Framework.WarningMessage(StringManager.GetString("IDS_FileReadError"), "");
                            throw new System.Exception();
                        }

                        image = Talretec.Office.Dlg.OcrUtil.CreateBitmapImageFromImageFile(imagePath, 4096);
                        if (image == null)
                        {
                            Framework.WarningMessage(StringManager.GetString("IDS_FileReadError"), "");
                            throw new System.Exception();
                        }

                        // When the larger side exceeds 8192 pixels (e.g. 10000 × 6000), the
                        // decoded image is written under the user app-data folder with the source
                        // file name, so files with equal names share one temporary path.
                        if (Math.Max(resolution[0], resolution[1]) > 8192)
                        {
                            //Make new image as small as well
                            DirectoryInfo di = new DirectoryInfo(ControlEngine.PathManager.AppDataUserAppDir);
                            if (di.Exists == false)
                            {
                                di.Create();
                            }

                            OcrManager.Instance.TempImagePath = ControlEngine.PathManager.AppDataUserAppDir + Path.GetFileName(imagePath);

                            if (!Talretec.Office.Dlg.OcrUtil.CreateImageFileFromBitmapImage(image, OcrManager.Instance.TempImagePath))
                            {
                                Framework.WarningMessage(StringManager.GetString("IDS_ERR_BIG_IMAGE_FILE"), "");
                                throw new System.Exception();
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        if (oldFilePath != null)
                        {
                            // Restores the exclusive lock on the previous file before returning
                            // false; an exception thrown here is not caught.
                            FileStream res = System.IO.File.Open(oldFilePath, FileMode.Open, FileAccess.Read, FileShare.None);
                            if (res != null)
                            {
                                FileStream = res;
                            }
                        }
                        return false;
                    }

                    // The old image is cleared only after the new one has loaded, so any failure
                    // above leaves the previous image on screen.
                    this.Clear();

                    this.Image = image;

                    FileStream fr = null;
                    try
                    {
                        // The lock is taken on the original path, even when a temporary copy will
                        // be shown.
                        fr = File.Open(imagePath, FileMode.Open, FileAccess.Read, FileShare.None);
                        if (fr != null)
                        {
                            FileStream = fr;
                        }
                    }
                    catch (System.Exception)
                    {
                        if (fr != null)
                        {
                            fr.Close();
                            fr = null;
                        }

                        // At this point Image already holds the new bitmap, but HasImage stays
                        // false and nothing has been rendered.
                        Framework.WarningMessage(StringManager.GetString("IDS_ERR_CANNOT_OPEN_FILE"), "");
                        return false;
                    }
                }

                // Per axis, when the document space is smaller than the image, scale =
                // round((space − 40) / pixels, 2) × 100, but at least 10; otherwise it is 100. The
                // smaller value is used for both axes, and X wins a tie. E.g. for a 1000 × 800
                // space and a 2000 × 1000 image, X = 0.48 → 48 and Y = 0.76 → 76, so both become
                // 48.
                if (useAutoScale)
                {
                    Size size = HocrApp.Instance.FrameWindow.GetDocumentSpaceSize();
                    double scaleX1 = 0.0;
                    double scaleY1 = 0.0;

                    if (size.Width < Image.PixelWidth)
                    {
                        scaleX1 = Math.Round((size.Width - 40.0) / Image.PixelWidth, 2) * 100;
                        scaleX1 = 10.0 < scaleX1 ? scaleX1 : 10.0;
                    }
                    else
                    {
                        scaleX1 = 100.0;
                    }

                    if (size.Height < Image.PixelHeight)
                    {
                        scaleY1 = Math.Round((size.Height - 40.0) / Image.PixelHeight, 2) * 100;
                        scaleY1 = 10.0 < scaleY1 ? scaleY1 : 10.0;
                    }
                    else
                    {
                        scaleY1 = 100.0;
                    }

                    if (scaleX1 < scaleY1 || scaleX1 == scaleY1)
                    {
                        scaleX = scaleX1;
                        scaleY = scaleX1;
                    }
                    else if (scaleY1 < scaleX1)
                    {
                        scaleX = scaleY1;
                        scaleY = scaleY1;
                    }
                }

                // 이미지 크기 설정
                this.ImagePreview.Width = Image.PixelWidth * (scaleX / 100);
                // The size is computed from the unrotated pixel dimensions; e.g. 2000 px at scale
                // 48 gives a width of 960.
                this.ImagePreview.Height = Image.PixelHeight * (scaleY / 100);

                try
                {
                    // TransformedBitmap accepts only rotations by multiples of 90 degrees; any
                    // other angle fails during initialization and ends in the format warning
                    // below.
                    this.RotateTransform.Angle = rotateAngle;
                    this.RotatedBitmap = new TransformedBitmap();
                    this.RotatedBitmap.BeginInit();
                    this.RotatedBitmap.Source = Image;
                    this.RotatedBitmap.Transform = this.RotateTransform;
                    this.RotatedBitmap.EndInit();
                }
                catch (System.Exception)
                {
                    Framework.WarningMessage(StringManager.GetString("IDS_InvalidFormat"), "");
                    return false;
                }

                this.ImagePreview.Source = this.RotatedBitmap;

                HasImage = true;

                // When a temporary copy exists, later calls that read OcrManager's ImagePath, such
                // as the path-less redraws, use that smaller file instead of the original.
                if (OcrManager.Instance.TempImagePath != null && File.Exists(OcrManager.Instance.TempImagePath))
                {
                    OcrManager.Instance.ImagePath = OcrManager.Instance.TempImagePath;
                }
                else
                {
                    OcrManager.Instance.ImagePath = imagePath;
                }
            }
            else
            {
                // A missing file shows a warning and returns false, leaving the current image and
                // lock as they were.
                Framework.WarningMessage(StringManager.GetString("IDS_ClipartNotFound"), "");
                return false;
            }

            return true;
        }
    }
}
