using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Talretec.Foundation.Interface;

namespace Talretec.Controls
{
    /// <summary>
    /// An image shown by widgets. It is shared by reference count: each holder raises RefCount,
    /// and Dispose gives up one reference, releasing the bitmap when none is left.
    /// </summary>
    public class Image : ITalretecImage, IDisposable
    {
        private ImageSource source;
        private double width;
        private double height;
        private bool disposed;
        private bool isTintColor;
        private Color tintColor;
        private ImageSource tintedSource;

        public Image()
        {
            this.IsValid = true;
        }

        public Image(ImageSource source)
            : this()
        {
            this.source = source;
        }

        public Image(Engine engine, ImageSource source)
            : this(source)
        {
            this.Engine = engine;
        }

        /// <summary>
        /// Loads the file (or URL) at once; the bitmap is frozen so any thread may draw it.
        /// </summary>
        public Image(Engine engine, string pathName)
            : this()
        {
            this.Engine = engine;
            this.PathName = pathName;

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(pathName, UriKind.RelativeOrAbsolute);
            bitmap.EndInit();
            if (bitmap.CanFreeze)
                bitmap.Freeze();
            this.source = bitmap;
        }

        public Engine Engine { get; private set; }

        /// <summary>
        /// The file the image was loaded from, if any.
        /// </summary>
        public string PathName { get; private set; }

        /// <summary>
        /// The name ImageManager caches the image under.
        /// </summary>
        public string Key { get; set; }

        public object Tag { get; set; }

        public int RefCount { get; set; }

        /// <summary>
        /// The queued owner-draw of this image, while one is pending.
        /// </summary>
        public DispatcherOperation DispatcherOperation { get; set; }

        /// <summary>
        /// Cancels the image's pending owner-draw, if any, so a new one can be queued.
        /// </summary>
        public static void ResetDispatcherOperation(Image image)
        {
            if (image == null || image.DispatcherOperation == null)
                return;

            if (image.DispatcherOperation.Status == DispatcherOperationStatus.Pending)
                image.DispatcherOperation.Abort();
            image.DispatcherOperation = null;
        }

        public bool IsValid { get; set; }

        /// <summary>
        /// Raised when Source is read while the image has none yet, so that an owner drawing
        /// handler can fill it in.
        /// </summary>
        public event RoutedEventHandler RequestSource;

        public ImageSource Source
        {
            get
            {
                if (this.source == null && this.RequestSource != null)
                {
                    this.RequestSource(this, new RoutedEventArgs());
                }
                if (this.isTintColor && this.source is BitmapSource)
                {
                    if (this.tintedSource == null)
                        this.tintedSource = Tint((BitmapSource)this.source, this.tintColor);
                    return this.tintedSource;
                }
                return this.source;
            }
            set
            {
                this.source = value;
                this.tintedSource = null;
            }
        }

        /// <summary>
        /// When set, Source shows the bitmap in TintColor: every pixel takes the tint's colour
        /// and keeps its own opacity (owner-drawn glyphs follow the skin this way).
        /// </summary>
        public bool IsTintColor
        {
            get { return this.isTintColor; }
            set
            {
                this.isTintColor = value;
                this.tintedSource = null;
            }
        }

        public Color TintColor
        {
            get { return this.tintColor; }
            set
            {
                this.tintColor = value;
                this.tintedSource = null;
            }
        }

        private static BitmapSource Tint(BitmapSource bitmap, Color color)
        {
            FormatConvertedBitmap bgra = new FormatConvertedBitmap(bitmap, PixelFormats.Bgra32, null, 0);
            int stride = bgra.PixelWidth * 4;
            byte[] pixels = new byte[stride * bgra.PixelHeight];
            bgra.CopyPixels(pixels, stride, 0);
            for (int i = 0; i < pixels.Length; i += 4)
            {
                pixels[i] = color.B;
                pixels[i + 1] = color.G;
                pixels[i + 2] = color.R;
            }
            BitmapSource tinted = BitmapSource.Create(bgra.PixelWidth, bgra.PixelHeight, bitmap.DpiX, bitmap.DpiY,
                                                      PixelFormats.Bgra32, null, pixels, stride);
            tinted.Freeze();
            return tinted;
        }

