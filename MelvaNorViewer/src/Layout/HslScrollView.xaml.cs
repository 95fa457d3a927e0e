namespace Hsl.Layout;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using HslAppModule;
using Hsl.Define;
using Hsl.View;
using Talretec.Controls;


public partial class HslScrollView : Grid, IDisposable, HslAppModule.IHslViewScrollSiteCli
{
    /// <summary>
    /// Used only by the page up/down buttons to look up the owning frame; Dispose clears it, after
    /// which both buttons do nothing.
    /// </summary>
    private HslFrameProxy FrameProxy = null;
    private HslViewHost m_ViewHost = null;
    /// <summary>
    /// Last position the host set through SetScrollPos; GetScrollPos returns this rather than the
    /// bar's live Value, and the ValueChanged handlers snap the bar back to it.
    /// </summary>
    private double m_VerticalScrollBarPos = 0.0;
    private double m_HorizontalScrollBarPos = 0.0;
    /// <summary>
    /// Margin passed to GetWindowImage each time the snapshot image is taken.
    /// </summary>
    private Thickness margin;
    /// <summary>
    /// Offset in DIPs at which ViewPaneCache was last arranged during a splitter drag;
    /// ArrangeOverride skips re-arranging when the new offset equals it.
    /// </summary>
    private System.Windows.Point m_Diff = new System.Windows.Point();

    /// <summary>
    /// Baseline captured by OnEnterSizeMove or ShowCacheImage. offsetStart is the host offset
    /// multiplied by zoomStart, so it uses the same units as the offset ArrangeOverride computes
    /// later.
    /// </summary>
    private int zoomMode;
    private System.Windows.Point offsetStart;
    private double zoomStart;
    /// <summary>
    /// True only between ResizingStarted and ResizingCompleted; ArrangeOverride moves the cache
    /// image only while it is set.
    /// </summary>
    private bool isStartDragSplitter;
    private bool m_IsConvertVisibility = false;        // ViewHost의 Visibility 를 Visible로 바꿨는지에 대한 여부
    /// <summary>
    /// Set by HslScrollView_SizeChanged while a deferred switch back to a visible host is queued.
    /// This keeps a second one from being queued, and ResizingDelta collapses the host only while
    /// it is set.
    /// </summary>
    public bool IsConvertVisibility
    {
        get
        {
            return m_IsConvertVisibility;
        }
        set
        {
            if (value != m_IsConvertVisibility)
            {
                m_IsConvertVisibility = value;
            }
        }
    }

    /// <summary>
    /// False once the host has been released by Dispose.
    /// </summary>
    public bool IsMouseInside
    {
        get
        {
            if (m_ViewHost == null)
            {
                return false;
            }
            return m_ViewHost.IsMouseInside;
        }
    }

    private bool disposed = false;

    public delegate void MouseHoverEventHandler(object sender);
    public delegate void NativeViewChangedFocusHandler(object sender);
    /// <summary>
    /// These re-raise the host's hover, leave and focus notifications with this scroll view as the
    /// sender instead of the host.
    /// </summary>
    public event MouseHoverEventHandler ScrollViewMouseHover;
    public event MouseHoverEventHandler ScrollViewMouseLeave;
    public event NativeViewChangedFocusHandler NativeViewSetFocus;
    /// <summary>
    /// Becomes the DataContext at the end of the constructor; ShowCacheImage, HideCacheImage and
    /// the real-time update path switch the cache image and host between visible and collapsed
    /// through its properties.
    /// </summary>
    private HslScrollViewModel m_ViewModel = new HslScrollViewModel();

    /// <summary>
    /// 생성자
    /// </summary>
    public HslScrollView(HslFrameProxy frame, 
        int viewStyle, System.Windows.Visibility visibilityVerticalScrollbar, System.Windows.Visibility visibilityHorizontalScrollbar, 
        Thickness margin, bool isSupportRuler)
    {
        Talretec.Controls.ProfileUtil.Begin("HslScrollView 생성자");

        InitializeComponent();

        FrameProxy = frame;
        this.margin = margin;
        // The host must exist before InitScrollbar, SetViewScroll and RegisterEvent run, because
        // RegisterEvent reads m_ViewHost.ViewStyle without a null check and VisibleScrollbar reads
        // the style to show the page buttons.
        ViewPane.Children.Add(CreateViewHost(frame, viewStyle));

        InitScrollbar(visibilityVerticalScrollbar, visibilityHorizontalScrollbar);
        // Registers this object with the host, which from then on can call SetScrollSize,
        // SetScrollPos and the other scroll-site members.
        m_ViewHost.SetViewScroll(this);

        PageDownButton.ToolTip = HslApp.StringManager.GetString("IDS_PageDownButtonTooltip", false);
        PageUpButton.ToolTip = HslApp.StringManager.GetString("IDS_PageUpButtonTooltip", false);

        RegisterEvent();

        this.DataContext = m_ViewModel;
    }

    #region IDisposable Members

    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// A second call returns at once. UnRegisterEvent has to run before the host is disposed and
    /// nulled, since it reads m_ViewHost.ViewStyle to decide which handlers to remove.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (disposed)
        {
            return;
        }

        if (disposing)
        {
            UnRegisterEvent();

            ViewPane.Children.Clear();

            FrameProxy = null;
            if (m_ViewHost != null)
            {
                m_ViewHost.Dispose();
                m_ViewHost = null;
            }
        }

