using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Widgets;   
using Talretec.Controls.Native;

namespace Hsl.Controls.Widget
{
    #region HslAnimationTimelineListImpl
    /// <summary>
    /// HslAnimationTimelineListImpl.xaml에 대한 상호 작용 논리
    /// Animation Timeline에서 Item이 보여지는 화면
    /// </summary>
    public sealed class HslAnimationTimelineListImpl : ListBox, IDisposable, Talretec.Controls.Widgets.IEventLocker
    {

        #region Members

        #region private

        /// <summary>
        /// Ruler Class에 접근하기 위한 Notify Method 가진 Interface Caption 변경, Preview 해제시 Indicator Reset 시에 사용
        /// </summary>
        private ITimeLineNotify m_Notifier;
        /// <summary>
        /// HslAnimationTimeline의 Ruler 설정 및 Indector 위치 변경
        /// </summary>
        private HslAnimationTimelineRuler m_Ruler = null;
        /// <summary>
        /// HslAnimationTimeline에서 Animation Preview실행 버튼에 접근
        /// </summary>
        private Talretec.Controls.Widgets.Button m_PlayButton = null;

        /// <summary>
        /// 마우스 왼쪽버튼 내린 위치 저장(드래그 범위를 정하기위해서)
        /// </summary>
        private Nullable<Point> m_LButtonDownStartPoint = null;
        /// <summary>
        /// 마우스 움직임에 사용되는 Enum값을 가짐 Default 와 Drag형태로 구성됨
        /// </summary>
        private MouseMoveStyle m_MouseMoveStyle = MouseMoveStyle.Default;

        HslTimeLineMoveData m_MoveData = new HslTimeLineMoveData();

        /// <summary>
        /// Adorner들이 붙을 Layer
        /// </summary>
        private AdornerLayer m_CaretAdornerLayer;
        /// <summary>
        /// Item의 움직임이 끝나는 위치의 가이드선 Adorner
        /// </summary>
        private HslTimeLineCaretAdorner m_CaretAdorner = null;

        /// <summary>
        /// 접근성 지원 AutomationPeer
        /// </summary>
        private Talretec.Controls.Widgets.Automations.WrapperSelectorAutomationPeer automationPeer;

        /// <summary>
        /// IDispose 사용여부에 사용
        /// </summary>
        private bool disposed;

        #endregion

        #region public

        /// <summary>
        /// HslTimeLineControlBase의 SetGuideline Method 호출하기 위한
        /// HslAnimationTimelineControlImpl의 Interface.
        /// </summary>
        public ITimeLineCtrlSite updateSite { get; set; }

        /// <summary>
        /// Animation Preview 유무
        /// </summary>
        public bool IsAnimationPreviewRun { get; set; }
        /// <summary>
        /// List에서 최근 선택한 Item의 Index 체크
        /// </summary>
        public int LastSelectedItemIndex { get; set; }

        /// <summary>
        /// 마우스 드래그 앤 드롭 Insert 데이타.
        /// </summary>
        HslTimeLineInsertData InsertData { get; set; }
        /// <summary>
        /// 현재 마우스 Style
        /// </summary>
        public MouseMoveStyle CurrentMouseMoveStyle { get { return m_MouseMoveStyle; } }

        /// <summary>
        /// EventLock Control 여부
        /// </summary>
        public bool IsEventLock { get; set; }

        #endregion 
        #endregion

