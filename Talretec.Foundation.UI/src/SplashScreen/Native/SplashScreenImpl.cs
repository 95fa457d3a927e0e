/*
 * Shows a borderless, transparent WPF window with a background picture, an optional overlay image
 * and a striped progress bar drawn in a strip below the picture. SetBackImage merges the
 * background and overlay into one frozen bitmap, sets it as the window background, and sizes the
 * window to the picture plus the bar strip. Setting Progress keeps only values between 0 and 100
 * that are higher than the current one, and redraws the bar into a DrawingGroup that OnRender also
 * refills and draws. Clicking the close image sets a flag, so the next Progress assignment kills
 * the current process. Holding Escape during an assignment does the same.
 */
namespace Talretec.SplashScreen.Native
{
    using System;
    using System.CodeDom;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Remoting.Contexts;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;

    using Forms = System.Windows.Forms;

    public sealed class SplashScreenImpl : Window, IDisposable
    {
        /// <summary>
        /// Top-left offset, in drawing units of the background picture, where SetBackImage draws
        /// the overlay image at its natural size.
        /// </summary>
        public static readonly Point CIPosition = new Point(30, 173);

        /// <summary>
        /// Extra height added below the background picture to hold the bar; RenderProgress derives
        /// every bar rectangle from it.
        /// </summary>
        private const double ProgressBarHeight = 10;

        private Image closeButton = null;
        private Brush lineBrush = null;
        private Brush gradientBrush = null;

        /// <summary>
        /// Shared by RenderProgress and OnRender. Reopening a DrawingGroup replaces its content, so
        /// a drawing already handed to the window shows the new bar without a new OnRender pass.
        /// </summary>
        private DrawingGroup progressDrawingGroup = new DrawingGroup();

        private Brush borderBrush = new SolidColorBrush(Color.FromArgb(255, 85, 85, 85));

        /// <summary>
        /// Built once on first use: an 8x8 tile with a 3-unit light grey vertical line, rotated 45
        /// degrees and tiled, gives diagonal stripes across the bar. Aliased edges and pixel
        /// snapping keep the stripes sharp.
        /// </summary>
        private Brush LineBrush
        {
            get
            {
                if (this.lineBrush == null)
                {
                    Rect viewport = new Rect(0, 0, 8, 8);

                    Canvas canvas = new Canvas();

                    System.Windows.Shapes.Path lineStrip = new System.Windows.Shapes.Path();

                    lineStrip.Stroke = new SolidColorBrush(Color.FromArgb(255, 204, 204, 204));
                    lineStrip.StrokeThickness = 3;
                    lineStrip.Data = new LineGeometry(new Point(0.5, 0), new Point(0.5, 8));

                    canvas.Children.Add(lineStrip);

                    this.lineBrush = new VisualBrush()
                    {
                        Stretch = Stretch.None,
                        TileMode = TileMode.Tile,
                        Viewport = viewport,
                        ViewportUnits = BrushMappingMode.Absolute,
                        Transform = new RotateTransform(45, 0.5, 0.5),
                        Visual = canvas
                    };

                    RenderOptions.SetEdgeMode(canvas, EdgeMode.Aliased);
                    canvas.SnapsToDevicePixels = true;
                    canvas.UseLayoutRounding = true;

                    RenderOptions.SetEdgeMode(this.lineBrush, EdgeMode.Aliased);
                }

                return this.lineBrush;
            }
        }

        /// <summary>
        /// Built once on first use. With the default relative mapping, the gradient stretches over
        /// the filled rectangle only, so the full purple-to-orange range always spans the current
        /// fill width, not the whole bar.
        /// </summary>
        private Brush GradientBrush
        {
            get
            {
                if (this.gradientBrush == null)
                {
                    GradientStopCollection gsCollection = new GradientStopCollection();
                    gsCollection.Add(new GradientStop(Color.FromArgb(255, 116, 80, 220), 0));
                    gsCollection.Add(new GradientStop(Color.FromArgb(255, 233, 90, 99), 0.5));
                    gsCollection.Add(new GradientStop(Color.FromArgb(255, 246, 163, 65), 1));

                    this.gradientBrush = new LinearGradientBrush(gsCollection);
                }

                return this.gradientBrush;
            }
        }