        disposed = true;
    }
    #endregion
    #region Public Property

    public HslViewHost ViewHost
    {
        get
        {
            return m_ViewHost;
        }
    }

    /// <summary>
    /// ViewID and WorkingPageIndex dereference the host directly, so they need a live host and are
    /// valid only before Dispose.
    /// </summary>
    public int ViewID
    {
        get
        {
            return m_ViewHost.ViewProxy.GetViewID();
        }
    }

    public int WorkingPageIndex
    {
        get { return m_ViewHost.ViewProxy.GetWorkingPageIndex(); }
    }
    public bool IsFocused
    {
        get
        {
            if (m_ViewHost == null)
            {
                return false;
            }

            return m_ViewHost.IsFocused;
        }
    }

    #endregion
    #region Protected Function


    protected override void OnRender(System.Windows.Media.DrawingContext dc)
    {
        base.OnRender(dc);
    }

    /// <summary>
    /// Does extra work only during a splitter drag. It measures EditorViewPane in pixels and, in
    /// fit mode, gets the zoom the host would choose at that size. It computes the host's
    /// zoom-scaled offset there and moves ViewPaneCache by its difference from offsetStart, so the
    /// snapshot lines up with where the live view will be.
    /// </summary>
    protected override System.Windows.Size ArrangeOverride(System.Windows.Size arrangeSize)
    {
        System.Windows.Size size = base.ArrangeOverride(arrangeSize);

        if (isStartDragSplitter)
        {
            double cx = CoordinateUtil.DipToPixel(EditorViewPane.ActualWidth, true);
            double cy = CoordinateUtil.DipToPixel(EditorViewPane.ActualHeight, false);
            System.Windows.Size viewSize = new System.Windows.Size(cx, cy);

            // zoom fit 모드일 경우 ViewPaneCache 의 ScaleTransform 중심을 현재 보여지는 offset 과 동일하게 맞춘다.
            double newZoom = zoomStart;
            if (zoomMode == HslDef.eZoomModeFit)
            {
                // Example: zoomStart 1.0 and a fit zoom of 0.8 at the narrower size give ScaleX =
                // ScaleY = 0.8, centered at offsetStart converted to DIPs.
                newZoom = m_ViewHost.GetZoomFit(viewSize);
                if (newZoom != zoomStart)
                {
                    ScaleTransform scale = null;
                    // An existing ScaleTransform is reused and updated in place; any other
                    // transform is replaced by a new one. HideCacheImage later puts the host's own
                    // transform back.
                    if (ViewPaneCache.RenderTransform != null)
                    {
                        scale = ViewPaneCache.RenderTransform as ScaleTransform;
                    }
                    if (scale == null)
                    {
                        scale = new ScaleTransform(1, 1);
                    }

                    scale.ScaleX = newZoom / zoomStart;
                    scale.ScaleY = newZoom / zoomStart;
                    scale.CenterX = CoordinateUtil.PixelToDip(offsetStart.X, true);
                    scale.CenterY = CoordinateUtil.PixelToDip(offsetStart.Y, false);

                    ViewPaneCache.RenderTransform = scale;
                }
            }

            // Offset the host would use at the new size and zoom, multiplied by that zoom so it
            // uses the same units as offsetStart.
            var offsetCurrent = m_ViewHost.GetOffset(viewSize, newZoom);
            offsetCurrent.X *= newZoom;
            offsetCurrent.Y *= newZoom;
            // Rounding to three decimals keeps floating-point noise from counting as movement and
            // triggering a new Arrange on every pass.
            double cdx = System.Math.Round(offsetCurrent.X - offsetStart.X, 3);
            double cdy = System.Math.Round(offsetCurrent.Y - offsetStart.Y, 3);

            cdx = CoordinateUtil.PixelToDip(cdx, true);
            cdy = CoordinateUtil.PixelToDip(cdy, false);

            // With no movement, the diff is still recorded so that a later nonzero offset is
            // compared against zero. The cache keeps the placement from base.ArrangeOverride.
            if (cdx == 0 && cdy == 0)
            {
                m_Diff.X = cdx;
                m_Diff.Y = cdy;
                return size;
            }

            if (m_Diff.X == cdx && m_Diff.Y == cdy)
            {
                return size;
            }

            m_Diff.X = cdx;
            m_Diff.Y = cdy;
            System.Windows.Size renderSize = ViewPaneCache.RenderSize;

            // A negative shift moves the image left or up, so the size grows by the same amount to
            // keep the far edge in place. Example: cdx = -12 arranges at x = -12 with width + 12.
            if (m_Diff.X < 0)
            {
                renderSize.Width += System.Math.Abs(cdx);
            }
            if (m_Diff.Y < 0)
            {
                renderSize.Height += System.Math.Abs(cdy);
            }

            ViewPaneCache.Arrange(new Rect(new System.Windows.Point(m_Diff.X, m_Diff.Y), renderSize));
        }

        return size;
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
    }

    #endregion
    #region HslScrollView Event Handler

    /// <summary>
    /// Drop is hooked only for styles IsAllowDrop accepts, and focus forwarding only for Page
    /// style. UnRegisterEvent tests the same conditions, so the view style must not change in
    /// between. Removal works with new delegate instances because delegates compare equal by target
    /// and method.
    /// </summary>
    private void RegisterEvent()
    {
        if (IsAllowDrop(m_ViewHost.ViewStyle))
        {
            this.Drop += new DragEventHandler(HslScrollView_Drop);
        }

        this.GotFocus += new RoutedEventHandler(HslScrollView_Focus);
        this.LostFocus += new RoutedEventHandler(HslScrollView_LostFocus);
        this.SizeChanged += new SizeChangedEventHandler(HslScrollView_SizeChanged);
        this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(HslScrollView_IsVisibleChanged);

        if (m_ViewHost != null)
        {
            m_ViewHost.NativeViewMouseHover += new HslViewHost.MouseHoverEventHandler(NativeView_MouseHover);
            m_ViewHost.NativeViewMouseLeave += new HslViewHost.MouseHoverEventHandler(NativeView_MouseLeave);

            if (m_ViewHost.ViewStyle == (int)HslViewStyle.Page)
            {
                m_ViewHost.NativeViewSetFocus += new HslViewHost.NativeViewChangedFocusHandler(NativeView_SetFocus);
            }
        }
    }

    private void UnRegisterEvent()
    {
        if (IsAllowDrop(m_ViewHost.ViewStyle))
        {
            this.Drop -= new DragEventHandler(HslScrollView_Drop);
        }

        this.GotFocus -= new RoutedEventHandler(HslScrollView_Focus);
        this.LostFocus -= new RoutedEventHandler(HslScrollView_LostFocus);
        this.SizeChanged -= new SizeChangedEventHandler(HslScrollView_SizeChanged);
        this.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(HslScrollView_IsVisibleChanged);

        if (m_ViewHost != null)
        {
            m_ViewHost.NativeViewMouseHover -= new HslViewHost.MouseHoverEventHandler(NativeView_MouseHover);
            m_ViewHost.NativeViewMouseLeave -= new HslViewHost.MouseHoverEventHandler(NativeView_MouseLeave);

            if (m_ViewHost.ViewStyle == (int)HslViewStyle.Page)
            {
                m_ViewHost.NativeViewSetFocus -= new HslViewHost.NativeViewChangedFocusHandler(NativeView_SetFocus);
            }
        }
    }

    /// <summary>
    /// Returns without action when only a width change of exactly 4.667 DIPs (after rounding)
    /// occurred, for example 800 to 795.333, even if the height also changed. Otherwise, with
    /// EnableRealTimeUpdate on, it queues one Background-priority operation that makes the host
    /// visible and clears the pending flag.
    /// </summary>
    private void HslScrollView_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (e.WidthChanged == false && e.HeightChanged == false)
        {
            return;
        }

        if (e.WidthChanged == true)
        {
            if (System.Math.Abs(System.Math.Round(e.PreviousSize.Width - e.NewSize.Width, 3)) == 4.667)
            {
                return;
            }
        }
        // 실시간 갱신 옵션이 활성화 되어 있는 경우
        // ViewHost가 Visibility.Visible 상태고, ConvertVisibility 상태가 false인 경우
        // ConvertVisibility를 true로 변경하고, 실시간으로 줌이 먹히도록 ViewHost를 Visible로 변환 한다
        if (HslApp.ControlEngine.Framework.IsOption("EnableRealTimeUpdate") &&
            IsConvertVisibility == false)
        {
            IsConvertVisibility = true;
            this.Dispatcher.BeginInvoke((System.Action)delegate()
            {
                m_ViewModel.ViewHostVisibility = Visibility.Visible;
                IsConvertVisibility = false;
            }, DispatcherPriority.Background);
        }
    }

    /// <summary>
    /// The selected border is drawn only in split-screen mode. Marking the event handled stops
    /// GotFocus and LostFocus from bubbling past this view.
    /// </summary>
    private void HslScrollView_Focus(object sender, RoutedEventArgs e)
    {
        if (HslApp.Instance.Current.LayoutManager.NormalViewProperty.IsSplitScreen() == true)
        {
            ActivateSelectedBorder();
        }

        e.Handled = true;
    }

    private void HslScrollView_LostFocus(object sender, RoutedEventArgs e)
    {
        if (HslApp.Instance.Current.LayoutManager.NormalViewProperty.IsSplitScreen() == true)
        {
            DeactivateSelectedBorder();
        }

        e.Handled = true;
    }

    /// <summary>
    /// Passes WPF's effective visibility, which also depends on ancestors, to the native view.
    /// </summary>
    private void HslScrollView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (m_ViewHost != null && m_ViewHost.ViewProxy != null)
        {
            m_ViewHost.ViewProxy.SetVisible((bool)e.NewValue);
        }
    }

    private void HslScrollView_Drop(object sender, DragEventArgs e)
    {
    }

    private void NativeView_MouseHover(object sender)
    {
        if (ScrollViewMouseHover != null)
        {
            ScrollViewMouseHover(this);
        }
    }

    private void NativeView_MouseLeave(object sender)
    {
        if (ScrollViewMouseLeave != null)
        {
            ScrollViewMouseLeave(this);
        }
    }

    private void NativeView_SetFocus(object sender)
    {
        if (NativeViewSetFocus != null)
        {
            NativeViewSetFocus(this);
        }
    }

    #endregion

    /// <summary>
    /// This and the following forwarding methods do nothing once Dispose has released the host.
    /// </summary>
    public void SetFocus()
    {
        if (m_ViewHost != null)
        {
            m_ViewHost.Focus();
        }
    }

    public void OnChangeLayout()
    {
        if (m_ViewHost != null)
        {
            m_ViewHost.OnChangeLayout();
        }
    }

    public void DestroyMediaController()
    {
        if (m_ViewHost != null)
        {
            m_ViewHost.DestroyMediaController();
        }
    }

    public void InvalidateView()
    {
        if (m_ViewHost != null)
        {
            m_ViewHost.InvalidateView();
        }
    }

    public void ChangedSkin()
    {
        if (m_ViewHost != null)
        {
            m_ViewHost.ChangedSkin();
        }
    }

    /// <summary>
    /// Shows the snapshot without setting isStartDragSplitter, so ArrangeOverride does not
    /// reposition it for this kind of drag.
    /// </summary>
    public void NotifyStartDrag()
    {
        ShowCacheImage();
    }

    public void NotifyEndDrag()
    {
        HideCacheImage();
    }

    #region IHslViewScroll 인터페이스
    /// <summary>
    /// Records zoom mode, zoom and zoom-scaled offset as the baseline that ArrangeOverride compares
    /// against; always returns true.
    /// </summary>
    public bool OnEnterSizeMove()
    {
        zoomMode = m_ViewHost.GetZoomMode();
        zoomStart = m_ViewHost.GetZoom();

        offsetStart = m_ViewHost.GetOffset();
        offsetStart.X *= zoomStart;
        offsetStart.Y *= zoomStart;
        return true;
    }

    /// <summary>
    /// Repeated calls are ignored until ResizingCompleted. The snapshot is taken before the host is
    /// told resizing began, and ShowCacheImage may replace the baseline when the host's offset is
    /// nonzero.
    /// </summary>
    public void ResizingStarted()
    {
        if (isStartDragSplitter == true)
        {
            return;
        }

        isStartDragSplitter = true;
        ShowCacheImage();
        m_ViewHost?.OnResizingStarted();
    }

    /// <summary>
    /// Does nothing unless a resize was started; otherwise it restores the live host before
    /// notifying it.
    /// </summary>
    public void ResizingCompleted()
    {
        if (isStartDragSplitter == false)
        {
            return;
        }

        isStartDragSplitter = false;
        HideCacheImage();
        m_ViewHost?.OnResizingCompleted();
    }

    /// <summary>
    /// While the snapshot is showing, it gives the host the pane's new size in pixels. With
    /// real-time update on and a restore pending, it queues a collapse at Normal priority, which
    /// runs ahead of the Background-priority restore queued by HslScrollView_SizeChanged.
    /// </summary>
    public void ResizingDelta()
    {
        if (m_ViewModel.CacheImageVisibility == Visibility.Visible)
        {
            double cx = CoordinateUtil.DipToPixel(EditorViewPane.ActualWidth, true);
            double cy = CoordinateUtil.DipToPixel(EditorViewPane.ActualHeight, false);
            System.Windows.Size viewSize = new System.Windows.Size(cx, cy);

            m_ViewHost.OnChangingSize(viewSize);
        }

        if (HslApp.ControlEngine.Framework.IsOption("EnableRealTimeUpdate") && 
            IsConvertVisibility && 
            m_ViewModel.ViewHostVisibility == Visibility.Visible)
        {
            this.Dispatcher.BeginInvoke((System.Action)delegate ()
            {
                m_ViewModel.ViewHostVisibility = Visibility.Collapsed;
            }, DispatcherPriority.Normal);
        }
    }

    /// <summary>
    /// False when there is no host; otherwise it returns the host's result.
    /// </summary>
    public bool CloseActiveObject()
    {
        if (m_ViewHost == null)
            return false;

        return m_ViewHost.CloseActiveObject();
    }

    public void Serialize(bool isSave)
    {
        m_ViewHost?.Serialize(isSave);
    }

    /// <summary>
    /// Returns a screen position on the vertical track for a 1-based page index, or (0,0) when the
    /// index is below 1, the template is not applied, the bar is not visible or there is no scroll
    /// range. Example: viewport 1000, Maximum 4000, a 400-pixel track and page 3 give track top +
    /// 400 × 0.25 × 2 = +200 pixels.
    /// </summary>
    public System.Windows.Point GetScrollDevicePos(int pageIndex)
    {
        if (pageIndex < 1)
        {
            return new System.Windows.Point(0, 0);
        }
        if (VerticalScrollBar.Track == null)
        {
            return new System.Windows.Point(0, 0);
        }
        if (VerticalScrollBar.Visibility != Visibility.Visible)
        {
            return new System.Windows.Point(0, 0);
        }
        if (VerticalScrollBar.Maximum == 0)
        {
            return new System.Windows.Point(0, 0);
        }

        System.Windows.Point p = VerticalScrollBar.Track.PointToScreen(new System.Windows.Point(0, 0));

        if (VerticalScrollBar.Maximum > 0)
        {
            double scrollOffsetLimit = VerticalScrollBar.ViewportSize / VerticalScrollBar.Maximum;
            p.Y += CoordinateUtil.DipToPixel(VerticalScrollBar.Track.ActualHeight, false) * (scrollOffsetLimit * (pageIndex - 1));
        }
        return p;
    }
    #endregion

    #region 보조 함수
    /// <summary>
    /// 활성화 되어 있을 때, 활성화 테두리를 그린다
    /// </summary>
    public void ActivateSelectedBorder()
    {
        // The skin brush is applied only when the lookup yields one; otherwise the outline keeps
        // its current brush.
        SolidColorBrush brush = (SolidColorBrush)HslApp.SkinManager.Dic["SplitScreen.Border.Selected"];
        if (brush != null)
        {
            OutlineBorder.BorderBrush = brush;
        }
    }

    /// <summary>
    /// 비활성화 되어 있을 때, 활성화 테두리를 삭제한다
    /// </summary>
    public void DeactivateSelectedBorder()
    {
        OutlineBorder.BorderBrush = System.Windows.Media.Brushes.Transparent;
    }

    /// <summary>
    /// Hover 나 Selected 되었을 때, 활성화에 따른 Inline 테두리를 그린다
    /// </summary>
    public void ActivateHoverBorder()
    {
        // The inner border always takes the hover brush. The outline takes it only when the view
        // is unfocused, so the selected border drawn on focus is kept.
        SolidColorBrush brush = (SolidColorBrush)HslApp.SkinManager.Dic["SplitScreen.Border.Hover"];
        if (brush != null)
        {
            InlineBorder.BorderBrush = brush;

            if (IsFocused == false)
            {
                OutlineBorder.BorderBrush = brush;
            }
        }
    }

    /// <summary>
    /// Hover가 해제되었을 때, Inline 테두리를 삭제한다
    /// </summary>
    public void DeactivateHoverBorder()
    {
        // Clears the outline only when unfocused, for the same reason ActivateHoverBorder leaves a
        // focused outline alone.
        InlineBorder.BorderBrush = System.Windows.Media.Brushes.Transparent;
		
        if (IsFocused == false)
        {
            OutlineBorder.BorderBrush = System.Windows.Media.Brushes.Transparent;
        }
    }

    /// <summary>
    /// 분할 화면 모드일 때, ScrollView를 두르는 활성화 테두리를 그린다
    /// </summary>
    public void ActivateBorder()
    {
        // Thicknesses come from the skin; DeactivateBorder sets both to zero.
        Thickness outlineThickness = (Thickness)HslApp.SkinManager.Dic["SplitScreen.Border.Thickness.Outline"];
        OutlineBorder.BorderThickness = outlineThickness;
        Thickness inlineThickness = (Thickness)HslApp.SkinManager.Dic["SplitScreen.Border.Thickness.Inline"];
        InlineBorder.BorderThickness = inlineThickness;
    }

    /// <summary>
    /// 분할 화면 모드일 때, ScrollView의 활성화 테두리를 삭제한다
    /// </summary>
    public void DeactivateBorder()
    {
        OutlineBorder.BorderThickness = new Thickness(0);
        InlineBorder.BorderThickness = new Thickness(0);
    }

    /// <summary>
    /// Returns at once if nothing changed. A WPF ScrollBar keeps Value between Minimum and Maximum
    /// with the viewport separate, so Maximum is total minus page. Example: totalY 5000 and pageY
    /// 800 give Maximum 4200 with viewport 800. When content is smaller than the page, Maximum is
    /// 0.
    /// </summary>
    public void SetScrollSize(int totalX, int totalY, int pageX, int pageY)
    {
        if (VerticalScrollBar.Maximum == totalY && VerticalScrollBar.ViewportSize == pageY &&
            HorizontalScrollBar.Maximum == totalX && HorizontalScrollBar.ViewportSize == pageX)
        {
            return;
        }

        HorizontalScrollBar.LargeChange = pageX;
        VerticalScrollBar.LargeChange = pageY;
        VerticalScrollBar.ViewportSize = pageY;
        if (totalY >= pageY)
        {
            VerticalScrollBar.Maximum = totalY - pageY;
        }
        else
        {
            VerticalScrollBar.Maximum = 0;
        }
        HorizontalScrollBar.ViewportSize = pageX;
        if (totalX >= pageX)
        {
            HorizontalScrollBar.Maximum = totalX - pageX;
        }
        else
        {
            HorizontalScrollBar.Maximum = 0;
        }

        // Content within 2 pixels of the page counts as fitting. Example: totalX 802 and pageX 800
        // disable and collapse the horizontal bar even though Maximum becomes 2.
        int supportPageX = pageX + 2;       // Padding + BorderThickness(1) * 2
        int supportPageY = pageY + 2;

        // 가로로 확장가능 할 경우에는 각 Scrollbar에 Margin을 적용시키기 위해 ScrollView의 Padding을 0으로 설정한다. 
        if (IsSupportScroll(HslDef.SB_HORZ) == true)
        {
            EnableScrollbar(HslDef.SB_HORZ, (totalX <= supportPageX) == false);
        }
        if (IsSupportScroll(HslDef.SB_VERT) == true)
        {
            EnableScrollbar(HslDef.SB_VERT, (totalY <= supportPageY) == false);
        }

        // 가로로 확장하지 않았을 경우, 세로로 확장가능 하고, ScrollBar가 보여지는게 허용된다면 미리 만들어 둔 가짜 ScrollBar를 Visible 시킨다.
        if (IsSupportScroll(HslDef.SB_HORZ) == true)
        {
            Visibility visibilityScrollBar = Visibility.Visible;
            if (totalX <= supportPageX)
            {
                visibilityScrollBar = Visibility.Collapsed;
            }
            VisibleScrollbar(HslDef.SB_HORZ, visibilityScrollBar);
        }
        // The starting value is Visible and the inner branch only sets Visible again. So for every
        // style except HwpShow and PdfViewer, the vertical bar stays visible but disabled when
        // content fits, and only those two styles collapse it.
        if (IsSupportScroll(HslDef.SB_VERT) == true)
        {
            Visibility visibilityScrollBar = Visibility.Visible;
            if (totalY <= supportPageY)
            {
                if (IsHiddenVerticalScrollBarStyle(this.ViewHost.ViewStyle))
                {
                    if (HorizontalScrollBar.Visibility == Visibility.Visible)
                    {
                        visibilityScrollBar = Visibility.Visible;
                    }
                }
                else
                {
                    visibilityScrollBar = Visibility.Collapsed;
                }
            }
            VisibleScrollbar(HslDef.SB_VERT, visibilityScrollBar);
        }
    }

    /// <summary>
    /// Unlike SetScrollSize, it does not skip unchanged values, does not set LargeChange and uses
    /// no 2-pixel tolerance. It is ignored when both page sizes are 0.
    /// </summary>
    public void ResetScrollSize(int totalX, int totalY, int pageX, int pageY)
    {
        if (pageX == 0 && pageY == 0)
        {
            return;
        }

        VerticalScrollBar.ViewportSize = pageY;
        if (totalY >= pageY)
        {
            VerticalScrollBar.Maximum = totalY - pageY;
        }
        else
        {
            VerticalScrollBar.Maximum = 0;
        }
        HorizontalScrollBar.ViewportSize = pageX;
        if (totalX >= pageX)
        {
            HorizontalScrollBar.Maximum = totalX - pageX;
        }
        else
        {
            HorizontalScrollBar.Maximum = 0;
        }

        // 가로로 확장가능 할 경우에는 각 Scrollbar에 Margin을 적용시키기 위해 ScrollView의 Padding을 0으로 설정한다. 
        if (IsSupportScroll(HslDef.SB_HORZ) == true)
        {
            EnableScrollbar(HslDef.SB_HORZ, (totalX <= pageX) == false);
        }
        if (IsSupportScroll(HslDef.SB_VERT) == true)
        {
            EnableScrollbar(HslDef.SB_VERT, (totalY <= pageY) == false);
        }

        // 가로로 확장하지 않았을 경우, 세로로 확장가능 하고, ScrollBar가 보여지는게 허용된다면 미리 만들어 둔 가짜 ScrollBar를 Visible 시킨다.
        if (IsSupportScroll(HslDef.SB_HORZ) == true)
        {
            Visibility visibilityScrollBar = Visibility.Visible;
            if (totalX <= pageX)
            {
                visibilityScrollBar = Visibility.Collapsed;
            }
            VisibleScrollbar(HslDef.SB_HORZ, visibilityScrollBar);
        }
        if (IsSupportScroll(HslDef.SB_VERT) == true)
        {
            Visibility visibilityScrollBar = Visibility.Visible;
            if (totalY <= pageY)
            {
                if (IsHiddenVerticalScrollBarStyle(this.ViewHost.ViewStyle))
                {
                    // Hidden keeps the column's space while hiding the bar. VisibleScrollbar
                    // applies Hidden only to a bar that is currently Visible, so a collapsed bar
                    // stays collapsed.
                    visibilityScrollBar = Visibility.Hidden;
                }
                else
                {
                    visibilityScrollBar = Visibility.Collapsed;
                }
            }
            VisibleScrollbar(HslDef.SB_VERT, visibilityScrollBar);
        }
    }

    public void ResetScrollPos()
    {
    }

    public void ResetScrollPos(int index)
    {
    }

    /// <summary>
    /// This and the next two getters return 0 for a bar the host does not support, and otherwise
    /// the bar's range value truncated to int.
    /// </summary>
    public int GetScrollLimit(int bar)
    {
        if (IsSupportScroll(bar) == true)
        {
            switch (bar)
            {
                case HslDef.SB_HORZ:
                    return (int)HorizontalScrollBar.Maximum;
                case HslDef.SB_VERT:
                    return (int)VerticalScrollBar.Maximum;
            }
        }
        return 0;
    }

    public int GetScrollMin(int bar)
    {
        if (IsSupportScroll(bar) == true)
        {
            switch (bar)
            {
                case HslDef.SB_HORZ:
                    return (int)HorizontalScrollBar.Minimum;
                case HslDef.SB_VERT:
                    return (int)VerticalScrollBar.Minimum;
            }
        }

        return 0;
    }

    public int GetViewportSize(int bar)
    {
        if (IsSupportScroll(bar) == true)
        {
            switch (bar)
            {
                case HslDef.SB_HORZ:
                    return (int)HorizontalScrollBar.ViewportSize;
                case HslDef.SB_VERT:
                    return (int)VerticalScrollBar.ViewportSize;
            }
        }

        return 0;
    }

    /// <summary>
    /// Unlike the range getters, it does not check whether the host supports the bar.
    /// </summary>
    public bool IsEnableScrollbar(int bar)
    {
        switch (bar)
        {
            case HslDef.SB_HORZ:
                return HorizontalScrollBar.IsEnabled;
            case HslDef.SB_VERT:
                return VerticalScrollBar.IsEnabled;
        }

        return false;
    }


   
    /// <summary>
    /// Caches the bar's Value after assignment, not pos, so a value coerced into the range is what
    /// gets stored. Example: Maximum 4200 and pos 5000 cache 4200.
    /// </summary>
    public void SetScrollPos(int bar, int pos)
    {
        switch (bar)
        {
            case HslDef.SB_HORZ:
                HorizontalScrollBar.Value = pos;
                m_HorizontalScrollBarPos = HorizontalScrollBar.Value;
                break;
            case HslDef.SB_VERT:
                VerticalScrollBar.Value = pos;
                m_VerticalScrollBarPos = VerticalScrollBar.Value;
                break;
        }
    }

    /// <summary>
    /// Returns the host-confirmed position, which can differ from the bar's Value while the thumb
    /// is being dragged.
    /// </summary>
    public int GetScrollPos(int bar)
    {
        switch (bar)
        {
            case HslDef.SB_HORZ:
                return (int)m_HorizontalScrollBarPos;
            case HslDef.SB_VERT:
                return (int)m_VerticalScrollBarPos;
        }

        return 0;
    }

    /// <summary>
    /// IsVisible also reflects ancestors and layout, so it can be false even when the bar's own
    /// Visibility is Visible.
    /// </summary>
    public bool IsVisibleScrollbar(int bar)
    {
        switch (bar)
        {
            case HslDef.SB_HORZ:
                return HorizontalScrollBar.IsVisible;
            case HslDef.SB_VERT:
                return VerticalScrollBar.IsVisible;
        }

        return false;
    }

    /// <summary>
    /// Along the bar it reports only the Track length, without the arrow buttons; across the bar it
    /// reports thickness plus margins. A dimension stays 0 until the template supplies a Track.
    /// </summary>
    public System.Windows.Size GetScrollSize(int bar)
    {
        System.Windows.Size rtVisibleSize;
        rtVisibleSize = new System.Windows.Size();

        switch (bar)
        {
            case HslDef.SB_HORZ:
                if (HorizontalScrollBar.Track != null)
                {
                    rtVisibleSize.Width = CoordinateUtil.DipToPixel(HorizontalScrollBar.Track.ActualWidth, true);
                }
                rtVisibleSize.Height = CoordinateUtil.DipToPixel(HorizontalScrollBar.ActualHeight + HorizontalScrollBar.Margin.Top + HorizontalScrollBar.Margin.Bottom, false);
                break;
            case HslDef.SB_VERT:
                rtVisibleSize.Width = CoordinateUtil.DipToPixel(VerticalScrollBar.ActualWidth + VerticalScrollBar.Margin.Left + VerticalScrollBar.Margin.Right, true);
                if (VerticalScrollBar.Track != null)
                {
                    rtVisibleSize.Height = CoordinateUtil.DipToPixel(VerticalScrollBar.Track.ActualHeight, false);
                }
                break;
        }

        return rtVisibleSize;
    }

    /// <summary>
    /// Fixed answers: the vertical bar is always shown and the horizontal one is not.
    /// </summary>
    public bool IsAlwaysShowScrollBar(int bar)
    {
        switch (bar)
        {
            case HslDef.SB_HORZ:
                return false;
            case HslDef.SB_VERT:
                return true;
        }

        return false;
    }
  
    /// <summary>
    /// Returns 0 when the host does not support the bar or the template has no Track; otherwise it
    /// returns Track.Value converted and truncated to int.
    /// </summary>
    public int GetTrackPos(int bar)
    {
        if (IsSupportScroll(bar) == true)
        {
            switch (bar)
            {
                case HslDef.SB_HORZ:
                    if (HorizontalScrollBar.Track != null)
                    {
                        return (int)CoordinateUtil.DipToPixel(HorizontalScrollBar.Track.Value, false);
                    }
                    break;
                case HslDef.SB_VERT:
                    if (VerticalScrollBar.Track != null)
                    {
                        return (int)CoordinateUtil.DipToPixel(VerticalScrollBar.Track.Value, true);
                    }
                    break;
            }
        }
        return 0;
    }
    #endregion

    #region 가상 ScrollBar 이벤트 핸들러
    /// <summary>
    /// Unless the thumb is being dragged, and always for HwpShow style, the bar is snapped back to
    /// the cached position, so it moves only when the host confirms through SetScrollPos. The
    /// requested NewValue is still sent to the host with the converted command code.
    /// </summary>
    private void VerticalScrollBar_ValueChanged(object sender, System.Windows.RoutedEventArgs args)
    {
        ScrollEventArgs eventArgs = args as ScrollEventArgs;
        if (eventArgs == null)
        {
            return;
        }

        if (eventArgs.ScrollEventType != ScrollEventType.ThumbTrack || 
            m_ViewHost.ViewStyle == (int)HslViewStyle.HwpShow)
        {
            VerticalScrollBar.Value = m_VerticalScrollBarPos;
        }

        if (m_ViewHost != null)
        {
            int type = ConvertScrollCommandType(eventArgs.ScrollEventType);
            int pos = (int)eventArgs.NewValue;
            m_ViewHost.OnScroll(HslDef.SB_VERT, type, pos);
        }
    }

    /// <summary>
    /// Same flow as the vertical handler, except that no view style disables thumb tracking here.
    /// </summary>
    private void HorizontalScrollBar_ValueChanged(object sender, System.Windows.RoutedEventArgs args)
    {
        ScrollEventArgs eventArgs = args as ScrollEventArgs;
        if (eventArgs == null)
        {
            return;
        }

        if (eventArgs.ScrollEventType != ScrollEventType.ThumbTrack)
        {
            HorizontalScrollBar.Value = m_HorizontalScrollBarPos;
        }

        if (m_ViewHost != null)
        {
            int type = ConvertScrollCommandType(eventArgs.ScrollEventType);
            int pos = (int)eventArgs.NewValue;
            m_ViewHost.OnScroll(HslDef.SB_HORZ, type, pos);
        }
    }

    /// <summary>
    /// Does nothing without a frame proxy or a resolvable frame. It moves focus to this view's host
    /// if needed before running the next-page action; PageUpButton_Click does the same with the
    /// previous-page action.
    /// </summary>
    private void PageDownButton_Click(object sender, RoutedEventArgs e)
    {
        if (FrameProxy == null)
        {
            return;
        }

        HslFrame frame = HslApp.Instance.GetFrame(FrameProxy);
        if (frame == null)
        {
            return;
        }

        if (IsFocused == false)
        {
            SetFocus();
        }
        frame.ExecuteAction(HslAID.HSLAID_MOVE_NEXT_PAGE);
    }

    private void PageUpButton_Click(object sender, RoutedEventArgs e)
    {
        if (FrameProxy == null)
        {
            return;
        }

        HslFrame frame = HslApp.Instance.GetFrame(FrameProxy);
        if (frame == null)
        {
            return;
        }

        if (IsFocused == false)
        {
            SetFocus();
        }

        frame.ExecuteAction(HslAID.HSLAID_MOVE_PREV_PAGE);
    }
    #endregion

    #region Ruler
    #endregion

    #region 뷰 생성

    /// <summary>
    /// Creates the host only on the first call and returns the existing one after that.
    /// </summary>
    private FrameworkElement CreateViewHost(HslFrameProxy frame, int viewStyle)
    {
        if (m_ViewHost == null)
        {
            m_ViewHost = new HslViewHost(frame, viewStyle);
        }

        return m_ViewHost;
    }
    #endregion

    #region 보조 함수
    /// <summary>
    /// Does nothing if the snapshot is already showing. If GetWindowImage returns null, the live
    /// host stays visible and no visibility changes.
    /// </summary>
    private void ShowCacheImage()
    {
        if (m_ViewModel.CacheImageVisibility == Visibility.Visible)
        {
            return;
        }

        m_ViewModel.CacheImageSource = m_ViewHost.GetWindowImage(margin);
        if (m_ViewModel.CacheImageSource != null)
        {
            System.Windows.Point offsetCurrent = m_ViewHost.GetOffset();
            if (offsetCurrent.X != 0 || offsetCurrent.Y != 0)
            {
                // zoom 과 offset 값이 모두 0일 경우(0이 확보된 시점에는 해당 기능을 실행시키지 않는다, 즉 문서 열 당시에는 실행되지 않음), CacheImage를 기준으로 Offset 이 잡히도록
                zoomMode = m_ViewHost.GetZoomMode();
                zoomStart = m_ViewHost.GetZoom();

                offsetStart = offsetCurrent;
                offsetStart.X *= zoomStart;
                offsetStart.Y *= zoomStart;
            }

            m_ViewModel.CacheImageVisibility = Visibility.Visible;
            m_ViewModel.ViewHostVisibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Switches back to the live host. The cache's RenderTransform is reset to the host's at Normal
    /// priority afterward, which discards the ScaleTransform ArrangeOverride may have installed.
    /// </summary>
    private void HideCacheImage()
    {
        if (m_ViewModel.CacheImageVisibility == Visibility.Collapsed)
        {
            return;
        }
        m_ViewModel.CacheImageVisibility = Visibility.Collapsed;
        m_ViewModel.ViewHostVisibility = Visibility.Visible;

        this.Dispatcher.BeginInvoke((System.Action)delegate ()
        {
            ViewPaneCache.RenderTransform = m_ViewHost.RenderTransform;
        }, DispatcherPriority.Normal);
    }

    /// <summary>
    /// VisibleScrollbar returns early when a bar already has the requested visibility, so a value
    /// equal to the current one changes nothing.
    /// </summary>
    private void InitScrollbar(Visibility visibilityVerticalScrollbar, Visibility visibilityHorizontalScrollbar)
    {
        VisibleScrollbar(HslDef.SB_VERT, visibilityVerticalScrollbar);
        VisibleScrollbar(HslDef.SB_HORZ, visibilityHorizontalScrollbar);
    }

    /// <summary>
    /// False when the host has been released.
    /// </summary>
    private bool IsSupportScroll(int bar)
    {
        return m_ViewHost?.IsSupportScroll(bar) == true;
    }

    private void EnableScrollbar(int bar, bool isEnable)
    {
        switch (bar)
        {
            case HslDef.SB_HORZ:
                HorizontalScrollBar.IsEnabled = isEnable;
                break;
            case HslDef.SB_VERT:
                VerticalScrollBar.IsEnabled = isEnable;
                break;
        }
    }

    /// <summary>
    /// Row 1 and column 1 of ScrollView hold the bars and use GridUnitType.Auto, so they size to
    /// their content and the bar's visibility decides the space taken. Hidden and Collapsed are
    /// applied only to a bar that is currently Visible. Showing the vertical bar also shows the
    /// page buttons for styles that have them; nothing here hides those buttons again.
    /// </summary>
    private void VisibleScrollbar(int bar, Visibility visibility)
    {
        if (bar == HslDef.SB_HORZ)
        {
            if (HorizontalScrollBar.Visibility == visibility)
            {
                return;
            }

            switch (visibility)
            {
                case Visibility.Visible:
                    ScrollView.RowDefinitions[1].Height = new GridLength(CoordinateUtil.DipToPixel(HorizontalScrollBar.ActualHeight, false), GridUnitType.Auto);
                    HorizontalScrollBar.Visibility = visibility;
                    break;
                case Visibility.Hidden:
                    if (HorizontalScrollBar.Visibility == Visibility.Visible)
                    {
                        ScrollView.RowDefinitions[1].Height = new GridLength(CoordinateUtil.DipToPixel(HorizontalScrollBar.ActualHeight, false), GridUnitType.Auto);
                        HorizontalScrollBar.Visibility = visibility;
                    }
                    break;
                case Visibility.Collapsed:
                    if (HorizontalScrollBar.Visibility == Visibility.Visible)
                    {
                        ScrollView.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Auto);
                        HorizontalScrollBar.Visibility = visibility;
                    }
                    break;
            }
        }
        else if (bar == HslDef.SB_VERT)
        {
            if (VerticalScrollBar.Visibility == visibility)
            {
                return;
            }

            switch (visibility)
            {
                case Visibility.Visible:
                    ScrollView.ColumnDefinitions[1].Width = new GridLength(CoordinateUtil.DipToPixel(VerticalScrollBar.ActualWidth, true), GridUnitType.Auto);
                    if (m_ViewHost != null)
                    {
                        if (IsContainPageUpDownButton(m_ViewHost.ViewStyle) == true)
                        {
                            PageUpButton.Visibility = System.Windows.Visibility.Visible;
                            PageDownButton.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                    VerticalScrollPane.Visibility = visibility;
                    VerticalScrollBar.Visibility = visibility;
                    break;
                case Visibility.Hidden:
                    if (VerticalScrollBar.Visibility == Visibility.Visible)
                    {
                        ScrollView.ColumnDefinitions[1].Width = new GridLength(CoordinateUtil.DipToPixel(VerticalScrollBar.ActualWidth, true), GridUnitType.Auto);
                        VerticalScrollPane.Visibility = visibility;
                        VerticalScrollBar.Visibility = visibility;
                    }
                    break;
                case Visibility.Collapsed:
                    if (VerticalScrollBar.Visibility == Visibility.Visible)
                    {
                        ScrollView.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Auto);
                        VerticalScrollPane.Visibility = visibility;
                        VerticalScrollBar.Visibility = visibility;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Maps WPF scroll event types to the SB_* codes passed to OnScroll, and returns -1 for any
    /// other type, such as ScrollEventType.Last.
    /// </summary>
    private int ConvertScrollCommandType(ScrollEventType eventType)
    {
        switch (eventType)
        {
            case ScrollEventType.EndScroll:
                return HslDef.SB_ENDSCROLL;
            case ScrollEventType.First:
                return HslDef.SB_TOP;
            case ScrollEventType.LargeDecrement:
                return HslDef.SB_PAGEUP;
            case ScrollEventType.LargeIncrement:
                return HslDef.SB_PAGEDOWN;
            case ScrollEventType.SmallDecrement:
                return HslDef.SB_LINEUP;
            case ScrollEventType.SmallIncrement:
                return HslDef.SB_LINEDOWN;
            case ScrollEventType.ThumbPosition:
                return HslDef.SB_THUMBPOSITION;
            case ScrollEventType.ThumbTrack:
                return HslDef.SB_THUMBTRACK;
        }
        return -1;
    }

    private bool IsContainPageUpDownButton(int viewStyle)
    {
        switch (viewStyle)
        {
            case (int)HslViewStyle.Page:
            case (int)HslViewStyle.WebView:
            case (int)HslViewStyle.Note:
            case (int)HslViewStyle.Reading:
                return true;
        }

        return false;
    }

    /// <summary>
    /// True for every style except HwpShow and PdfViewer; SetScrollSize and ResetScrollSize use it
    /// to keep a fitting vertical bar visible or hidden rather than collapsed.
    /// </summary>
    private bool IsHiddenVerticalScrollBarStyle(int viewStyle)
    {
        switch (viewStyle)
        {
            case (int)HslViewStyle.HwpShow:
            case (int)HslViewStyle.PdfViewer:
                return false;
        }
        return true;
    }

    private bool IsHiddenHorizontalScrollBarStyle(int viewStyle)
    {
        switch (viewStyle)
        {
            case (int)HslViewStyle.HwpShow:
            case (int)HslViewStyle.PdfViewer:
                return false;
        }
        return true;
    }

    private void InitRulers()
    {
        if (ViewHost == null)
        {
            return;
        }
        HslViewProxy viewProxy = ViewHost.ViewProxy;
        if (viewProxy == null)
        {
            return;
        }
    }

    /// <summary>
    /// RegisterEvent and UnRegisterEvent both call this, so the same view style must give the same
    /// answer at both times.
    /// </summary>
    private bool IsAllowDrop(int viewStyle)
    {
        switch (viewStyle)
        {
            case (int)HslViewStyle.Page:
            case (int)HslViewStyle.WebView:
            case (int)HslViewStyle.Note:
            case (int)HslViewStyle.SlideMaster:
            case (int)HslViewStyle.NoteMaster:
                return true;
        }

        return false;
    }
    #endregion

}
