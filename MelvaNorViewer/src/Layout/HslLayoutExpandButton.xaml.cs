/*
 * Button that shows an arrow image from the application image manager and raises Restore when
 * clicked, with IsOutline as a dependency property that XAML bindings can observe. The arrow image
 * is held through the ArrowImage setter, which raises the image's RefCount on assignment and calls
 * Dispose on the image it replaces. Dispose therefore releases the image just by assigning null,
 * and a flag makes any second call return at once.
 */
using Talretec.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

using Image = Talretec.Controls.Image;

namespace Hsl.Layout
{
    /// <summary>
    /// Interaction logic for ExpandButton.xaml
    /// </summary>
    public partial class HslLayoutExpandButton : Button, IDisposable
    {
        #region Using Properties
        /// <summary>
        /// Backed by IsOutlineProperty, so setting it notifies bindings; it defaults to false.
        /// </summary>
        public bool IsOutline
        {
            get { return (bool)GetValue(IsOutlineProperty); }
            set { SetValue(IsOutlineProperty, value); }
        }

        public static readonly DependencyProperty IsOutlineProperty =
            DependencyProperty.Register("IsOutline", typeof(bool), typeof(HslLayoutExpandButton), new PropertyMetadata(false));
        #endregion

        /// <summary>
        /// 화살표 이미지
        /// </summary>
        private Image arrowImage;

        private bool disposed;

        #region Delegates and Events
        public delegate void ExpandButtonClick(object sender, EventArgs e);
        public event ExpandButtonClick Restore;
        #endregion

        #region Using Propertis
        /// <summary>
        /// 화살표 이미지
        /// </summary>
        public Image ArrowImage
        {
            get { return this.arrowImage; }
            // Assigning the same image is ignored, so one image is not counted twice; otherwise
            // the old image is disposed before the new one is stored and its RefCount raised.
            set
            {
                if (this.arrowImage != value)
                {
                    this.arrowImage?.Dispose();
                    this.arrowImage = value;
                    if (this.arrowImage != null) this.arrowImage.RefCount++;
                }
            }
        }
        #endregion

        #region Constructor
        public HslLayoutExpandButton()
        {
            InitializeComponent();

            IsOutline = false;
            // Goes through the property rather than the field so that the image's RefCount
            // includes this button.
            ArrowImage = HslApp.ImageManager.GetImage("thumbnail_unfold_arrow.png");
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed == true)
                return;

            // Only the explicit Dispose path releases the image, and the flag is set either way so
            // later calls do nothing.
            if(disposing)
            {
                ArrowImage = null;
            }

            this.disposed = true;
        }
        #endregion

        #region Events
        public void SetOutline(bool isOutline)
        {
            IsOutline = isOutline;
        }
        #endregion

        #region Events
        /// <summary>
        /// 보기 상태 바꾸기
        /// </summary>
        /// <param name="sender">이벤트 대상 객체</param>
        /// <param name="e">이벤트 파라미터</param>
        void Button_Click(object sender, RoutedEventArgs e)
        {
            // Passes on the original sender and routed args, and does nothing when no handler is
            // attached.
            Restore?.Invoke(sender, e);
        }
        #endregion
    }
}
