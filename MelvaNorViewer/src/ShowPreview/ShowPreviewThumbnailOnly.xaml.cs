/*
 * Preview window that holds a thumbnail view and a title bar with a pin toggle and a close button.
 * ShowPreviewView creates it, sets it topmost and gets called back through setUIFixedClick each
 * time the pin is toggled. IsOpen maps to Visibility, and IsFixed decides whether the window
 * collapses when the mouse leaves it. The pin images come from the application image manager and
 * are held through ref-counting setters. Dispose detaches the events wired in the constructor and
 * releases those images.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Talretec.Controls;
using Talretec.Controls.Native;

using HD = Hsl.Define.HslDef;

namespace Hsl.ShowPreview
{
    /// <summary>
    /// ShowPreviewThumbnail.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ShowPreviewThumbnail : Window, IDisposable
    {
        private Image toggledPin;
        /// <summary>
        /// 창고정표시 활성상태 이미지
        /// </summary>
        private Image ToggledPin
        {
            get
            {
                return this.toggledPin;
            }
            // Assigning the same image is ignored; otherwise the replaced image is disposed and
            // RefCount is raised on the new one, so assigning null releases the current image.
            set
            {
                if (this.toggledPin != value)
                {
                    this.toggledPin?.Dispose();
                    this.toggledPin = value;
                    if (this.toggledPin != null) this.toggledPin.RefCount++;
                }
            }
        }
        /// <summary>
        /// 창고정표시 비활성상태 이미지
        /// </summary>
        private Image unToggledPin;
        /// <summary>
        /// Follows the same ref-counting rule as ToggledPin.
        /// </summary>
        private Image UnToggledPin
        {
            get
            {
                return this.unToggledPin;
            }
            set
            {
                if (this.unToggledPin != value)
                {
                    this.unToggledPin?.Dispose();
                    this.unToggledPin = value;
                    if (this.unToggledPin != null) this.unToggledPin.RefCount++;
                }
            }
        }

        /// <summary>
        /// Owner that receives pin-state changes from the toggle handler.
        /// </summary>
        private ShowPreviewView m_ShowPreviewView = null;

        /// <summary>
        /// 창 열림 상태 속성
        /// </summary>
        public bool IsOpen
        {
            // The getter returns true only for Visible, so a window hidden in any other way counts
            // as closed.
            set
            {
                if (value)
                {
                    this.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Visibility = Visibility.Collapsed;
                }
            }
            get
            {
                return this.Visibility == Visibility.Visible;
            }
        }
        /// <summary>
        /// 창 고정 상태 속성
        /// </summary>
        public bool IsFixed
        {
            // Plain auto-property: setting it leaves the pin image unchanged, while SetFixed
            // updates both.
            set;
            get;
        }

        private bool disposed;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="showPreviewView">showPreviewView</param>
        /// <param name="bFixed">바이가 고정되었는지 여부 </param>
        public ShowPreviewThumbnail(ShowPreviewView showPreviewView, bool bFixed)
        {
            this.m_ShowPreviewView = showPreviewView;
            // InitializeComponent has to run before the PART_ elements below are used.
            InitializeComponent();

            this.ToggledPin = HslApp.ImageManager.GetImage("titlebutton_pin_checked.xaml");
            this.UnToggledPin = HslApp.ImageManager.GetImage("titlebutton_pin_unchecked.xaml");

            IsFixed = bFixed;

            this.PART_ToggleButton.Image = this.UnToggledPin;
            this.PART_Close.Image = HslApp.ImageManager.GetImage("titlebutton_close_slider.xaml");
            // Handlers go on Commanding rather than Click, plus MouseLeave, and UnregisterEvent
            // removes the same three.
            RegisterEvent();
        }

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed == true)
                return;

            // Events are detached before the images are released, and the disposed flag makes
            // later calls return at once.
            if (disposing)
            {
                UnregisterEvent();

                this.ToggledPin = null;
                this.UnToggledPin = null;

                if(this.PART_ToggleButton != null)
                {
                    this.PART_ToggleButton.Image = null;
                }
                if(this.PART_Close != null)
                {
                    this.PART_Close.Image = null;
                }
            }

            this.disposed = true;
        }
        #endregion

        #region Events
        /// <summary>
        /// 창 마우스 밖으로 나갔을 때 창 숨기기
        /// </summary>
        /// <param name="sender">이벤트 대상 객체</param>
        /// <param name="e">이벤트 파라미터</param>
        private void ShowPreviewThumbnail_MouseLeave(object sender, MouseEventArgs e)
        {
            // A fixed window stays open when the pointer leaves. For example, with IsFixed false,
            // leaving sets IsOpen false and Visibility becomes Collapsed.
            if (IsFixed == false)
            {
                IsOpen = false;
            }

        }

        /// <summary>
        /// 창 열고 닫기
        /// </summary>
        /// <param name="sender">이벤트 대상 객체</param>
        /// <param name="e">이벤트 파라미터</param>
        private void PART_Close_Click(object sender, EventArgs e)
        {
            // Only collapses the window and neither closes nor disposes it, so it can be shown
            // again.
            IsOpen = false;
        }

        /// <summary>
        /// 창 고정 버튼 클릭 이벤트
        /// </summary>
        /// <param name="sender">이벤트 대상 객체</param>
        /// <param name="e">이벤트 파라미터</param>
        private void PART_ToggleButton_Click(object sender, EventArgs e)
        {
            // The flag is flipped first so the owner gets the new state, and then the pin image is
            // made to match it.
            IsFixed = !IsFixed;
            m_ShowPreviewView.setUIFixedClick(IsFixed);

            if(IsFixed)
            {
                this.PART_ToggleButton.Image = this.ToggledPin;
            }
            else
            {
                this.PART_ToggleButton.Image = this.UnToggledPin;
            }
        }
        #endregion

        /// <summary>
        /// Appends, so each call adds one more child to the pane.
        /// </summary>
        public void SetView(FrameworkElement view)
        {
            this.ThumbnailViewPane.Children.Add(view);
        }

        /// <summary>
        /// Sets the pin state and image without notifying the owner, unlike the toggle handler.
        /// </summary>
        public void SetFixed(bool bFixed)
        {
            IsFixed = bFixed;

            if (IsFixed)
            {
                this.PART_ToggleButton.Image = this.ToggledPin;
            }
            else
            {
                this.PART_ToggleButton.Image = this.UnToggledPin;
            }
        }

        /// <summary>
        /// Null checks cover template parts that may be missing.
        /// </summary>
        private void RegisterEvent()
        {
            if (this.PART_ToggleButton != null)
                this.PART_ToggleButton.Commanding += PART_ToggleButton_Click;

            if (this.PART_Close != null)
                this.PART_Close.Commanding += PART_Close_Click;

            this.MouseLeave += ShowPreviewThumbnail_MouseLeave;
        }

        private void UnregisterEvent()
        {
            if (this.PART_ToggleButton != null)
                this.PART_ToggleButton.Commanding -= PART_ToggleButton_Click;

            if (this.PART_Close != null)
                this.PART_Close.Commanding -= PART_Close_Click;

            this.MouseLeave -= ShowPreviewThumbnail_MouseLeave;
        }
    }
}
