/*
 * Draws a vertical angle ruler on a canvas inside a ScrollViewer whose scroll bars are hidden, and
 * turns vertical mouse drags into a straightening angle. A press records the point and the current
 * angle. Each move with the left button held sets the angle from the vertical offset divided by
 * the scale, redraws, and sends the angle to the photo engine site, and the release sends it once
 * more. Angle and window y map linearly: the current angle sits at the vertical center with
 * m_scale pixels per degree. SetRulerProperty builds the canvas and must run before DrawRuler uses
 * it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace HanPhoto.Control
{
    public sealed class HanPhotoRulerImpl : ScrollViewer
    {
        //static
        static HanPhotoRulerImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HanPhotoRulerImpl),
                new FrameworkPropertyMetadata(typeof(HanPhotoRulerImpl)));
        }

        //private 
        #region private member

        private ContentControl contentControl = null;
        private Canvas canvas = null;

        /// <summary>
        /// Current angle in degrees, shown at the ruler's center; drags keep it wrapped to about
        /// -180..180.
        /// </summary>
        private double m_angle;
        /// <summary>
        /// Pixels per degree, used by both mapping helpers and by drag sensitivity.
        /// </summary>
        private int m_scale;
        /// <summary>
        /// True from left button press until release; read by the engine through GetIsRotating.
        /// </summary>
        private bool m_isRotating;
        #endregion

        //ctor
        public HanPhotoRulerImpl()
        {
            // Builds the canvas before any handler or OnApplyTemplate can call DrawRuler.
            SetRulerProperty();

            // Preview events fire before the child lines and labels see the mouse, so a drag works
            // anywhere on the ruler.
            PreviewMouseLeftButtonDown += HanPhotoRulerImpl_PreviewMouseLeftButtonDown;
            PreviewMouseMove += HanPhotoRulerImpl_MouseMove;            
            PreviewMouseLeftButtonUp += HanPhotoRulerImpl_PreviewMouseLeftButtonUp;
            
        }

        #region public method
        public bool IsRotating
        {
            get { return m_isRotating; }
        }

        /// <summary>
        /// Resets angle, scale and rotation flag and replaces the whole content with a fresh
        /// ContentControl and Canvas; nothing is drawn until DrawRuler runs.
        /// </summary>
        public void SetRulerProperty()
        {
            m_angle = 0;
            m_scale = 10;
            m_isRotating = false;
            contentControl = new ContentControl();
            this.Content = contentControl;
            canvas = new Canvas();
            contentControl.Content = canvas;

            VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }        

        /// <summary>
        /// Resets the same state but keeps the existing canvas and redraws it at once.
        /// </summary>
        public void InitRuler()
        {
            m_angle = 0;
            m_scale = 10;
            m_isRotating = false;
            DrawRuler();        
        }
        #endregion

        //util method
        private void DrawRuler()
        {
            // Each redraw rebuilds every line and label from scratch.
            canvas.Children.Clear();

            // Degrees between labelled major ticks.
            int cnDistance = 5;

            // Number of minor ticks drawn for each major step.
            int cnSparseness = 10;

            // Vertical light-dark-light gradient; tick colors are sampled from it by y position.
            GradientStopCollection collection = new GradientStopCollection(3);
            GradientStop st = new GradientStop(Color.FromRgb(245, 245, 245), 0);
            GradientStop st1 = new GradientStop(Color.FromRgb(129, 129, 129), 0.5);
            GradientStop st2 = new GradientStop(Color.FromRgb(245, 245, 245), 1);
            
            collection.Add(st);
            collection.Add(st1);
            collection.Add(st2);

            LinearGradientBrush lgBrush = new LinearGradientBrush(collection, 90);

            // Light line drawn one pixel below each tick, giving every tick a paired highlight
            // stroke.
            Brush moveLineBrush = new SolidColorBrush(Color.FromRgb(240, 240, 240));
            
            
            // Vertical baseline at x 1 spanning the control height.
            Line l1 = new Line();
            l1.X1 = 1;
            l1.Y1 = 0;
            l1.X2 = 1;
            l1.Y2 = this.Height;
            l1.StrokeThickness = 1;
            l1.Stroke = lgBrush;
            canvas.Children.Add(l1);

            Line l2 = new Line();
            l2.X1 = 1;
            l2.Y1 = 0;
            l2.X2 = 1;
            l2.Y2 = this.Height;
            l2.StrokeThickness = 1;
            l2.Stroke = lgBrush;
            canvas.Children.Add(l2);

            // Finds the angles at the top and bottom edges and snaps them to multiples of 5. With
            // height 365, m_angle 0 and scale 10, the top gives 18.25, rounded up to 20, and the
            // bottom gives -18.15, so (-23.15/5) floors to -5 and the bound is -25; the loop then
            // walks 20, 15, ..., -25.
            double oppOrder = angleFromWin(0);
            double curOrder = angleFromWin(this.Height - 1);
            oppOrder = Math.Ceiling(oppOrder / cnDistance) * cnDistance;
            curOrder = Math.Floor((curOrder - cnDistance) / cnDistance) * cnDistance;

            int cnCurrentAngle = (int)oppOrder;

            // Walks major steps from the top angle downward; larger angles lie higher on the
            // ruler.
            while (cnCurrentAngle >= curOrder)
            {
                
                // Integer division gives 0 here, so the step falls back to 1 degree and the minor
                // ticks go at cnCurrentAngle, +1, ..., +9.
                int divide = cnDistance / cnSparseness;
                if (divide == 0)
                    divide = 1;                

                int curBinDraw = 0;
                while (curBinDraw < cnSparseness)
                {
                    int binpos = (int)winFromAngle(cnCurrentAngle + curBinDraw * divide);                    
                    // Ticks within 32 pixels of the top or bottom edge are skipped, keeping both
                    // margins clear.
                    if (binpos < 32 || binpos + 32 >= this.Height)
                    {
                        ++curBinDraw;
                        continue;
                    }
                    
                    // The gradient offset is y divided by 365, so a tick at y 182.5 gets the
                    // darkest middle color and any y past 365 clamps to the end color.
                    Brush minLineBrush = new SolidColorBrush(GetColor(collection, (double)(binpos / 365.0)));

                    // Minor tick, 6 pixels long.
                    Line ll2 = new Line();
                    ll2.X1 = 2;
                    ll2.Y1 = binpos;
                    ll2.X2 = 8;
                    ll2.Y2 = binpos;
                    ll2.StrokeThickness = 1;
                    ll2.Stroke = minLineBrush;
                    
                    canvas.Children.Add(ll2);

                    Line ll3 = new Line();
                    ll3.X1 = 2;
                    ll3.Y1 = binpos + 1;
                    ll3.X2 = 8;
                    ll3.Y2 = binpos + 1;
                    ll3.StrokeThickness = 1;
                    ll3.Stroke = moveLineBrush;
                    canvas.Children.Add(ll3);

                    ++curBinDraw;
                }   

                // curBinDraw is reused here to hold the major tick's y position.
                curBinDraw = (int)winFromAngle(cnCurrentAngle);
                if (curBinDraw < 32 || curBinDraw + 32 >= this.Height)
                {
                    // The angle must be stepped before continue, or the loop would never reach its
                    // lower bound.
                    cnCurrentAngle -= cnDistance;
                    continue;
                }

                Brush mainLineBrush = new SolidColorBrush(GetColor(collection, (double)(curBinDraw / 365.0)));

                // Major tick, 12 pixels long.
                Line ll0 = new Line();
                ll0.X1 = 2;
                ll0.Y1 = curBinDraw;
                ll0.X2 = 14;
                ll0.Y2 = curBinDraw;
                ll0.StrokeThickness = 1;
                ll0.Stroke = mainLineBrush;
                
                canvas.Children.Add(ll0);

                Line ll1 = new Line();
                ll1.X1 = 2;
                ll1.Y1 = curBinDraw + 1;
                ll1.X2 = 14;
                ll1.Y2 = curBinDraw + 1;
                ll1.StrokeThickness = 1;
                ll1.Stroke = moveLineBrush;
                canvas.Children.Add(ll1);

                Label lb = new Label();
                // Labels show the wrapped angle, so a tick at 185 reads -175; the label is raised
                // 12 pixels so its text sits near the tick.
                lb.Content = String.Format("{0:F0}", constrainAngle(cnCurrentAngle));
                lb.FontSize = 12;
                lb.Foreground = new SolidColorBrush(Color.FromRgb(102, 102, 102));
                Canvas.SetLeft(lb, 30);
                Canvas.SetTop(lb, curBinDraw - 12);
                canvas.Children.Add(lb);

                cnCurrentAngle -= cnDistance;
            }

            // Large label showing the current angle to one decimal, raised 26 pixels from the
            // vertical center.
            Label l = new Label();
            l.Content = String.Format("{0:F1}", m_angle);
            l.FontSize = 16;
            l.FontWeight = FontWeights.UltraBold;
            l.Foreground = new SolidColorBrush(Color.FromRgb(51, 51, 51));
            l.Background = new SolidColorBrush(Color.FromRgb(245, 245, 245));

            // Fades from transparent at both ends to opaque between 0.2 and 0.8; used as the
            // label's 10 pixel top and bottom border so it blends into the ruler.
            GradientStopCollection collection1 = new GradientStopCollection(4);
            GradientStop stL = new GradientStop(Color.FromArgb(0, 245, 245, 245), 0);
            GradientStop stL1 = new GradientStop(Color.FromArgb(255, 245, 245, 245), 0.2);
            GradientStop stL2 = new GradientStop(Color.FromArgb(255, 245, 245, 245), 0.8);
            GradientStop stL3 = new GradientStop(Color.FromArgb(0, 245, 245, 245), 1);

            collection1.Add(stL);
            collection1.Add(stL1);
            collection1.Add(stL2);
            collection1.Add(stL3);

            LinearGradientBrush lgBrush1 = new LinearGradientBrush(collection1, 90);
            


            l.BorderThickness = new Thickness(0, 10, 0, 10);
            l.BorderBrush = lgBrush1;
            Canvas.SetLeft(l, 30);
            Canvas.SetTop(l, Height / 2 - 16 - 10);            
            canvas.Children.Add(l);         
        }
        #region  helper function
        /// <summary>
        /// Sorts the stops, then linearly interpolates between the pair that brackets offset,
        /// rounding the fraction to two decimals; offsets at or beyond 0 and 1 return the end
        /// colors. With stops at 0, 0.5 and 1, offset 0.25 gives a fraction of 0.5, so each channel
        /// is 245 + (129 - 245) * 0.5 = 187.
        /// </summary>
        static Color GetColor(GradientStopCollection collection, double offset)
        {
            var array = collection.OrderBy(x => x.Offset).ToArray();
            if (offset <= 0) return array[0].Color;
            if (offset >= 1) return array[array.Length - 1].Color;
            var t1 = array[0];
            GradientStop t2 = null;

            foreach (var t in array)
            {
                if (t.Offset >= offset)
                {
                    t2 = t;
                    break;
                }
                t1 = t;
            }
            offset = Math.Round((offset - t1.Offset) / (t2.Offset - t1.Offset), 2);
            var r = (byte)((t2.Color.R - t1.Color.R) * offset + t1.Color.R);
            var g = (byte)((t2.Color.G - t1.Color.G) * offset + t1.Color.G);
            var b = (byte)((t2.Color.B - t1.Color.B) * offset + t1.Color.B);
            return Color.FromRgb(r, g, b);
        }

        /// <summary>
        /// Angle to y: the current angle sits at Height / 2 and each degree above it moves up
        /// m_scale pixels. With height 365, m_angle 0 and scale 10, angle 5 maps to 182.5 - 50 =
        /// 132.5.
        /// </summary>
        private double winFromAngle(double angle)
        {
            double win = this.Height / 2 - (angle - m_angle) * m_scale;
            return win;
        }

        /// <summary>
        /// Exact inverse of winFromAngle.
        /// </summary>
        private double angleFromWin(double win)
        {
            double angle = m_angle + (this.Height / 2 - win) / m_scale;
            return angle;
        }
        #endregion

        #region  MouseEvent handler
        /// <summary>
        /// Snapshot taken on press; each move is measured from it rather than from the previous
        /// move, so the angle follows the total drag distance.
        /// </summary>
        private Point m_pressed_Point;
        private double m_pressed_angle;

        private void HanPhotoRulerImpl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_pressed_Point = e.GetPosition(null);
            m_pressed_angle = m_angle;
            m_isRotating = true;
            // Capture keeps moves and the release arriving even when the pointer leaves the ruler.
            CaptureMouse();            
        }

        private void HanPhotoRulerImpl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point curPoint = e.GetPosition(null);
                double diffX = curPoint.X - m_pressed_Point.X;
                double diffY = curPoint.Y - m_pressed_Point.Y;

                // Dragging down 50 pixels at scale 10 adds 5 degrees; since a larger m_angle moves
                // the ticks down, the marks follow the pointer.
                m_angle = constrainAngle(m_pressed_angle + diffY / m_scale);

                DrawRuler();

                // The engine gets the new angle on every move, not only on release.
                HanPhotoApp.Instance.PhotoEngineSite.SetRadian(m_angle);

            }
        }

        private void HanPhotoRulerImpl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_isRotating = false;

            // Sends the final angle once more, then releases the capture taken on press.
            HanPhotoApp.Instance.PhotoEngineSite.SetRadian(m_angle);
            ReleaseMouseCapture();
        }
       
        /// <summary>
        /// Wraps any angle into about -180..180: 190 becomes 370, whose remainder is 10, giving
        /// -170; -190 becomes -10, raised to 350, giving 170.
        /// </summary>
        private double constrainAngle(double x)
        {
            x = Math.IEEERemainder(x + 180, 360);
            if (x < 0)
                x += 360;
            return x - 180;
        }
        #endregion        

        //override method
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Draws once the template is applied, when the control first becomes usable.
            DrawRuler();
        }
    }
}