        /// <summary>
        /// Set only by a click on the close image and read only in the Progress setter.
        /// </summary>
        private bool ForceCloseApp
        {
            get;
            set;
        }

        /// <summary>
        /// Starting at -1 keeps RenderProgress from drawing any bar until the first valid value
        /// arrives.
        /// </summary>
        private double progress = -1;
        public double Progress
        {
            get
            {
                return this.progress;
            }

            set
            {
                // This check runs before validation, so any assignment ends the process once the
                // flag is set or Escape is held, even an out-of-range or repeated value.
                if (ForceCloseApp || Keyboard.IsKeyDown(Key.Escape ))
                {
                    Process.GetCurrentProcess().Kill();
                    return;
                }

                // Progress only moves forward. For example, at 40, assigning 40 or 30 is ignored
                // and assigning 55 is stored.
                if (0 > value || 100 < value || value <= this.progress)
                {
                    return;
                }

                this.progress = value;

                // Redraws only when a WPF Application object exists.
                if (Application.Current != null)
                {
                    this.RenderProgress();
                }
            }
        }

        /// <summary>
        /// Makes a chrome-less, transparent, non-focusable window without a taskbar entry. The
        /// close image goes in row 0 and the auto-sized column 1 of a 2x2 grid, which puts it in
        /// the top-right corner.
        /// </summary>
        public SplashScreenImpl()
        {
            ShowInTaskbar = false;
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            ResizeMode = ResizeMode.NoResize;
            this.Focusable = false;

            this.closeButton = new Image();
            // Dimmed at rest; the hover handlers switch it between 0.4 and 0.8.
            this.closeButton.Opacity = 0.4;

            BitmapImage closeBitmap = new BitmapImage();
            closeBitmap.BeginInit();
            closeBitmap.UriSource = new Uri("pack://application:,,,/Talretec.Foundation.UI;component/Images/frontpanel_close.png");
            closeBitmap.EndInit();

            if (closeBitmap.CanFreeze)
            {
                closeBitmap.Freeze();
            }

            this.closeButton.Source = closeBitmap;
            Grid.SetColumn(this.closeButton, 1);
            this.closeButton.MouseEnter += new MouseEventHandler(this.CloseButton_MouseEnter);
            this.closeButton.MouseLeave += new MouseEventHandler(this.CloseButton_MouseLeave);
            this.closeButton.MouseLeftButtonDown += new MouseButtonEventHandler(this.CloseButton_MouseLeftButtonDown);

            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });

            grid.Children.Add(this.closeButton);

