using System;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hocr.View
{
    /// <summary>
    /// Interaction logic for HocrMainView.xaml 
    /// </summary>
    public partial class HocrMainView : UserControl, IDisposable
    {
        /// <summary>
        /// 좌우 이동 결정 비율
        /// </summary>
        private const double HorizontalChangeRatio = 0.1;
        
        /// <summary>
        /// 현황판 영역 닫기 Grid너비
        /// </summary>
        private const double CollapsedThumbnailViewAreaWidth = 2.0;

        /// <summary>
        /// 현황판 영역 Grid최소너비
        /// </summary>
        private const double ThumbnailViewAreaMinWidth = 68.0;

        /// <summary>
        /// 현황판 영역 Grid최대너비
        /// </summary>
        private const double ThumbnailViewAreaMaxWidth = 300.0;
        private bool disposed = false;

        /// <summary>
        /// 현황판 컨트롤
        /// </summary>
        public HocrThumbnailCtrl ThumbnailCtrl
        {
            get;
            private set;
        }

        /// <summary>
        /// 그림 뷰
        /// </summary>
        public HocrImageView ImageView
        {
            get;
            private set;
        }

        /// <summary>
        /// 썸네일 영역의 Grid Column에 대한 참조
        /// </summary>
        private ColumnDefinition ThumbnailViewAreaColumn
        {
            get;
            set;
        }

        /// <summary>
        /// 썸네일 영역을 숨기기 전 Column의 너비
        /// </summary>
        private double ThumbnailViewAreaWidthBeforeHide
        {
            get;
            set;
        }

        /// <summary>
        /// 스플리터에 대한 배경색
        /// </summary>
        private SolidColorBrush SplitterBackgroundBrush
        {
            get;
            set;
        }

        /// <summary>
        /// 현황판이 접혔을 때 스플리터에 대한 배경색
        /// </summary>
        private SolidColorBrush CollapsedSplitterBackgroundBrush
        {
            get;
            set;
        }

        /// <summary>
        /// 접혀진 상태에서 커서가 스플리터에 접근했을때 스플리터에 대한 배경색
        /// </summary>
        private SolidColorBrush CollapsedSplitterMouseEnterBrush
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public HocrMainView()
        {
            this.InitializeComponent();

            this.ThumbnailCtrl = new HocrThumbnailCtrl();

            this.ThumbnailViewArea.Loaded += new RoutedEventHandler(this.ThumbnailViewArea_Loaded);
            this.ThumbnailViewSplitter.MouseEnter += new MouseEventHandler(this.ThumbnailViewSplitter_MouseEnter);
            this.ThumbnailViewSplitter.MouseLeave += new MouseEventHandler(this.ThumbnailViewSplitter_MouseLeave);
            this.ThumbnailViewSplitter.DragDelta += new DragDeltaEventHandler(this.ThumbnailViewSplitter_DragDelta);

            this.ImageView = new HocrImageView();
            this.ImageView.MouseDown += new MouseButtonEventHandler(this.ImageView_MouseDown);

            this.ThumbnailViewAreaColumn = this.MainView.ColumnDefinitions[0];
            this.ThumbnailViewAreaColumn.MaxWidth = ThumbnailViewAreaMaxWidth;

            this.SplitterBackgroundBrush = (SolidColorBrush)HocrApp.ControlEngine.SkinManager.Dic["_FrameWindow.Border.Default"];
            this.CollapsedSplitterBackgroundBrush = new SolidColorBrush((Color)HocrApp.ControlEngine.SkinManager.Dic["B8"]);
            this.CollapsedSplitterMouseEnterBrush = new SolidColorBrush((Color)HocrApp.ControlEngine.SkinManager.Dic["L6"]);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
                this.UnregisterEvent();

                if (ThumbnailCtrl != null) ThumbnailCtrl.Dispose();
                if (ImageView != null) { ImageView.Dispose(); ImageView = null; }
            }
            disposed = true;
        }
        
        /// <summary>
        /// Unregister events
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.ThumbnailViewArea != null)
            {
                this.ThumbnailViewArea.Loaded -= new RoutedEventHandler(this.ThumbnailViewArea_Loaded);
            }
            
            if (this.ImageView != null)
            {
                this.ImageView.MouseDown -= new MouseButtonEventHandler(this.ImageView_MouseDown);
            }

            if (this.ThumbnailViewSplitter != null)
            {
                this.ThumbnailViewSplitter.MouseEnter -= new MouseEventHandler(this.ThumbnailViewSplitter_MouseEnter);
                this.ThumbnailViewSplitter.MouseLeave -= new MouseEventHandler(this.ThumbnailViewSplitter_MouseLeave);
                this.ThumbnailViewSplitter.DragDelta -= new DragDeltaEventHandler(this.ThumbnailViewSplitter_DragDelta);
            }
        }

        /// <summary>
        /// 현황판 호스트에 표시될때 발생되는 핸들러, 현황판 표시
        /// </summary>
        /// <param name="sender">이벤트가 발생되는 객체</param>
        /// <param name="e">이벤트에 대한 정보</param>
        private void ThumbnailViewArea_Loaded(object sender, RoutedEventArgs e)
        {
            // Content is attached on Loaded, after the template parts exist; ImageView is added
            // to the grid only when it is not already there.
            this.ThumbnailViewArea.Content = this.ThumbnailCtrl.Panel.GetNativeImpl();
            if (!this.ImageViewArea.Children.Contains(this.ImageView))
                this.ImageViewArea.Children.Add(this.ImageView);
        }

        /// <summary>
        /// 포커스 받기
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            HocrApp.Instance.FrameWindow.Focus(); // single click을 통해서 give focus 되지 않을시 keyboard focus를 잡아준다
        }

        #region 현황판 영역 열기/닫기 핸들러

        /// <summary>
        /// 스플리터 마우스 진입시 발생되는 핸들러, 스플리터 커서모양 변경
        /// </summary>
        /// <param name="sender">이벤트를 발생시킨 객체</param>
        /// <param name="e">이벤트 정보</param>
        private void ThumbnailViewSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // The cursor is overridden application-wide and cleared on leave.
            Mouse.OverrideCursor = Cursors.SizeWE;

            //현황판 영역이 보일 때
            if (this.ThumbnailViewArea.Visibility == Visibility.Visible) return;

            //현황판 영역이 접혔을 때
            this.ThumbnailViewSplitter.Background = this.CollapsedSplitterMouseEnterBrush;
        }

        /// <summary>
        /// 스플리터 마우스 이탈시 발생되는 핸들러, 스플리터 커서모양 복구
        /// </summary>
        /// <param name="sender">이벤트를 발생시킨 객체</param>
        /// <param name="e">이벤트 정보</param>
        private void ThumbnailViewSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = null;

            //현황판 영역이 보일 때
            if (this.ThumbnailViewArea.Visibility == Visibility.Visible) return;

            //현황판 영역이 접혔을 때
            this.ThumbnailViewSplitter.Background = this.CollapsedSplitterBackgroundBrush;
        }

        /// <summary>
        /// 스플리터 위치 변경시 발생되는 핸들러
        /// </summary>
        /// <param name="sender">이벤트를 발생시킨 객체</param>
        /// <param name="e">이벤트 정보</param>
        private void ThumbnailViewSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //현황판 영역이 보여지고 있을 경우
            if (this.ThumbnailViewArea.Visibility == Visibility.Visible)
            {
                //현황판 영역을 숨길 조건에 들어갔을 때
                if (e.HorizontalChange <= 0d - (ThumbnailViewAreaMinWidth * HorizontalChangeRatio))
                {
                    if (this.ThumbnailViewAreaColumn.Width.Value <= ThumbnailViewAreaMinWidth)
                    {
                        this.HideThumbnailViewArea();
                    }
                }
            }
            //현황판 영역이 숨겨진 상태에서 현황판 영역을 표시하는 조건에 들어갔을 때
            else if (e.HorizontalChange >= ThumbnailViewAreaMinWidth * HorizontalChangeRatio)
            {
                // Exact comparison works because HideThumbnailViewArea sets the width to exactly
                // 2.0.
                if (this.ThumbnailViewAreaColumn.Width.Value == CollapsedThumbnailViewAreaWidth)
                {
                    this.ShowhumbnailViewArea(ThumbnailViewAreaMinWidth);
                }
            }
        }

        /// <summary>
        /// 현황판 영역 숨김
        /// </summary>
        private void HideThumbnailViewArea()
        {
            //이미 현황판 영역이 숨겨져 있으면
            if (this.ThumbnailViewArea.Visibility != Visibility.Visible) return;

            // Width is saved before it is overwritten so ShowhumbnailViewArea can restore it when
            // called with a width of zero or less.
            this.ThumbnailViewAreaWidthBeforeHide = this.ThumbnailViewAreaColumn.Width.Value;
            // Min and max are both pinned to 2 px so the splitter cannot drag the collapsed column
            // wider.
            this.ThumbnailViewAreaColumn.MaxWidth = CollapsedThumbnailViewAreaWidth;
            this.ThumbnailViewAreaColumn.MinWidth = CollapsedThumbnailViewAreaWidth;
            this.ThumbnailViewAreaColumn.Width = new GridLength(CollapsedThumbnailViewAreaWidth, GridUnitType.Pixel);
            this.ThumbnailViewArea.Visibility = Visibility.Collapsed;

            this.ThumbnailViewSplitter.Background = this.CollapsedSplitterMouseEnterBrush;
            this.ThumbnailViewSplitter.ToolTip = HocrApp.StringManager.GetString("IDS_ThumbnailViewOpenMsg");

            // A wider splitter while collapsed gives the mouse a larger target to grab and drag
            // open.
            this.ThumbnailViewSplitter.Width = 10;
        }

        /// <summary>
        /// 현황판 영역 복구
        /// </summary>
        /// <param name="width">
        /// 복구하고자 하는 현황판 너비
        /// 0보다 작을 경우 숨기기 전 너비 값으로
        /// 0보다 큰 경우 주어진 값으로 너비를 설정한다
        /// </param>
        private void ShowhumbnailViewArea(double width)
        {
            //이미 현황판 영역이 보여져 있으면
            if (this.ThumbnailViewArea.Visibility == Visibility.Visible) return;

            // Min and max are restored before Width is set so the new width is not clamped to the
            // collapsed 2 px.
            this.ThumbnailViewAreaColumn.MaxWidth = ThumbnailViewAreaMaxWidth;
            this.ThumbnailViewAreaColumn.MinWidth = ThumbnailViewAreaMinWidth;
            if (0d < width)
            {
                this.ThumbnailViewAreaColumn.Width = new GridLength(width, GridUnitType.Pixel);
            }
            else
            {
                this.ThumbnailViewAreaColumn.Width = new GridLength(this.ThumbnailViewAreaWidthBeforeHide, GridUnitType.Pixel);
            }
            this.ThumbnailViewArea.Visibility = Visibility.Visible;

            this.ThumbnailViewSplitter.Background = this.SplitterBackgroundBrush;
            this.ThumbnailViewSplitter.ToolTip = null;
            this.ThumbnailViewSplitter.Width = 1;
        }

        #endregion
    }
}