        /// <summary>
        /// 생성 시 기본으로 XAML 리소스와 연결
        /// </summary>
        static HslAnimationTimelineListImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslAnimationTimelineListImpl),
                         new FrameworkPropertyMetadata(typeof(HslAnimationTimelineListImpl)));
        }

        /// <summary>
        /// Listbox생성자
        /// </summary>
        public HslAnimationTimelineListImpl()
        {
            IsAnimationPreviewRun = false;
            // -1 means there is no Shift anchor yet.
            LastSelectedItemIndex = -1;

            this.SelectionChanged += SelectedItemEventHandler;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // One peer is created and reused; Dispose releases it.
            if (automationPeer == null)
            {
                automationPeer = new HslAnimationTimelineListImplAutomationPeer(this);
            }
            return automationPeer;
        }

        /// <summary>
        /// IDispose 인터페이스에서 상속
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// 클래스 속성을 Null로 만들어 메모리 소비 방지
        /// </summary>
        /// <param name="disposing">Dispose에서 True</param>
        private void Dispose(bool disposing)
        {
            // A second Dispose does nothing.
            if (disposed) return;

            if (disposing)
            {
                // The handler is detached first. Clearing the selection below raises
                // SelectionChanged, and the handler would otherwise run against the fields being
                // nulled.
                this.SelectionChanged -= SelectedItemEventHandler;

                // The caret must be removed while the adorner layer is still referenced.
                RemoveCaretAdorner(true);

                m_Notifier = null;
                m_Ruler = null;
                m_PlayButton = null;

                updateSite = null;

                InsertData = null;
                m_LButtonDownStartPoint = null;
                m_CaretAdornerLayer = null;
                m_CaretAdorner = null;
                m_MoveData = null;

                if (SelectionMode == SelectionMode.Single)
                {
                    SelectedItem = null;
                }
                else
                {
                    if (SelectedItems != null && SelectedItems.Count > 0)
                    {
                        SelectedItems.Clear();
                    }
                }

                if (Items != null)
                {
                    // Every entry in Items is cast to HslAnimationTimelineListItem; any other item
                    // type throws here.
                    foreach (HslAnimationTimelineListItem item in Items)
                    {
                        if (item != null)
                        {
                            item.Dispose();
                        }
                    }
                    Items.Clear();
                }

                if (automationPeer != null)
                {
                    automationPeer.Dispose();
                    automationPeer = null;
                }
            }
            disposed = true;
        }

        /// <summary>
        /// 템플릿 적용 시 다중 선택 모드로 설정
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Extended selection is forced each time the template is applied, overriding any style
            // setting.
            SelectionMode = SelectionMode.Extended;
        }

        /// <summary>
        /// HslAnimationTimeline에 부모의 Ruler 설정
        /// </summary>
        /// <param name="ruler">칼라로 애니메이션 범위 표시하는 Class</param>
        public void SetRuler(HslAnimationTimelineRuler ruler)
        {
            m_Ruler = ruler;
        }
        /// <summary>
        /// 저장된 HslAnimationTimelineRuler 값을 전달
        /// </summary>
        /// <returns>Animation 범위 표시 HslAnimationTimelineRuler Class</returns>
        public HslAnimationTimelineRuler GetRuler()
        {
            return m_Ruler;
        }
        /// <summary>
        /// TimeLine 노드 숨김, 선택에 상태에 따른 Indicator 초기화,  ItemClick 후 Indicator인치 조정, 텍스트 변경
        /// Adorner 해제 및 Animation Ruler 재배치 할때 ITimeLineNotify 설정
        /// </summary>
        /// <param name="notifier">HslAnimationTimeline 클래스가 가진 Interface</param>
        public void SetNotifier(ITimeLineNotify notifier)
        {
            m_Notifier = notifier;
        }
        /// <summary>
        /// HslAnimationTimelineListImpl에 ITimeLineNotify 설정
        /// </summary>
        /// <returns>저장된 ITimeLineNotify 값</returns>
        public ITimeLineNotify GetNotifier()
        {
            return m_Notifier;
        }

        public uint GetCurrentContextMenuItemNodeType()
        {
            foreach (HslAnimationTimelineListItem item in Items)
            {
                if (item.GetTimelineControl() != null)
                {
                    HslTimeLineContextButtonImpl button = item.GetTimelineContextButton();
                    if (button != null && button.Visibility == Visibility.Visible)
                    {
                        // At most one row has a visible button after SelectedItemEventHandler, so
                        // this returns that row's node type, or 0 when none is visible. Each row
                        // is expected to hold at least one bar data, and index 0 is read
                        // unchecked.
                        return item.TimeLineBarDatas[0].NodeType;
                    }
                }
            }
            return 0;
        }

        /// <summary>지정된 리스트 항목 비주얼에 대한 시각적 스토리지 영역의 좌표 및 크기를 가져옵니다.</summary>
        /// <returns>
        ///   <see cref="T:System.Windows.Rect"/>
        ///이 <see cref="T:System.Windows.UIElement"/>당 위치 및 크기를 포함합니다.
        /// </returns>
        /// <param name="item">The list item visual for which to retrieve the size of bounding area.</param>
        private Rect GetItemRect(HslAnimationTimelineListItem item)
        {
            if (item == null) return new Rect();

            Rect rt = new Rect();

            try
            {

                // TransformToAncestor throws when the item is not a visual descendant of this
                // list, for example before it is laid out. The catch logs the message and returns
                // a zero-size rect at the origin.
                GeneralTransform tra = item.TransformToAncestor(this);
                rt = tra.TransformBounds(new System.Windows.Rect(new Point(0, 0), item.RenderSize));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return new Rect();
            }

            return rt;
        }
        /// <summary>
        /// IndexNo에 따라 Item의 TimeLineBar에 저장된 데이터를 비교한 HslAnimationTimelineListItem List 반환
        /// nIndexNo의 TimeLineBarDatas의 semGroupIndexNo, ListIndex 사용
        /// </summary>
        /// <param name="listIndex">TimeLineBarData가 가진 Index값</param>
        /// <returns>listIndex와 동일한 HslAnimationTimelineListItem list 반환</returns>
        public List<HslAnimationTimelineListItem> GetEffectGroupItems(int listIndex)
        {
            List<HslAnimationTimelineListItem> items = new List<HslAnimationTimelineListItem>();
            foreach (HslAnimationTimelineListItem item in Items)
            {
                // Rows are grouped by the ListIndex of their first bar data.
                if (item.TimeLineBarDatas[0].ListIndex == listIndex)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Item(Listbox)에서의 마우스 모양을 정함 
        /// 형태 -1(Default, 두 손가락, 소리표시, 선택경로) 0(붙잡고있음), 1(되돌릴 수 없음), 2(이동), 3(오른쪽), 4(오른쪽 방향), 5(왼쪽 방향)
        /// </summary>
        /// <param name="type">마우스 종류 -1, 0, 1, 2, 3, 4, 5 까지 총 7개</param>
        public void SetCursor(int type)
        {
            // While the left button is down, for example while the ruler indicator is dragged,
            // cursor types 4 and 5 are ignored so the drag cursor stays.
            if (type == 4 || type == 5)
            {
                // Ruler에 Indicator Drag중에는 Cursor 모습을 유지
                if (Mouse.LeftButton == MouseButtonState.Pressed) return;
            }

            // Type -1 needs no updateSite. Other types change nothing when updateSite is null.
            if (type == -1)
            {
                Cursor = Cursors.Arrow;
            }
            else if(updateSite != null)
            {
                this.Cursor = updateSite.GetCursor(type);
                // ForceCursor makes this cursor override the cursors of child elements during the
                // drag.
                this.ForceCursor = true;
            }
        }

        /// <summary>
        /// MUI Button(HslAnimationTimelineListImpl.xaml) 설정
        /// </summary>
        /// <param name="button">MUI 버튼</param>
        public void SetPlayButton(Talretec.Controls.Widgets.Button button)
        {
            m_PlayButton = button;
        }
        /// <summary>
        /// 설정한 MUI Button 값 가져옴
        /// </summary>
        /// <returns>Animation PlayButton 객체</returns>
        public Talretec.Controls.Widgets.Button GetPlayButton()
        {
            return m_PlayButton;
        }
        /// <summary>
        ///  Animation 미리보기 횟수에 따른 Animation Preview 실행 버튼 Caption 파라미터 Change 
        /// </summary>
        public void ChangePlayButtonCaption()
        {
            if (m_PlayButton == null) return;

            string caption;
            // A running preview takes priority. Otherwise the caption follows the selection count:
            // none, one, or several.
            if (IsAnimationPreviewRun)
            {
                caption = HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_CancelTranslate", false);
            }
            else
            {
                if (SelectedItems.Count == 0)
                {
                    caption = HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_WS_ANIM_PLAY_ALL", false);
                }
                else if (SelectedItems.Count == 1)
                {
                    caption = HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_WS_ANIM_PLAY_FROM", false);
                }
                else
                {
                    caption = HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_WS_ANIM_PLAY_SELECT", false);
                }
            }

            m_PlayButton.Caption = caption;
            m_PlayButton.ToolTip = caption;
        }
        #region Override

        #region PreviewKey
        /// <summary>
        /// KeyDown시 처리 Return:DialogProcessDialog를 호출한다.
        /// </summary>
        /// <param name="e">이벤트의 데이터</param>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:    // DialogProcess
                    // The edit dialog opens on key down and Return is marked handled so the
                    // ListBox does not act on it.
                    if (m_Notifier != null) m_Notifier.Notify_PopUp_Dialog(1u);
                    e.Handled = true;
                    break;
                case Key.Delete:
                    if (SelectedItems != null)
                    {
                        foreach (HslAnimationTimelineListItem item in SelectedItems)
                        {
                            // Delete only closes the tooltips on key down; the removal itself runs
                            // on key up at 428.
                            item.SetTooltipIsOpen(false);
                        }
                    }
                    e.Handled = true;
                    break;
            }
            base.OnPreviewKeyDown(e);
        }
        /// <summary>
        /// KeyUp시 처리 Delete:선택한Item 제거 처리
        /// </summary>
        /// <param name="e">이벤트의 데이터</param>
        protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.None:
                    break;
                case Key.Return:    // DialogProcess                   
                    e.Handled = true;
                    break;
                case Key.Delete:
                    if (m_Notifier != null) m_Notifier.Notify_DeleteItem();
                    e.Handled = true;
                    break;
                default:
                    break;
            }

            base.OnPreviewKeyUp(e);
        }
        #endregion

        #region PreviewMouse
        /// <summary>
        /// MouseMoveStyle.Drag 상태라면 Cursor 모양 변경
        /// GetMoveItem을 통해 Mouse 이동에 따른 Cursor 위치를 보여줄 Guideline 작업을 처리
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // PreviewMouseMove fires before OnMouseMove. On the move that switches to Drag this
            // handler has already run, so the caret first appears on the following move.
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (m_LButtonDownStartPoint.HasValue)    // 왼쪽 마우스버튼 down 했을 때 위치가 있다면
                {
                    // Change cursor (Dragging)
                    this.SetCursor(2);

                    Point pt = e.GetPosition(this);
                    Rect rt = new Rect(new Point(0, 0), this.RenderSize);
                    if (rt.Contains(pt))
                    {
                        // 드래그 작업 위치 판별
                        m_MoveData = GetMoveItem(pt);

                        // 폴리라인 표기(이동 시각화를 위한)
                        UpdateMoveAdorner();
                    }
                    else
                    {
                        // Outside the list the insert data is reset, but m_MoveData keeps the last
                        // row. The drop at 526 is honoured only when released inside the bounds.
                        this.InsertData = new HslTimeLineInsertData();
                        // Change cursor (Delete Item)
                        this.SetCursor(3);
                    }
                }
            }
        }

        /// <summary>
        /// 마우스 이벤트가 활성화 된 상태에서 마우스 움직임 지속에 따라 발생
        /// </summary>
        /// <param name="e">이벤트 인수 발생시 할당</param>
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // Start dragging
            if (m_MouseMoveStyle == MouseMoveStyle.Default)
            {
                if ((e.LeftButton == MouseButtonState.Pressed) && (m_LButtonDownStartPoint.HasValue))
                {
                    // check distance
                    Point pt = e.GetPosition(this);
                    // The drag starts only after the pointer moves more than the system drag
                    // distance on either axis. This keeps a slightly shaky click from reordering
                    // items.
                    if ((Math.Abs(pt.X - m_LButtonDownStartPoint.Value.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                        (Math.Abs(pt.Y - m_LButtonDownStartPoint.Value.Y) > SystemParameters.MinimumVerticalDragDistance))
                    {
                        if (SelectedItems.Count >= 1)
                        {
                            m_MouseMoveStyle = MouseMoveStyle.Drag;

                            // Stale caret and move data from an earlier drag are cleared before
                            // the new drag begins.
                            RemoveCaretAdorner(true);

                            // Change cursor (Dragging)
                            this.SetCursor(2);

                            // Capturing the mouse keeps move and button-up events coming after the
                            // pointer leaves the list, so the drag always ends at 538.
                            this.CaptureMouse();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 왼쪽 마우스 버튼을 떼면 눌렀던 위치를 초기화
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // The preview handler runs before OnMouseLeftButtonUp, so the start point is already
            // cleared there. A new drag needs a new button down.
            m_LButtonDownStartPoint = null;
        }

        /// <summary>
        /// Drag 상태라면 Item 이동을 처리하고 MouseMoveStyle와 Caret을 초기화
        /// 아니라면 선택된 Item이 있을 때 클릭한 Item을 선택
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                Point pt = e.GetPosition(this);
                Rect rt = new Rect(new Point(0, 0), this.RenderSize);
                if (rt.Contains(pt))
                {
                    // The drop uses the move data recorded by the last pointer move inside the
                    // list; -1 means there is no valid target.
                    int moveIndex = GetDragInsertIndex(m_MoveData);
                    if (moveIndex >= 0)
                    {
                        // Changed item order
                        OnExecuteMoveItem( moveIndex );
                    }
                }

                SetCursor(-1);

                this.ReleaseMouseCapture();

                // This also resets m_MoveData, so it runs before the style returns to Default.
                RemoveCaretAdorner(true);
                m_MouseMoveStyle = MouseMoveStyle.Default;

                // Marking the event handled keeps ancestors from treating the drop as an ordinary
                // click.
                e.Handled = true;
            }
            else
            {
                // When a selection exists, the click is applied on button up instead. Pressing on
                // an already selected row to drag a multi-selection therefore does not collapse it
                // first.
                if (SelectedItems.Count >= 1)
                { 
                    // ContainerFromElement walks from the clicked element up to its row container.
                    // A click on empty space gives null, and SelectCurrentItem then clears the
                    // selection.
                    HslAnimationTimelineListItem item = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as HslAnimationTimelineListItem;
                    SelectCurrentItem(item);
                }
            }
        }
        /// <summary>
        /// 왼쪽 마우스버튼 내린 위치 저장
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            m_LButtonDownStartPoint = new Nullable<Point>(e.GetPosition(this));
        }
            
        /// <summary>
        /// ClickCount가 1이고 ButtonState가 Pressed이고 선택된 Item이 없으면
        /// 클릭한 Item을 선택
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // With nothing selected, the click selects on button down. OnMouseMove only starts a
            // drag when the selection is non-empty, so this lets a press on an unselected row be
            // dragged at once.
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed && SelectedItems.Count < 1)
            {
                HslAnimationTimelineListItem item = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as HslAnimationTimelineListItem;
                SelectCurrentItem(item);
            }
        }

        /// <summary>
        /// 마우스 커서 우측버튼 누르면 item에 지정된 ContextMenu생성
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseRightButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            HslAnimationTimelineListItem item = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as HslAnimationTimelineListItem;
            if (item == null) return;

            // These rows get no context menu, matching the exclusion in SelectedItemEventHandler.
            if (!(item.TimeLineBarDatas[0].LayoutType == 1 && (item.TimeLineBarDatas[0].SlideType == 3 || item.TimeLineBarDatas[0].SlideType == 2)))
            {
                HslTimeLineContextButtonImpl button = item.GetTimelineContextButton();
                if (button != null) button.OnToggleContextMenu();
            }
        }

        #endregion

        #region SelectedEvent
        /// <summary>
        /// listbox의 Item이 선택된 상태의 설정및 정보 획득(내부적으로 사용)
        /// </summary>
        /// <param name="sender">이벤트 제공 객체</param>
        /// <param name="e">이벤트 인수</param>        
        private void SelectedItemEventHandler(object sender, RoutedEventArgs e)
        {
            // This stays -1 when no selected row qualifies for the button.
            int nextShowButtonIndex = -1;
            foreach (HslAnimationTimelineListItem item in Items)
            {
                if (item != null)
                {
                    // Every row is reset first, with its button hidden, its menu reset and its
                    // guideline off. Only the rows chosen below are turned back on.
                    item.isContextButtonShow = false;
                    if (item.GetTimelineControl() != null)
                    {
                        HslTimeLineContextButtonImpl button = item.GetTimelineContextButton();
                        if (button != null)  // 설정에 문제가 있을 경우
                        {
                            button.Visibility = Visibility.Hidden;
                            button.InitContextMenu();
                        }

                        HslTimeLineControl ctrl = item.GetTimelineControl();
                        ctrl.drawGuideline(false);
                    }
                }
            }

            if (SelectedItems != null)
            {
                int no = 0;
                foreach (HslAnimationTimelineListItem item in SelectedItems)
                {
                    HslTimeLineContextButtonImpl button = item.GetTimelineContextButton();
                    if (button != null)  // 설정에 문제가 있을 경우
                    {
                        if (item.TimeLineBarDatas[0].LayoutType == 1 &&
                            (item.TimeLineBarDatas[0].SlideType == 3 ||
                            item.TimeLineBarDatas[0].SlideType == 2))
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            // Only the last entry in SelectedItems order shows the context button.
                            // Rows with LayoutType 1 and SlideType 2 or 3 never show it.
                            if (no == SelectedItems.Count - 1)
                            {
                                button.Visibility = Visibility.Visible;
                                nextShowButtonIndex = item.TimeLineBarDatas[0].ListIndex;
                            }
                        }
                    }
                    else
                    {
                        // item.TimeLineBarDatas[0].SlideType == 3 : 글상자이거나 item.TimeLineBarDatas[0].SlideType == 2 : 앞,뒤 공백 벽면
                        if (item.TimeLineBarDatas[0].LayoutType == 1 &&
                            (item.TimeLineBarDatas[0].SlideType == 3 ||
                            item.TimeLineBarDatas[0].SlideType == 2))
                        {
                            // A row without a button records the choice in isContextButtonShow
                            // instead.
                            item.isContextButtonShow = false;
                        }
                        else
                        {
                            if (no == SelectedItems.Count - 1)
                            {
                                item.isContextButtonShow = true;
                                nextShowButtonIndex = item.TimeLineBarDatas[0].ListIndex;
                            }
                        }
                    }
                    no++;
                }
            }

            //보여져야 하는 버튼의 ItemControl을 Get 후 GuideLine Show
            {
                // All rows sharing the ListIndex of the row with the button get their guidelines
                // drawn together.
                var relationItemList = GetEffectGroupItems(nextShowButtonIndex);
                foreach (HslAnimationTimelineListItem item in relationItemList)
                {
                    HslTimeLineControl ctrl = item.GetTimelineControl();
                    if (ctrl != null) ctrl.drawGuideline(true);
                }

                // IsEventLock suppresses only the notification. Guideline reset, caret removal and
                // caption update still run.
                if (!IsEventLock && m_Notifier != null)
                {
                    m_Notifier.Notify_SelectItem();
                }

                //Remove Caret Adorner
                RemoveCaretAdorner(true);

                //change Play Button Caption
                ChangePlayButtonCaption();
            }
        }

        /// <summary>
        /// Add item to selected list
        /// </summary>
        /// <param name="value">List에 선택된 Object</param>
        /// <param name="type">타입에 따른 처리 Default, Ctrl, Shift</param>
        private void SelectItem(object value, AddSelectType type)
        {
            switch (type)
            {
                case AddSelectType.Default:
                    {
                        // When the value is already the only selection, nothing is cleared.
                        if (!((SelectedItems.Count == 1) && SelectedItems.Contains(value)))
                        {
                            // remove all                        
                            if (SelectedItems.Count > 0)
                            {
                                SelectedItems.Clear();
                            }
                        }

                        SelectedItems.Add(value);
                        // This index is the anchor that a later Shift click extends from.
                        LastSelectedItemIndex = Items.IndexOf(value);
                        break;
                    }
                case AddSelectType.Ctrl:
                    {
                        if (SelectedItems.Contains(value))
                        {
                            // Removing with Ctrl leaves the anchor unchanged.
                            SelectedItems.Remove(value);
                        }
                        else
                        {
                            SelectedItems.Add(value);
                            LastSelectedItemIndex = Items.IndexOf(value);						
                        }

                        break;
                    }
                case AddSelectType.Shift:
                    {
                        // select adjacency items
                        if (SelectedItems.Count > 0)
                        {
                            int no = -1;
                            // When no anchor is stored (-1), the index of the last entry
                            // in SelectedItems becomes the anchor instead.
                            if (LastSelectedItemIndex >= 0)
                            {
                                no = LastSelectedItemIndex;
                            }
                            else
                            {
                                no = Items.IndexOf(SelectedItems[SelectedItems.Count - 1]);
                            }
                            int curr = Items.IndexOf(value);

                            int nStart = Math.Min(no, curr);
                            int nEnd = Math.Max(no, curr);

                            if (SelectedItems.Count > 0)
                            {
                                SelectedItems.Clear();
                            }

                            // The anchor is added first, then the rest of the range. Example:
                            // anchor 5 and a click on 2 select 5, then 2, 3, 4. The anchor is not
                            // moved, so repeated Shift clicks extend from the same row.
                            SelectedItems.Add(Items.GetItemAt(no));

                            for (int i = nStart; i <= nEnd; i++)
                            {
                                if (i != no)
                                {
                                    SelectedItems.Add(Items.GetItemAt(i));
                                }
                            }
                        }
                        else
                        {
                            // first item that nothing selected
                            SelectedItems.Add(value);
                            LastSelectedItemIndex = Items.IndexOf(value);
                        }
                        break;
                    }

            }
        }

        /// <summary>
        /// selected current item
        /// </summary>
        /// <param name="item">사용된 Item</param>
        public void SelectCurrentItem(HslAnimationTimelineListItem item)
        {
            if (item == null)
            {
                if (SelectedItems.Count > 0)
                {
                    SelectedItems.Clear();
                    // The anchor is reset only when there was a selection to clear.
                    LastSelectedItemIndex = -1;
                }
                return;
            }

            // get keyborad status
            AddSelectType addType = AddSelectType.Default;
            // Shift takes priority over Ctrl when both are held.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                addType = AddSelectType.Shift;
            }
            else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                addType = AddSelectType.Ctrl;
            }

            SelectItem(item, addType);
            if(item.GetTimelineControl() != null)
            { 
                item.GetTimelineControl().SetMyScrollPos(); 
            }
        }
        #endregion

        /// <summary>
        /// Animation List 를 이동시키는 선언부
        /// </summary>
        /// <param name="moveIndex">Animation Item 이동시킬 목표 Index 값</param>
        public void OnExecuteMoveItem(int moveIndex)
        {
            // Moves are ignored while events are locked.
            if (IsEventLock == false)
            {
                List<int> selectedList = new List<int>();

                foreach (HslAnimationTimelineListItem item in this.SelectedItems)
                {
                    int itemIndex = this.Items.IndexOf(item);
                    selectedList.Add(itemIndex);
                }
                // Indices are sent in ascending order whatever order the rows were selected in.
                // moveIndex is a gap position from 0 to Items.Count.
                selectedList.Sort();
                //UnDo 작업 처리
                m_Notifier.NotifyChangeOrder(selectedList, moveIndex);
            }
        }

        /// <summary>
        /// Drop 위치 찾기
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        private HslTimeLineMoveData GetMoveItem(Point pt)
        {
            List<HslAnimationTimelineListItem> items = GetVisibleItems();
            if (items == null) return new HslTimeLineMoveData();

            foreach (HslAnimationTimelineListItem item in items)
            {
                if (item != null)
                {
                    Rect rt = GetItemRect(item);
                    // X and Width are replaced with the full control width, so only the vertical
                    // position decides the drop row.
                    rt.X = 0;
                    rt.Width = this.ActualWidth;
                    // Each row is grown 10 px above and below so a pointer in the gap between rows
                    // still hits a row. The grown rows overlap, and the first match in visible
                    // order wins.
                    rt.Inflate(0, 10);
                    if (rt.Contains(pt))
                    {
                        // The top half is measured on the grown rect, so it includes the 10 px
                        // above the row. Example: a row at Y=100 with height 40 becomes 90..150,
                        // and its top half is 90..120.
                        rt.Height /= 2;
                        bool isTop = false;
                        if (rt.Contains(pt))
                        {
                            isTop = true;
                        }

                        int index = this.Items.IndexOf(item);
                        HslTimeLineMoveData data = new HslTimeLineMoveData(index, isTop, true);

                        //같은 위치일 경우 갱신하지 않는다.
                        if (GetDragInsertIndex(m_MoveData) == GetDragInsertIndex(data))
                        {
                            // The top half of item n and the bottom half of item n-1 give the same
                            // drop index (both n), so moving between them leaves IsUpdate false
                            // and UpdateMoveAdorner keeps the caret already drawn instead of
                            // redrawing it. Example: item 3 top gives 3, and item 2 bottom gives 2
                            // + 1 = 3.
                            data.IsUpdate = false;
                        }

                        return data;
                    }
                }
            }

            return new HslTimeLineMoveData();
        }

        private int GetDragInsertIndex(HslTimeLineMoveData moveData)
        {
            if (moveData == null) return -1;
            // Outside a drag, every drop index is -1. GetMoveItem's comparison therefore relies on
            // being called only while m_MouseMoveStyle is Drag.
            if (m_MouseMoveStyle != MouseMoveStyle.Drag) return -1;
            if (moveData.IsValid == false) return -1;

            int dropIndex = moveData.ItemIndex;
            // The bottom half of a row means inserting after it. Example: ItemIndex 4 with IsTop
            // false gives drop index 5. The result can equal Items.Count, meaning after the last
            // item.
            if (moveData.IsTop == false) dropIndex++;

            return dropIndex;
        }

        /// <summary>
        /// 폴리라인 표기(이동 시각화를 위한)
        /// </summary>
        private void UpdateMoveAdorner()
        {
            // Outside a drag only the caret is removed; the move and insert data are kept.
            if (m_MouseMoveStyle != MouseMoveStyle.Drag)
            {
                RemoveCaretAdorner(false);
                return;
            }

            // There are three outcomes. Invalid move data clears the caret and the data. IsUpdate
            // removes the old caret so a new one is drawn. Otherwise the drop position has not
            // changed, so the current caret stays.
            if (m_MoveData.IsValid == false)
            {
                RemoveCaretAdorner(true);
                return;
            }
            else if (m_MoveData.IsUpdate)
            {
                RemoveCaretAdorner(false);
            }
            else
            {
                return;
            }

            // Set caret adorner
            if (m_MoveData.ItemIndex != -1)
            {
                int itemIndex = m_MoveData.ItemIndex;
                // A drop index one past the last item has no row of its own, so the caret is
                // attached to the last item instead.
                if (Items.Count == m_MoveData.ItemIndex) itemIndex--;

                HslAnimationTimelineListItem item = Items[itemIndex] as HslAnimationTimelineListItem;
                if (item != null)
                {
                    m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(item);
                    if (m_CaretAdornerLayer != null)
                    {
                        m_CaretAdorner = new HslTimeLineCaretAdorner(item, new Point(0, 0));
                        // IsEnd marks that the guide line belongs after the item rather than
                        // before it.
                        m_CaretAdorner.IsEnd = m_MoveData.IsTop == false;
                        m_CaretAdornerLayer.Add(m_CaretAdorner);
                    }
                }
            }
        }
        /// <summary>
        /// 가이드라인 초기화
        /// </summary>
        /// <param name="isClearData"></param>
        private void RemoveCaretAdorner(bool isClearData)
        {
            if (m_CaretAdornerLayer != null && m_CaretAdorner != null)
            {
                m_CaretAdornerLayer.Remove(m_CaretAdorner);
                m_CaretAdorner = null;
            }
            if (isClearData)
            {
                InsertData = new HslTimeLineInsertData();
                m_MoveData = new HslTimeLineMoveData();   
            }
        }

        /// <summary> List에 보이는 Item구해서 List에 Add하고 유효성 검사 </summary>
        /// <returns>총 item List</returns>
        private List<HslAnimationTimelineListItem> GetVisibleItems()
        {
            List<HslAnimationTimelineListItem> items = new List<HslAnimationTimelineListItem>();

            bool isValid = false;		// 유효성 체크
            foreach (HslAnimationTimelineListItem item in Items)
            {
                if (item != null)
                {
                    if (IsVisibleItem(item))
                    {
                        isValid = true;
                        items.Add(item);
                    }
                    else
                    {
                        // Visible rows are taken to be one contiguous run in Items order. The scan
                        // stops at the first hidden row after a visible one, so rows below the
                        // viewport are not measured.
                        if (isValid) break;
                    }
                }
            }

            return items;
        } 


        /// <summary> Item이 View 안에 Visible 상태인지 Check.</summary>
        /// <returns>True and False</returns>
        private bool IsVisibleItem(HslAnimationTimelineListItem  item)
        {
            if (item == null) return false;

            Rect rt = GetItemRect(item);
            // Shrinking by 2 px at top and bottom keeps a row that only touches the viewport edge
            // from counting as visible. By WPF's Rect.Inflate rules, a row shorter than 4 px
            // becomes Empty and never intersects.
            rt.Inflate(0, -2);
            Rect root = new Rect(new Point(0, 0), this.RenderSize);
            return root.IntersectsWith(rt);
        }
    #endregion
    }
    #endregion

}