            this.Content = grid;
        }

        /// <summary>
        /// Removing handlers with new delegate instances works because delegates compare equal by
        /// target and method.
        /// </summary>
        public void Dispose()
        {
            if (this.closeButton != null)
            {
                this.closeButton.MouseEnter -= new MouseEventHandler(this.CloseButton_MouseEnter);
                this.closeButton.MouseLeave -= new MouseEventHandler(this.CloseButton_MouseLeave);
                this.closeButton.MouseLeftButtonDown -= new MouseButtonEventHandler(this.CloseButton_MouseLeftButtonDown);
                this.closeButton = null;
            }

            borderBrush = null;
            lineBrush = null;
            gradientBrush = null;
            progressDrawingGroup = null;
        }

        /// <summary>
        /// backImageUri must be an absolute URI. The overlay is skipped when ciImageFilePath is
        /// null or names no existing file. The method returns without changing the window if the
        /// background has no size or throws IOException while its size is read.
        /// </summary>
        public void SetBackImage(string backImageUri, string ciImageFilePath)
        {
            BitmapImage bgBrush = new BitmapImage();
            bgBrush.BeginInit();
            bgBrush.CacheOption = BitmapCacheOption.Default;
            bgBrush.CreateOptions = BitmapCreateOptions.DelayCreation;
            bgBrush.UriSource = new Uri(backImageUri);
            bgBrush.EndInit();
            if (bgBrush.CanFreeze)
            {
                bgBrush.Freeze();
            }

            // With DelayCreation, reading Width can be the first point where the image is actually
            // loaded, so load failures surface here.
            try
            {
                if (0 >= bgBrush.Width || 0 >= bgBrush.Height)
                {
                    return;
                }
            }
            catch (IOException)
            {
                return;
            }

            BitmapImage ciBrush = null;
            if (ciImageFilePath != null && File.Exists(ciImageFilePath))
            {
                ciBrush = new BitmapImage();
                ciBrush.BeginInit();
                ciBrush.CacheOption = BitmapCacheOption.Default;
                ciBrush.CreateOptions = BitmapCreateOptions.DelayCreation;
                ciBrush.UriSource = new Uri(ciImageFilePath, UriKind.Absolute);
                ciBrush.EndInit();
                if (ciBrush.CanFreeze)
                {
                    ciBrush.Freeze();
                }
            }

            DrawingVisual drawVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawVisual.RenderOpen())
            {
                // The background is drawn at its own size. The overlay sits at CIPosition, and any
                // part beyond the background edges is cut off by the render target below.
                drawingContext.DrawImage(bgBrush, new Rect(0, 0, bgBrush.Width, bgBrush.Height));
                if (ciBrush != null)
                {
                    drawingContext.DrawImage(ciBrush, new Rect(CIPosition.X, CIPosition.Y, ciBrush.Width, ciBrush.Height));
                }
            }

            // The render target uses the background's pixel size and DPI, so the merged bitmap
            // keeps the source resolution.
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap(
                bgBrush.PixelWidth,
                bgBrush.PixelHeight,
                bgBrush.DpiX,
                bgBrush.DpiY,
                PixelFormats.Default);
            renderBitmap.Render(drawVisual);
            renderBitmap.Freeze();

            ImageBrush imgBrush = new ImageBrush(renderBitmap);
            // Uniform stretch with top alignment fills the window width and leaves the bottom
            // strip uncovered for the bar.
            imgBrush.Stretch = Stretch.Uniform;
            imgBrush.AlignmentY = AlignmentY.Top;
            imgBrush.Freeze();

            this.Background = imgBrush;

            this.Width = bgBrush.Width;
            // For example, a 400x250 picture gives a 400x260 window, with the bar drawn from y 250
            // to 260.
            this.Height = bgBrush.Height + SplashScreenImpl.ProgressBarHeight;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Refills the group before drawing it, so the first render already shows the current
            // progress.
            this.RenderProgress();

            drawingContext.DrawDrawing(this.progressDrawingGroup);
        }

        /// <summary>
        /// Opens and closes the group on every call. While progress is still -1 this leaves the
        /// group empty.
        /// </summary>
        private void RenderProgress()
        {
            DrawingContext drawingContext = this.progressDrawingGroup.Open();

            if (0 <= Progress && Progress <= 100)
            {
                // The layers are a 9-unit grey strip, then a white strip inset by 1 unit, then the
                // stripes, then the gradient fill. The grey shows as a 1-unit edge on the left,
                // right and bottom.
                drawingContext.DrawRectangle(borderBrush, null, new Rect(0, Height - SplashScreenImpl.ProgressBarHeight, Width, ProgressBarHeight - 1));
                drawingContext.DrawRectangle(Brushes.White, null, new Rect(1, this.Height - SplashScreenImpl.ProgressBarHeight, this.Width - 2, ProgressBarHeight - 2));
                drawingContext.DrawRectangle(this.LineBrush, null, new Rect(1, this.Height - SplashScreenImpl.ProgressBarHeight, this.Width - 2, ProgressBarHeight - 2));

                // The fill width scales with progress. For example, with Width 400 and Progress
                // 25, the fill is 398 * 0.25 = 99.5 units wide.
                drawingContext.DrawRectangle(this.GradientBrush, null, new Rect(1, this.Height - SplashScreenImpl.ProgressBarHeight, (this.Width - 2) * (this.Progress / 100), ProgressBarHeight - 2));
            }

            drawingContext.Close();
        }

        private void CloseButton_MouseEnter(object sender, MouseEventArgs e)
        {
            this.closeButton.Opacity = 0.8;
        }

        private void CloseButton_MouseLeave(object sender, MouseEventArgs e)
        {
            this.closeButton.Opacity = 0.4;
        }

        /// <summary>
        /// Only sets the flag; the process ends at the next Progress assignment.
        /// </summary>
        private void CloseButton_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ForceCloseApp = true;
        }
    }
}