        /// <summary>
        /// A new image with the same bitmap, size and settings; its reference count starts over.
        /// </summary>
        public Image Clone()
        {
            Image image = new Image(this.Engine, this.source);
            image.PathName = this.PathName;
            image.Key = this.Key;
            image.Tag = this.Tag;
            image.width = this.width;
            image.height = this.height;
            image.isTintColor = this.isTintColor;
            image.tintColor = this.tintColor;
            return image;
        }

        public double Width
        {
            get { return this.source != null ? this.source.Width : this.width; }
        }

        public double Height
        {
            get { return this.source != null ? this.source.Height : this.height; }
        }

        /// <summary>
        /// An image of the given size with no bitmap yet; RequestSource supplies it.
        /// </summary>
        public static Image CreateNullImage(Engine engine, double width, double height)
        {
            Image image = new Image();
            image.Engine = engine;
            image.width = width;
            image.height = height;
            return image;
        }

        /// <summary>
        /// Copies a GDI bitmap (e.g. of a native menu item); the handle stays the caller's.
        /// </summary>
        public static Image CreateFromSystemHBitmap(Engine engine, IntPtr hBitmap)
        {
            if (hBitmap == IntPtr.Zero)
                return null;

            BitmapSource bitmap = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            bitmap.Freeze();
            return new Image(engine, bitmap);
        }

        /// <summary>
        /// Writes the bitmap as a PNG file; false when the image has no bitmap to write.
        /// </summary>
        public bool SavePng(string pathName)
        {
            BitmapSource bitmap = this.Source as BitmapSource;
            if (bitmap == null)
                return false;

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (System.IO.FileStream stream = new System.IO.FileStream(pathName, System.IO.FileMode.Create))
            {
                encoder.Save(stream);
            }
            return true;
        }

        /// <summary>
        /// Copies a GDI bitmap drawn by a document engine; the handle stays the caller's.
        /// </summary>
        public static Image CreateFromHBitmap(Engine engine, IntPtr hBitmap)
        {
            return CreateFromSystemHBitmap(engine, hBitmap);
        }

        /// <summary>
        /// Like CreateFromHBitmap, scaled to the given pixel size.
        /// </summary>
        public static Image CreateFromHBitmap(Engine engine, IntPtr hBitmap, double width, double height)
        {
            if (hBitmap == IntPtr.Zero)
                return null;

            BitmapSource bitmap = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty,
                BitmapSizeOptions.FromWidthAndHeight((int)width, (int)height));
            bitmap.Freeze();
            return new Image(engine, bitmap);
        }

        /// <summary>
        /// The icon Windows shows for the file.
        /// </summary>
        public static Image CreateFromIcon(Engine engine, string pathName)
        {
            using (System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(pathName))
            {
                if (icon == null)
                    return null;

                BitmapSource bitmap = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                bitmap.Freeze();
                return new Image(engine, bitmap);
            }
        }

        /// <summary>
        /// Copies a 32-bit GDI bitmap keeping its alpha channel (e.g. a shell thumbnail); the
        /// handle stays the caller's.
        /// </summary>
        public static Image CreateFromTransparentHBitmap(Engine engine, IntPtr hBitmap)
        {
            if (hBitmap == IntPtr.Zero)
                return null;

            using (System.Drawing.Bitmap bitmap = System.Drawing.Image.FromHbitmap(hBitmap))
            {
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
                System.Drawing.Imaging.BitmapData data = bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, bitmap.PixelFormat);
                try
                {
                    // The pixel bytes of a 32-bit bitmap are B, G, R, A, whatever format GDI+ reports.
                    BitmapSource source = BitmapSource.Create(bitmap.Width, bitmap.Height, 96, 96, PixelFormats.Bgra32, null,
                                                              data.Scan0, data.Stride * bitmap.Height, data.Stride);
                    source.Freeze();
                    return new Image(engine, source);
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                --this.RefCount;
                if (0 < this.RefCount)
                    return;

                this.RequestSource = null;
                this.source = null;
                this.Tag = null;
            }
            this.disposed = true;
        }
    }
}
