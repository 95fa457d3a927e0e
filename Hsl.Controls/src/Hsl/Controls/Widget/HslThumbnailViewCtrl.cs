/*
 * A WPF ListBox subclass that shows page thumbnails and turns mouse and keyboard input into host
 * events; it does not rearrange pages on its own behalf. Pages can be grouped into sections
 * through a ListCollectionView that groups them by Section.Guid. A press on a page raises
 * ExecuteAddSelectPage, and a press between pages raises ExecuteInsertCursor. InsertData is set
 * from outside, and UpdateAdorner draws the caret from it. Dragging swaps the selected pages for a
 * placeholder, lets a reorder panel track the slot, and on release raises a move, copy-move or
 * section-move event before EndDrag resets every piece of drag state. Programmatic changes run
 * under IsEventLock so no host event fires, and OnApplyTemplate must run first, because it binds
 * ItemsSource, finds the scroll viewer and root panel, and registers every input handler.
 */
using Talretec.Controls.Views;
using Hsl.Controls.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using Hsl.Controls.Util;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// 썸네일 뷰 컨트롤
    /// </summary>
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof(HslAnimationScrollViewer))]
    public class HslThumbnailViewCtrl : ListBox, IDisposable, IHslThumbnailEventHandler
    {
        #region TemplateParts

        /// <summary>
        /// Assigned from PART_ScrollViewer in OnApplyTemplate and left null when the template lacks
        /// that part. GetItemRect, the drag bounds checks, auto-scroll and smart tag placement all
        /// measure against it, so it is the coordinate origin for almost every hit test in this
        /// class.
        /// </summary>
        private HslAnimationScrollViewer _scrollViewer;

        #endregion

        #region Members
        /// <summary>
        /// Layer that the current caret adorner was added to. RemoveCaretAdorner needs both this
        /// layer and m_CaretAdorner to take the caret off, and UpdateAdorner reassigns it to the
        /// layer of whichever element anchors the new caret.
        /// </summary>
        private AdornerLayer m_CaretAdornerLayer; // 커서 어댑터 레이어
        /// <summary>
        /// At most one caret exists at a time: UpdateAdorner removes the previous one before it
        /// builds a new one, and every branch that builds a caret returns right after adding it.
        /// </summary>
        private HslThumbnailCaretAdorner m_CaretAdorner; // 커서 어댑터
        /// <summary>
        /// Panel that hosts the items, taken from PART_RootPanel. When that part is an
        /// ItemsPresenter it is replaced by the HslThumbnailViewCtrlPanel found inside it. Its
        /// Margin is subtracted from mouse points and from item rects so both share panel-content
        /// coordinates, and casting it to IHslThumbnailPanel gives the visible-range, item-size and
        /// item-rect queries.
        /// </summary>
        private FrameworkElement m_RootPartPanel;
        /// <summary>
        /// Reorder panel that drives the current drag. It is the virtualizing panel that holds the
        /// dragged item, or, for a section drag, possibly the root grouping panel.
        /// ChangeMoveGroupData and RestoreMoveGroupData swap it when the placeholder changes
        /// section.
        /// </summary>
        private IHslReorderPanel m_PartInnerWrapPanel;
        /// <summary>
        /// Holds the item margins, the number-column width and the last view size and scroll bar
        /// visibilities. UpdateZoom compares against it to skip refits, and GetZoomSize adds its
        /// widths to a zoomed base width.
        /// </summary>
        private HslThumbnailItemMargin m_Margin;
        /// <summary>
        /// Overwritten in the constructor with the skin value Thumbnail.NumberMinSize. UpdateZoom
        /// adopts the measured InfoPane width only when it is wider than this value.
        /// </summary>
        private double ItemNumberMinWidth = 12;
        /// <summary>
        /// Mouse mode state machine. It is Default when idle, Drag from BeginDrag or
        /// BeginSectionDrag until EndDrag, and Selection from BeginSelection until EndSelection.
        /// Nearly every input handler branches on it first.
        /// </summary>
        private MouseMoveStyle m_MouseMoveStyle; // 마우스 처리 상태
        /// <summary>
        /// Set when a plain press lands on a page that is already part of a multi-selection. The
        /// selection is left intact on the press so all selected pages can be dragged together, and
        /// OnMouseLeftLButtonUp reduces the selection to the clicked page only if the press never
        /// turned into a drag.
        /// </summary>
        private bool m_IsContainedSelectItems;
        /// <summary>
        /// True right after a click placed the insert cursor. Arrow navigation then treats the
        /// cursor line as the current position rather than moving a full row from the working page,
        /// and it clears the flag after one use.
        /// </summary>
        private bool m_IsCursorSelectState; // 마우스 커서 경계 선택상태
        /// <summary>
        /// Hidden trailing section that AddGroupDescription creates to hold the new-page item when
        /// grouping is on. Page drags refuse it as a drop target, and ClearSection keeps it alive
        /// when disposing sections.
        /// </summary>
        private HslSectionItem newItemSection;
        /// <summary>
        /// Pending scroll target page index, -1 when there is none. The public ResetScrollPos
        /// stores it, and LayoutUpdated keeps retrying the private ResetScrollPos until that
        /// reports the request done.
        /// </summary>
        private int m_ScrollPosIndex = -1;
        /// <summary>
        /// Last paste option passed to SetSmartTagData, compared against PasteOption values. While
        /// it equals ClipboardDataPasteOptionPasteImage, ShowSmartTag keeps the tag closed.
        /// </summary>
        private int m_PasteOption = 1;
        /// <summary>
        /// Page the smart tag is attached to. LayoutUpdated and ScrollChanged pass it back to
        /// ShowSmartTag so the open tag follows its page.
        /// </summary>
        private int m_SmartTagPageIndex = -1;
        #endregion

        #region Quick Menu ( Smart Tag ) Members
        /// <summary>
        /// Loaded lazily by ShowSmartTag and dropped by HideSmartTag or ShowSmartTag(-1), so the
        /// next show loads a fresh tag object.
        /// </summary>
        private SmartTag smartTag = null;
        /// <summary>
        /// While true, LayoutUpdated and ScrollChanged keep calling ShowSmartTag. Only a call with
        /// a real page index sets it, and it stays true even when the tag is hidden because the
        /// control is too small.
        /// </summary>
        private bool m_IsSmartTagOpen = false;
        /// <summary>
        /// Last non-zero desired width and height of the tag. DesiredSize reads zero before the tag
        /// is first measured, and these stored values keep the placement usable then.
        /// </summary>
        private double m_SmartTagDefaultWidth = 0d;
        private double m_SmartTagDefaultHeight = 0d;
        #endregion /Quick Menu ( Smart Tag ) Members

        #region Move Members
        /// <summary>
        /// Floating drag image or section caption, created by InitMoveAdorner or
        /// InitSectionMoveAdorner. PreviewMouseMove does nothing in Drag mode until it exists, and
        /// EndDrag removes it from its layer and clears it.
        /// </summary>
        private HslThumbnailMoveAdorner m_MoveAdorner = null; // 이동 어댑터
        /// <summary>
        /// Set on every left press outside a drag and cleared on the left release and in EndDrag.
        /// MouseMove needs it non-null to start a drag, and the adorner offset is always measured
        /// from this point.
        /// </summary>
        private Point? m_LButtonDownStartPoint; // 왼쪽 버튼 선택시 마우스 위치
        /// <summary>
        /// Page that lay inside the shrunk hit rect at the left press. The left release handler
        /// treats a release as a click only if it lands on this same page.
        /// </summary>
        private HslThumbnailViewCtrlItem m_ButtonDownItem; // 왼쪽 버튼으로 선택된 아이템
        /// <summary>
        /// Pages taken out of ThumbnailItems for a drag, each paired with its index from before the
        /// removal. CancelMoveItem and InsertCopyOriginItems reinsert them from these indexes, and
        /// InitMoveAdorner shows their count on the drag image.
        /// </summary>
        private List<KeyValuePair<int, HslThumbnailViewCtrlItem>> m_MoveItems; // 이동 요소들
        private HslSectionItem m_MoveSectionItem; // 이동 구역
        /// <summary>
        /// Drop slot as a whole-list page index (reorder panel position plus
        /// m_DragSectionStartIndex), or -1 while no slot has been reported. During a section drag
        /// it holds a section slot instead.
        /// </summary>
        private int m_DragInsertIndex;
        /// <summary>
        /// Section that the placeholder currently sits in, sent with the move events. It is -1 for
        /// ungrouped pages.
        /// </summary>
        private int m_DragInsertSectionIndex;
        /// <summary>
        /// Page index at which the placeholder's current section starts; reorder panel positions
        /// are relative to that section, so this is added to turn them into whole-list indexes.
        /// </summary>
        private int m_DragSectionStartIndex;
        /// <summary>
        /// Panel the page drag started in. RestoreMoveGroupData returns the placeholder to it when
        /// the pointer leaves the view.
        /// </summary>
        private IHslReorderPanel m_DragOriginPartInnerWrapPanel;
        /// <summary>
        /// Position of the grabbed page inside its own section, or -1 for ungrouped pages, in which
        /// case StartReordering receives the whole-list index instead.
        /// </summary>
        private int m_DragStartIndex;
        /// <summary>
        /// True for the whole of a section drag. MouseMove sets it before calling BeginSectionDrag,
        /// and EndDrag clears it after restoring the section expanded states.
        /// </summary>
        private bool m_IsSectionDrag;
        /// <summary>
        /// Distance in pixels from the top or bottom edge of the control inside which auto-scroll
        /// runs during a drag.
        /// </summary>
        private readonly double m_DragScrollTolerance = 20;
        /// <summary>
        /// Pixels moved per auto-scroll tick and per wheel event during a drag.
        /// </summary>
        private readonly double m_DragScrollOffset = 50;
        /// <summary>
        /// Created on the first auto-scroll and reused afterwards. EndDrag stops it and Dispose
        /// drops it.
        /// </summary>
        private DispatcherTimer m_AutoScrollTimer;
        /// <summary>
        /// Latest drag mouse position relative to this control; the auto-scroll tick reads it to
        /// choose up, down or stop.
        /// </summary>
        private Point m_MousePosition;
        /// <summary>
        /// True while Ctrl is held during a page drag. The originals are then back in the list, and
        /// the drop raises ExecuteCopyMoveItem instead of ExecuteMoveItem.
        /// </summary>
        private bool m_DragCopyState;
        /// <summary>
        /// Expanded states saved by SaveSectionCollapse and keyed by group name;
        /// RestoreSectionExpanded consumes them and sets the field back to null.
        /// </summary>
        private List<KeyValuePair<string, bool>> m_RestoreExpanded;
        /// <summary>
        /// Set when a press cancels a drag so that the matching right button release is swallowed.
        /// The next MouseDown clears it.
        /// </summary>
        private bool m_CancelDrag;
        /// <summary>
        /// Container a drag would start from. This class assigns only ListBoxItem containers or
        /// null, so it can hold an HslSectionExpander only through the public MoveSelectItem
        /// setter, and MouseMove starts a section drag only in that case.
        /// </summary>
        private FrameworkElement m_MoveSelectItem; // 이동 원본
        /// <summary>
        /// Placeholder that stands at the drop slot during a page drag; MoveDummyItem builds it
        /// lazily.
        /// </summary>
        private HslThumbnailViewCtrlItem m_MoveDummyItem;
        /// <summary>
        /// Layer that holds the move adorner. BeginDrag and BeginSectionDrag reset it to null, and
        /// the Init...Adorner methods look it up again.
        /// </summary>
        private AdornerLayer MoveAdornerLayer
        {
            get;
            set;
        }

        /// <summary>
        /// Move Select Item.
        /// </summary>
        public FrameworkElement MoveSelectItem
        {
            get
            {
                return m_MoveSelectItem;
            }
            set
            {
                m_MoveSelectItem = value;
            }
        }

        /// <summary>
        /// Move Dummy Item.
        /// </summary>
        public HslThumbnailViewCtrlItem MoveDummyItem
        {
            get
            {
                // Built once with an empty page id, index -1 and IsMove set, then reused for every
                // drag. EndDrag removes it from the list but keeps the object until Dispose.
                if (m_MoveDummyItem == null)
                {
                    m_MoveDummyItem = new HslThumbnailViewCtrlItem(HslControlEngineSite.Instance.Engine, "", -1, false, false);
                    m_MoveDummyItem.IsMove = true;
                }
                return m_MoveDummyItem;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// 아이템 콜렉션.
        /// </summary>
        public HslThumbnailViewCtrlItems ThumbnailItems
        {
            // CollectionView wraps the list created in the constructor. The add, insert, move, set
            // and remove methods below change this list under IsEventLock.
            get;
            set;
        }

        /// <summary>
        /// 이벤트 잠금 플래그.
        /// </summary>
        public bool IsEventLock
        {
            // While true, every On... raiser drops its event and SelectionChanged returns after
            // removing the caret. It is a plain flag, not a counter, so an inner method that
            // clears it also clears it for its caller.
            get;
            set;
        }

        /// <summary>
        /// 워드 엔지API 와 연동하기위해 필요한 프로퍼티들 집합
        /// </summary>
        public IHslThumbnailViewCtrlSite ViewSite
        {
            // Host callbacks for tooltips, cursors, the working page and selected section, drag
            // start and end, and layout and thumbnail refresh notices. Most uses test it for null
            // first.
            get;
            set;
        }

        /// <summary>
        /// 삽입 커서 데이터.
        /// </summary>
        public HslThumbnailInsertData InsertData
        {
            // Current insert cursor as (section index, thumbnail index, valid). Hit tests compare
            // their result with it to decide whether to raise ExecuteInsertCursor,
            // RemoveCaretAdorner resets it to (-1, -1, false), and UpdateAdorner draws the caret
            // from it.
            get;
            set;
        }

        /// <summary>
        /// 뷰 배율
        /// </summary>
        public HslThumbnailViewZoomModel ZoomModel
        {
            // Holds the base thumbnail size and the zoom that UpdateZoom fits to the view width;
            // Dispose sets it to null.
            get;
            private set;
        }

        /// <summary>
        /// 수직, 수평 삽입바 스타일.
        /// </summary>
        public InsertBarStyle InsertBarType
        {
            // Chooses the hit-test family. Horizontal tests bands around item tops and bottoms.
            // Vertical tests an item's left edge, its body and the empty space to its right, and
            // the caret is then drawn vertically.
            get;
            set;
        }

        /// <summary>
        /// 드래그 사용여부.
        /// </summary>
        public bool IsEnableDrag
        {
            // When false, MouseMove starts neither a page drag, nor a section drag, nor Selection
            // mode.
            get;
            set;
        }

        /// <summary>
        /// 선택 이벤트 지원 여부.
        /// </summary>
        public bool IsSupportSelection
        {
            // Lets a press-and-move that did not arm a drag enter Selection mode, where hovering a
            // page raises shift selections.
            get;
            set;
        }

        /// <summary>
        /// Set by the vertical hit tests when the cursor belongs at the end of a row rather than at
        /// the start of the next one. UpdateAdorner then anchors the caret to the previous item
        /// with IsEnd, and MouseDown clears it before every hit test.
        /// </summary>
        public bool IsEndInsertData
        {
            get;
            set;
        }

        /// <summary>
        /// 새 페이지 아이템.
        /// </summary>
        public HslThumbnailViewCtrlItem NewItem
        {
            get
            {
                // Created lazily with the IsNew flag set. AddGroupDescription checks the backing
                // field, so it adds the hidden new-item section only after this getter has created
                // the item.
                if (newItem == null)
                {
                    newItem = new HslThumbnailViewCtrlItem(HslControlEngineSite.Instance.Engine, "", -1, false, true);
                }
                return newItem;
            }
            private set
            {
                newItem = value;
            }
        }
        private HslThumbnailViewCtrlItem newItem;

        /// <summary>
        /// True once AddNewItem has put the new-page entry at the end of ThumbnailItems; Clear
        /// resets it. While it is set, index math subtracts one to skip that entry.
        /// </summary>
        public bool IsExistNewItem
        {
            get
            {
                return isExistNewItem;
            }
            private set
            {
                isExistNewItem = value;
            }
        }
        private bool isExistNewItem = false;

        /// <summary>
        /// Forwards the flag to the root panel's IsStopMeasureChild. Only a change from true to
        /// false re-measures and re-arranges the panel, so resuming picks up the changes made while
        /// measuring was stopped.
        /// </summary>
        public bool IsStopMeasureVirtualPanel
        {
            get
            {
                return m_IsStopMeasureVirtualPanel;
            }
            set
            {
                bool oldFlag = false;
                if (m_IsStopMeasureVirtualPanel != value)
                {
                    oldFlag = true;
                }
                m_IsStopMeasureVirtualPanel = value ;
                if( m_RootPartPanel != null )
                {
                    var vp = m_RootPartPanel as IHslThumbnailPanel;
                    if( vp != null )
                    {
                        vp.IsStopMeasureChild = value ;
                    }
                    if( oldFlag && !m_IsStopMeasureVirtualPanel )
                    {
                        m_RootPartPanel.InvalidateMeasure();
                        m_RootPartPanel.InvalidateArrange();
                    }
                }
            }
        }
        private bool m_IsStopMeasureVirtualPanel = false ;
        /// <summary>
        /// Copied to the new-page item by AddNewItem; setting it alone does not update the item.
        /// </summary>
        public int TotalPageNumber
        {
            get;
            set;
        }
        #endregion

        #region DependENCY Properties

        /// <summary>
        /// Grouped view around ThumbnailItems. OnApplyTemplate makes it the ItemsSource, and
        /// AddGroupDescription and RemoveGroupDescription add or drop its single group description.
        /// </summary>
        public static readonly DependencyProperty CollectionViewProperty = DependencyProperty.Register("CollectionView",
            typeof(ListCollectionView), typeof(HslThumbnailViewCtrl), new PropertyMetadata(null));

        /// <summary>
        /// Sections in display order. Their order defines the section indexes used in events and
        /// the GroupNames order of the grouping.
        /// </summary>
        public static readonly DependencyProperty SectionItemsProperty = DependencyProperty.Register("SectionItems",
            typeof(ObservableCollection<HslSectionItem>), typeof(HslThumbnailViewCtrl), new PropertyMetadata(null));

        public ListCollectionView CollectionView
        {
            get
            {
                return (ListCollectionView)GetValue(CollectionViewProperty);
            }

            set
            {
                SetValue(CollectionViewProperty, value);
            }
        }

        public ObservableCollection<HslSectionItem> SectionItems
        {
            get
            {
                return (ObservableCollection<HslSectionItem>)GetValue(SectionItemsProperty);
            }
            set
            {
                SetValue(SectionItemsProperty, value);
            }
        }

        /// <summary>
        /// When false, the private ResetScrollPos treats every scroll request as done without
        /// scrolling.
        /// </summary>
        public static readonly DependencyProperty ScrollToSelectedItemProperty =
            DependencyProperty.Register("ScrollToSelectedItem", typeof(bool), typeof(HslThumbnailViewCtrl),
            new PropertyMetadata(false));

        public bool ScrollToSelectedItem
        {
            get { return (bool)GetValue(ScrollToSelectedItemProperty); }
            set { SetValue(ScrollToSelectedItemProperty, value); }
        }

        /// <summary>
        /// 썸네일 스타일 (Default = 기본, Wrap = 줄바꿈)
        /// </summary>
        public static readonly DependencyProperty ThumbnailItemStyleProperty =
            DependencyProperty.Register("ThumbnailItemStyle", typeof(ItemStyle), typeof(HslThumbnailViewCtrl),
            new PropertyMetadata(ItemStyle.Default));

        /// <summary>
        /// Chooses behaviour as well as look. Default gets the press rect tests and the new-page
        /// item, Wrap keeps its zoom and navigates by rows, Presenter lays out horizontally, and
        /// ShowPreview turns off item animation. Presenter and ShowPreview swallow all keys.
        /// </summary>
        public ItemStyle ThumbnailItemStyle
        {
            get { return (ItemStyle)GetValue(ThumbnailItemStyleProperty); }
            set { SetValue(ThumbnailItemStyleProperty, value); }
        }

        /// <summary>
        /// 섹션 여부.
        /// </summary>
        public static readonly DependencyProperty IsSectionProperty =
            DependencyProperty.Register("IsSection", typeof(bool), typeof(HslThumbnailViewCtrl),
            new PropertyMetadata(false));

        /// <summary>
        /// AddGroupDescription sets it to true and RemoveGroupDescription sets it to false; this
        /// class only writes it.
        /// </summary>
        public bool IsSection
        {
            get { return (bool)GetValue(IsSectionProperty); }
            set { SetValue(IsSectionProperty, value); }
        }

        #endregion

        #region RouteEvent0

        /// <summary>
        /// Raised from Loaded unless IsEventLock is set.
        /// </summary>
        public event RoutedEventHandler ViewLoadedEvent;

        #endregion /RouteEvent0

        #region RouteEvent1

        /// <summary>
        /// Carries a page guid and a Default, Shift or Ctrl selection type, raised from clicks,
        /// hovers in Selection mode and arrow navigation.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.AddSelectPageHandler ExecuteAddSelectPage;

        #endregion /RouteEvent1

        #region RouteEvent2

        /// <summary>
        /// Raised for key presses that the preview key handler did not handle itself.
        /// </summary>
        public event KeyEventHandler ExecuteKeyEvent;

        #endregion /RouteEvent2

        #region RouteEvent3

        /// <summary>
        /// Raised only for the Apps key release, and never during a drag.
        /// </summary>
        public event KeyEventHandler ExecuteKeyUpEvent;

        #endregion /RouteEvent3

        #region RouteEvent4

        /// <summary>
        /// Raised on keyboard focus and on left and right presses outside a drag.
        /// </summary>
        public event RoutedEventHandler SetFocusEvent;

        #endregion /RouteEvent4

        #region RouteEvent5

        /// <summary>
        /// Raised with -1 when a page press arms a drag, and with a section index from
        /// SetSelectSlideSectionIndex and arrow navigation.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.SelectSlideSectionHandler ExecuteSelectSlideSection;

        #endregion /RouteEvent5

        #region RouteEvent6

        /// <summary>
        /// Raised on right button release: SlideThumbnail when Default style has a selection, None
        /// otherwise.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.ContextMenuHandler ExecuteContextMenu;

        #endregion /RouteEvent6

        #region RouteEvent7

        /// <summary>
        /// Raised by SetSlideSectionExpanded with the section index and its new expanded state.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.SectionExpandedHandler ExecuteSectionExpandedEvent;

        #endregion /RouteEvent7

        #region RouteEvent8

        /// <summary>
        /// Carries a new insert cursor position; raised only when the hit test result differs from
        /// InsertData.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.InsertCursorHandler ExecuteInsertCursor;

        #endregion /RouteEvent8

        #region RouteEvent9

        /// <summary>
        /// Raised on a page drop with the whole-list insert index, counted after the placeholder is
        /// removed, and the target section index.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.MoveItemHandler ExecuteMoveItem;

        #endregion /RouteEvent9

        #region RouteEvent10

        /// <summary>
        /// Same arguments as ExecuteMoveItem, raised when Ctrl was held at the drop.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.MoveItemHandler ExecuteCopyMoveItem;

        #endregion /RouteEvent10

        #region RouteEvent11

        /// <summary>
        /// Raised after a section drop with the original section index and the adjusted target
        /// index.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.MoveSectionItemHandler ExecuteMoveSectionItem;

        #endregion /RouteEvent11

        #region RouteEvent12

        /// <summary>
        /// Named command requests: InsertSlide from the new-page item, and ZoomInc or ZoomDec from
        /// Ctrl and the wheel.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.ActionHandler ExecuteAction;

        #endregion /RouteEvent12

        #region RouteEvent13

        /// <summary>
        /// Raised with the page index when an animation icon is clicked; OnClickAnimationIcon
        /// reports false when nobody is subscribed.
        /// </summary>
        public event HslThumbnailViewCtrlEvent.PreviewAnimationHandler ExecutePreviewAnimation;

        #endregion /RouteEvent13

        #region RouteEvent14

        /// <summary>
        /// Raised with null event args on a double click on a page.
        /// </summary>
        public event RoutedEventHandler ExecuteMouseDblClick;

        #endregion /RouteEvent14

        #region '생성자/소멸자'

        /// <summary>
        /// Constructor.
        /// </summary>
        public HslThumbnailViewCtrl()
        {
            // Order matters here: ThumbnailItems must exist before CollectionView wraps it, and
            // the zoom model and margin must exist before the first layout pass calls UpdateZoom.
            ThumbnailItemStyle = ItemStyle.Default ;
            IsSection = false;
            ViewSite = null;
            SectionItems = new ObservableCollection<HslSectionItem>();
            ThumbnailItems = new HslThumbnailViewCtrlItems();
            CollectionView = new ListCollectionView(ThumbnailItems);
            IsEventLock = false;
            ZoomModel = new HslThumbnailViewZoomModel();
            m_Margin = new HslThumbnailItemMargin();
            InsertBarType = InsertBarStyle.Horizontal;
            IsEnableDrag = true;
            IsSupportSelection = false;
            IsEndInsertData = false;

            // The skin dictionary must hold Thumbnail.NumberMinSize as a double, because the
            // unboxing cast accepts no other type.
            ItemNumberMinWidth = (double)HslControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.NumberMinSize"];
        }

        /// <summary>
        /// A viewer's list: slides cannot be dragged to another place.
        /// </summary>
        public HslThumbnailViewCtrl(bool isViewer)
            : this()
        {
            // Besides page and section dragging, this also blocks Selection mode, because
            // MouseMove checks IsEnableDrag before it considers either.
            IsEnableDrag = !isViewer;
        }

        #endregion /생성자/소멸자

        #region '컨트롤 함수'

        /// <summary>
        /// Points the default style key at this type, so the theme's style for
        /// HslThumbnailViewCtrl, with its PART_ScrollViewer and PART_RootPanel, is applied.
        /// </summary>
        static HslThumbnailViewCtrl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslThumbnailViewCtrl), new FrameworkPropertyMetadata(typeof(HslThumbnailViewCtrl)));
        }

        /// <summary>
        /// Binds the template: sets ItemsSource, adds the section group style, finds the scroll
        /// viewer and root panel, makes the scroll viewer the panel's scroll owner, and finally
        /// registers every input handler. Presenter style switches the panel to horizontal.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // ListBox 의 ItemsSource 에 컬렉션 뷰를 설정해준다.
            ItemsSource = CollectionView;

            // The group style that renders section headers comes from the template's own resources
            // under HslThumbnailGroupStyle.
            var groupStyle = Template.Resources["HslThumbnailGroupStyle"] as GroupStyle;
            if (groupStyle != null)
            {
                GroupStyle.Add(groupStyle);
            };

            var p = GetTemplateChild("PART_ScrollViewer") as HslAnimationScrollViewer;
            if (p != null)
            {
                _scrollViewer = p;
            }

            m_RootPartPanel = GetTemplateChild("PART_RootPanel") as FrameworkElement;
            if (m_RootPartPanel != null)
            {
                var type = m_RootPartPanel.GetType();
                // An ItemsPresenter does not lay out items itself, so the
                // HslThumbnailViewCtrlPanel below it becomes the root panel and gets the scroll
                // viewer as its owner.
                if (type.Name == "ItemsPresenter")
                {
                    var vp = HslSearchControl.GetDescendantByType(m_RootPartPanel, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                    if (vp != null)
                    {
                        vp.ScrollOwner = _scrollViewer;
                        m_RootPartPanel = vp;
                    }
                }
                if (ThumbnailItemStyle == ItemStyle.Presenter)
                {
                    IHslThumbnailPanel vp = m_RootPartPanel as IHslThumbnailPanel;
                    if (vp != null)
                    {
                        vp.Orientation = Orientation.Horizontal;
                    }
                }
                // Any root panel that implements IScrollInfo gets the scroll viewer as owner, so
                // it can report extents and offsets to it.
                var sc = m_RootPartPanel as System.Windows.Controls.Primitives.IScrollInfo;
                if (sc != null)
                {
                    sc.ScrollOwner = _scrollViewer;
                }
            }


            // Handlers are attached here rather than in the constructor, so the scroll viewer
            // events are attached only when that part has been found.
            RegisterEvent();
        }

        /// <summary>
        /// Every item gets an HslThumbnailListBoxItem, created with animation turned off in
        /// ShowPreview style.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            bool isAnimation = true;
            if( ThumbnailItemStyle == ItemStyle.ShowPreview )
            {
                isAnimation = false;
            }
            return new HslThumbnailListBoxItem( isAnimation );
        }

        /// <summary>
        /// Overridden without calling the base, so the base ListBox reaction to mouse capture
        /// changes is skipped; this control captures the mouse itself during drags.
        /// </summary>
        protected override void OnIsMouseCapturedChanged(DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion /컨트롤 함수

        #region IDisposable Members

        private bool disposed = false;

        /// <summary>
        /// Calling Dispose more than once does nothing after the first call, because of the
        /// disposed flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Unhooks the input handlers first, then stops the auto-scroll timer, disposes the owned
        /// items and sections, and clears every reference, ending with ItemsSource.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                // 마우스 - 다운 아이템.
                m_ButtonDownItem = null;

#region 새 페이지 아이템.
                if (newItem != null)
                {
                    newItem.Dispose();
                    newItem = null;
                }

                if (newItemSection != null)
                {
                    newItemSection.Dispose();
                    newItemSection = null;
                }
#endregion

                // The caret is taken off its layer while the layer reference still exists; the
                // fields are cleared further down.
                RemoveCaretAdorner(true);



                // 오토 스크롤 타이머.
                if (m_AutoScrollTimer != null)
                {
                    m_AutoScrollTimer.Stop();
                    m_AutoScrollTimer = null;
                }

                // 뷰 배율
                ZoomModel = null;

                // 혹시모를 레퍼런스 제거.
                ViewSite = null;

                // Setting CollectionView to null only clears the dependency property; ItemsSource
                // is released separately at the end.
                if (CollectionView != null)
                {
                    CollectionView = null;
                }

                // 섹션 아이템.
                if (SectionItems != null)
                {
                    // Sections are disposed while still in the list and cleared afterwards, the
                    // same order used for the pages below.
                    foreach (HslSectionItem item in SectionItems)
                    {
                        item.Dispose();
                    }
                    SectionItems.Clear();
                    SectionItems = null;
                }

                if (ThumbnailItems != null)
                {
                    foreach (HslThumbnailViewCtrlItem item in ThumbnailItems)
                    {
                        item.Dispose();
                    }
                    ThumbnailItems.Clear();
                    ThumbnailItems = null;
                }

                // 이동 선택 항목.
                if (m_MoveDummyItem != null)
                {
                    m_MoveDummyItem.Dispose();
                    m_MoveDummyItem = null;
                }
                m_MoveSelectItem = null;

                // 구역복원 펼침상태.
                if (m_RestoreExpanded != null)
                {
                    m_RestoreExpanded.Clear();
                    m_RestoreExpanded = null;
                }

                // 이동 구역.
                if (m_MoveSectionItem != null)
                {
                    m_MoveSectionItem.Dispose();
                    m_MoveSectionItem = null;
                }

                // 이동 요소.
                if (m_MoveItems != null)
                {
                    m_MoveItems.Clear();
                    m_MoveItems = null;
                }

                // 이동 어댑터.
                m_MoveAdorner = null;
                MoveAdornerLayer = null;


                m_Margin = null;
                m_PartInnerWrapPanel = null;

                m_RootPartPanel = null;

                // 커서.
                if (m_CaretAdorner != null)
                {
                    m_CaretAdorner = null;
                }

                m_CaretAdornerLayer = null;

                // 스크롤.
                if (_scrollViewer != null)
                {
                    _scrollViewer = null;
                }

                ItemsSource = null;
            }

            disposed = true;
        }
        #endregion

        #region '함수'

        /// <summary>
        /// 마우스 버튼 다운 함수.
        /// </summary>
        /// <param name="item">처리 대상 아이템.</param>
        /// <param name="e">마우스 버튼 이벤트.</param>
        public bool OnMouseButtonDown(HslThumbnailItemBase item, MouseButtonEventArgs e)
        {
            // Shared press logic for a page hit; returns true when it consumed the press, and the
            // caller then marks the event handled. A null item returns false, which leaves the
            // press to the insert cursor path.
            if (item == null)
            {
                return false;
            }

            // A left press on the new-page item does nothing yet; the insert action happens on
            // release in OnMouseLeftLButtonUp. A right press returns false, so MouseDown falls
            // through to the insert cursor hit test.
            if (item.IsNew)
            {
                if (e.RightButton == MouseButtonState.Pressed)
                {
                    return false;
                }
                return true;
            }

            
            var selectType = AddSelectType.None;

            bool isAddSelectPage = false;

            // 클릭 페이지의 선택상태가 눌려진페이지보다 클경우 엔진 이벤트 호출
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                selectType = AddSelectType.Shift;
            }
            else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                selectType = AddSelectType.Ctrl;
            }
            else
            {
                // A plain press on an already selected page keeps the selection (type None), so
                // several selected pages can be dragged together. A press on an unselected page
                // asks for a single selection (Default).
                if (SelectedItems.Contains(item))
                {
                    selectType = AddSelectType.None;
                    if (SelectedItems.Count > 1)
                    {
                        m_IsContainedSelectItems = true;
                    }
                }
                else
                {
                    selectType = AddSelectType.Default;
                }
                isAddSelectPage = true;
            }

            // The host is told about every press, even one of type None, before any drag is armed.
            OnExecuteAddSelectPage(selectType, item.PageGUID);

            // Only a single plain press arms a drag. The container becomes the drag source and any
            // section selection is cleared with index -1, while Shift and Ctrl presses never arm a
            // drag.
            if (isAddSelectPage && e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
            {
                OnSelectSlideSectionIndex(-1);

                ListBoxItem container = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;

                m_MoveSelectItem = container;
            }
            else if (e.ClickCount == 2)
            {
                OnExecuteMouseDblClick();
            }

            return true;
        }

        /// <summary>
        /// 왼쪽 마우스 버튼 클릭 함수.
        /// </summary>
        /// <param name="item">처리 대상 아이템.</param>
        public bool OnMouseLeftLButtonUp(HslThumbnailItemBase item)
        {
            // Release logic for a page hit. It returns true when it consumed the release, either a
            // click on the new-page item or a click that reduces a kept multi-selection to the
            // clicked page.
            if (item == null)
            {
                return false;
            }

            // Only a plain release outside drag and selection modes counts as a click.
            if ((m_MouseMoveStyle == MouseMoveStyle.Default) &&
                (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift)) &&
                (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                // Clicking the new-page item moves the insert cursor after the last real page and
                // raises InsertSlide.
                if (item.IsNew)
                {
                    HslThumbnailInsertData insertData = new HslThumbnailInsertData();
                    insertData.IsValid = true;
                    // SectionItems.Count - 2 skips the hidden new-item section that
                    // AddGroupDescription appends last. For example, three real sections plus the
                    // hidden one give SectionIndex 2, and with only the hidden section the index
                    // is -1 and the cursor is invalid.
                    if (this.IsGrouping)
                    {
                        insertData.SectionIndex = SectionItems.Count - 2;
                        if (insertData.SectionIndex < 0)
                        {
                            insertData.IsValid = false;
                        }
                        else
                        {

                            // ThumbnailIndex becomes that section's page count, read from the
                            // group's expander, so the cursor sits after its last page. When the
                            // panel, group or expander is not found, ThumbnailIndex keeps its
                            // default value.
                            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                            if (panel != null && panel.Children.Count > 0)
                            {
                                GroupItem gi = panel.Children[insertData.SectionIndex] as GroupItem;
                                if (gi != null)
                                {
                                    HslSectionExpander expand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                                    if (expand != null)
                                    {
                                        CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                                        if (cvg != null)
                                        {
                                            insertData.ThumbnailIndex = cvg.ItemCount;
                                        }
                                    }
                                }
                            }

                        }
                        
                    }
                    else
                    {
                        // Count - 1 leaves out the new-page entry, which is last. For example,
                        // five pages plus the new-page item give index 5, the slot after page 4.
                        insertData.SectionIndex = -1;
                        insertData.ThumbnailIndex = ThumbnailItems.Count - 1;
                    }

                    // The cursor event fires only when the position differs from InsertData; the
                    // old caret and its data are cleared before the new position is reported.
                    if (!insertData.Equals(InsertData))
                    {
                        RemoveCaretAdorner(true);
                        OnExecuteInsertCursor(insertData.SectionIndex, insertData.ThumbnailIndex, insertData.IsValid);
                        m_IsCursorSelectState = true;
                    }
                    // Clearing the drag source means that moving the mouse after this click cannot
                    // start a drag.
                    m_MoveSelectItem = null;
                    OnExecuteAction("InsertSlide");
                    // Hover is cleared here because this click consumes the release.
                    item.IsMouseHover = false;

                    return true;
                }

                // A kept multi-selection is reduced to the clicked page only when the release is
                // on the pressed container. BeginDrag clears the drag source, so after a drag this
                // check fails.
                ListBoxItem container = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;

                if (m_IsContainedSelectItems && m_MoveSelectItem == container)
                {
                    OnExecuteAddSelectPage(AddSelectType.Default, item.PageGUID);
                    m_IsContainedSelectItems = false;
                    return true;
                }
            }

            // Every other release resets the multi-selection marker, so it cannot carry over into
            // the next click.
            m_IsContainedSelectItems = false;
            return false;
        }

        /// <summary>
        /// 이미지 마우스 엔터 함수.
        /// </summary>
        /// <param name="item">처리 대상 아이템.</param>
        public bool OnMouseEnterImage(HslThumbnailItemBase item)
        {
            // Hover logic called from item images. In Default mode it sets the hover state, and in
            // Selection mode the hovered page extends the selection, starting at the insert cursor
            // when one exists.
            if (item == null)
            {
                return false;
            }


            switch (m_MouseMoveStyle)
            { 
                case MouseMoveStyle.Default:
                    item.IsMouseHover = true;
                    break;
                case MouseMoveStyle.Selection:
                    // When the hovered page is at or after the cursor, the page at the cursor
                    // becomes the anchor with a Default selection and the hovered page is added
                    // with Shift. For example, with the cursor at 3, hovering page 6 selects page
                    // 3 and then shift-extends to page 6.
                    if (InsertData.IsValid)
                    {
                        var pageItem = item as HslThumbnailViewCtrlItem;
                        if (pageItem == null) return false;

                        int pageIndex = IndexOf(pageItem);
                        // GetInsertCursorIndex turns the section-relative cursor into a whole-list
                        // page index, or -1 for an invalid cursor.
                        int cusorIndex = GetInsertCursorIndex(InsertData);

                        var type = AddSelectType.Shift;

                        if (pageIndex >= cusorIndex)
                        {
                            HslThumbnailViewCtrlItem cursorItem = GetItemAt(cusorIndex);

                            if (cursorItem != null)
                            {
                                OnExecuteAddSelectPage(AddSelectType.Default, cursorItem.PageGUID);
                            }
                        }

                        OnExecuteAddSelectPage(type, item.PageGUID);
                    }
                    else
                    {
                        // Without a valid cursor, the hovered page only shift-extends the existing
                        // selection.
                        OnExecuteAddSelectPage(AddSelectType.Shift, item.PageGUID);
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// 이미지 마우스 떠남 함수.
        /// </summary>
        /// <param name="item">처리 대상 아이템.</param>
        public bool OnMouseLeaveImage(HslThumbnailItemBase item)
        {
            // Only Default mode clears hover; drag and selection modes leave the hover state as it
            // is.
            if (item == null)
            {
                return false;
            }

            switch (m_MouseMoveStyle)
            {
                case MouseMoveStyle.Default:
                    item.IsMouseHover = false;
                    break;
                case MouseMoveStyle.Drag:
                    break;
                case MouseMoveStyle.Selection:
                    break;
            }

            return true;
        }
        

        /// <summary>
        /// 페이지에 해당하는 툴팁 반환.
        /// </summary>
        public string GetThumbnailTooltip(string pageGUID)
        {
            // Returns null when no ViewSite is attached.
            if (ViewSite != null)
            {
                return ViewSite.GetTooltip(pageGUID);
            }
            return null;
        }

        /// <summary>
        /// 아이콘을 클릭했을때 함수.
        /// </summary>
        /// <param name="item">처리 대상 아이템.</param>
        public bool OnClickAnimationIcon(HslThumbnailItemBase item)
        {
            // Only real pages have a preview; other item kinds return false. The reported index is
            // the page's position in ThumbnailItems, -1 if it is not listed.
            HslThumbnailViewCtrlItem ctrlItem = item as HslThumbnailViewCtrlItem;

            if (ctrlItem == null)
            {
                return false;
            }

            if (ExecutePreviewAnimation == null)
            {
                return false;
            }

            HslPreviewAnimationEventArgs args = new HslPreviewAnimationEventArgs();

            args.PageIndex = this.IndexOf(ctrlItem);

            this.ExecutePreviewAnimation(this, args);

            return true;
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Forwards Loaded to ViewLoadedEvent unless events are locked.
        /// </summary>
        private void HslThumbnailViewCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (ViewLoadedEvent != null)
                {
                    ViewLoadedEvent(this, e);
                }
            }
        }


        /// <summary>
        /// Keyboard focus is reported through SetFocusEvent, which is itself silent under
        /// IsEventLock.
        /// </summary>
        private void HslThumbnailViewCtrl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OnSetFocusEvent(e);
        }

        /// <summary>
        /// Runs after every layout pass: it refits the zoom, retries a pending scroll and keeps an
        /// open smart tag on its page. Each step is gated, by the margin check inside UpdateZoom,
        /// the -1 scroll index and the open flag, because this event fires often.
        /// </summary>
        private void HslThumbnailViewCtrl_LayoutUpdated(object sender, EventArgs e)
        {
            // 뷰 배율 자동맞춤.
            UpdateZoom();

            // A pending scroll request is retried on every layout pass until ResetScrollPos
            // succeeds, for instance once item sizes are measured.
            if (m_ScrollPosIndex != -1 && ResetScrollPos(true))
            {
                m_ScrollPosIndex = -1;
            }

            // The smart tag is repositioned after resizes and re-layouts as well as after scrolls.
            if (m_IsSmartTagOpen)
            {
                ShowSmartTag(m_SmartTagPageIndex);
            }
        }

        /// <summary>
        /// A selection change always takes the caret off and resets InsertData, even while locked,
        /// so no insert cursor remains after any selection change.
        /// </summary>
        private void HslThumbnailViewCtrl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RemoveCaretAdorner(true);

            if (IsEventLock)
            {
                return;
            }

            if (this.IsGrouping)
            {
                HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                if (panel != null && panel.Children.Count > 0)
                {
                    foreach (GroupItem gi in panel.Children)
                    {
                        HslSectionExpander expand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                        if (expand != null)
                        {
                            expand.IsChecked = false;
                        }
                    }
                }
                // While grouped, section check marks are cleared and the event is marked handled,
                // because selection is driven by the host.
                e.Handled = true; // 리스트박스 컨트롤에서 다중 선택 기능을 지원함. 다중 기능을 지원하기위해 가판대에서 처리함.
            }
        }

        /// <summary>
        /// 마우스 왼쪽버튼 눌림 이벤트 핸들러. 썸네일 선택 및 드래그.
        /// </summary>
        private void HslThumbnailViewCtrl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A left click during a drag cancels it, so a second button press cannot drop the
            // items somewhere unintended.
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                CancelMoveItem();
                EndDrag();
                m_CancelDrag = true;
                e.Handled = true;
                return;
            }
            else
            {
                // In Default style the page under the press is remembered only when the point lies
                // inside its vertically shrunk rect. The point is moved into panel-content
                // coordinates to match GetItemRect.
                if (ThumbnailItemStyle == ItemStyle.Default)
                {
                    ListBoxItem item = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
                    if (item != null)
                    {
                        Rect itemRect = GetItemRect(item);
                        // The hit rect is shrunk by 7 px top and bottom. Clicks in the gap between
                        // thumbnails then fall to insert-cursor placement instead of item
                        // selection.
                        itemRect.Inflate(0, -7);
                        Point p = e.GetPosition(_scrollViewer);
                        p.X -= m_RootPartPanel.Margin.Left;
                        p.Y -= m_RootPartPanel.Margin.Top;
                        if (itemRect.Contains(p))
                        {
                            m_ButtonDownItem = item.Content as HslThumbnailViewCtrlItem;
                        }
                    }
                }

                // The drag detection start point, relative to this control, is recorded for every
                // press outside a drag, even on empty space.
                m_LButtonDownStartPoint = e.GetPosition(this);
            }


            // The host hears about focus before the control takes keyboard focus itself.
            OnSetFocusEvent(e);

            this.Focus();
        }

        /// <summary>
        /// 마우스 왼쪽버튼 놓여짐 이벤트 핸들러. 썸네일 선택 및 드래그.
        /// </summary>
        private void HslThumbnailViewCtrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // 왼쪽 마우스 초기화.
            m_LButtonDownStartPoint = null;

            // The item is treated as clicked only if down and up land on the same thumbnail inside
            // the shrunk rect.
            if (ThumbnailItemStyle == ItemStyle.Default)
            {

                ListBoxItem item = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (item != null)
                {
                    Rect itemRect = GetItemRect(item);
                    itemRect.Inflate(0, -7);
                    Point p = e.GetPosition(_scrollViewer);
                    p.X -= m_RootPartPanel.Margin.Left;
                    p.Y -= m_RootPartPanel.Margin.Top;
                    if (itemRect.Contains(p))
                    {
                        var ctrlItem = item.Content as HslThumbnailViewCtrlItem;
                        if (ctrlItem != null)
                        {
                            if (m_ButtonDownItem == ctrlItem)
                            {
                                if (OnMouseLeftLButtonUp(ctrlItem))
                                {
                                    e.Handled = true;
                                }
                            }
                        }
                    }
                }
                // Clearing the drag source on every up means the next move cannot start a drag
                // without a fresh press.
                m_MoveSelectItem = null;
            }

            // Cleared last, so the next press starts fresh in every style.
            m_ButtonDownItem = null;
        }

        /// <summary>
        /// 마우스 오른쪽 버튼 눌려짐 이벤트 핸들러.
        /// </summary>
        private void HslThumbnailViewCtrl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 드래그 중이면, 드래그 취소

            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                // Same cancel path as the left button; m_CancelDrag makes the right release
                // handler swallow the matching release.
                CancelMoveItem();
                EndDrag();
                m_CancelDrag = true;
                e.Handled = true;
                return;
            }
          

            // Focus is reported and taken as for a left press.
            OnSetFocusEvent(e);

            this.Focus();
        }

        /// <summary>
        /// 마우스 다운 이벤트 핸들러. 마우스 이동 방식 결정.
        /// </summary>
        private void HslThumbnailViewCtrl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Runs on the bubbling pass for any button. The per-press flags are reset first so
            // that nothing from an earlier click carries over.
            m_IsContainedSelectItems = false;
            m_IsCursorSelectState = false;
            m_CancelDrag = false;

            // Default and ShowPreview share the image-pane test, and Presenter uses the item rect
            // shrunk horizontally. Wrap style has no page test in this handler, so a Wrap-style
            // press that reaches it goes to the insert cursor path.
            if (ThumbnailItemStyle == ItemStyle.Default ||
                ThumbnailItemStyle == ItemStyle.ShowPreview)
            {



                ListBoxItem listBoxItem = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (listBoxItem != null)
                {
                    Rect itemRect = GetItemRect(listBoxItem);
                    // The image pane is found by the name ImagePane in the item template; without
                    // it no page hit is possible in these styles.
                    Visual image = HslSearchControl.GetDescendantByName(listBoxItem, "ImagePane");
                    if (image != null)
                    {
                        Rect imageRect = GetItemRect(image as UIElement);

                        // Only the image pane's vertical span counts as a hit. The rest of the
                        // row, such as the number column, places the insert cursor.
                        itemRect.Y = imageRect.Y;
                        itemRect.Height = imageRect.Height;

                        Point p = e.GetPosition(_scrollViewer);
                        p.X -= m_RootPartPanel.Margin.Left;
                        p.Y -= m_RootPartPanel.Margin.Top;
                        if (itemRect.Contains(p))
                        {
                            var item = listBoxItem.Content as HslThumbnailViewCtrlItem;
                            if (item != null)
                            {
                                // A consumed press is marked handled, which also skips the insert
                                // cursor path below.
                                if (OnMouseButtonDown(item, e))
                                {
                                    e.Handled = true;
                                }
                            }
                        }
                    }
                }
            }
            else if( ThumbnailItemStyle == ItemStyle.Presenter )
            {
                ListBoxItem listBoxItem = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (listBoxItem != null)
                {
                    Rect itemRect = GetItemRect(listBoxItem);
                    // In Presenter style items run horizontally, so the rect is shrunk 7 px on the
                    // left and right instead.
                    itemRect.Inflate( -7 , 0 );
                    Point p = e.GetPosition(_scrollViewer);
                    p.X -= m_RootPartPanel.Margin.Left;
                    p.Y -= m_RootPartPanel.Margin.Top;
                    if (itemRect.Contains(p))
                    {
                        var item = listBoxItem.Content as HslThumbnailViewCtrlItem;
                        if (item != null)
                        {
                            if (OnMouseButtonDown(item, e))
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
            }

            // No item handled the press, so it is a press between items. The insert cursor moves
            // to the hit position, and the event is raised only when the position changes.
            if (!e.Handled)
            {
                bool isChangedValidCursor = false;
                // Cleared before the hit test, because the vertical hit tests set it to true when
                // the cursor should be drawn after an item.
                IsEndInsertData = false;

                Point p = e.GetPosition(_scrollViewer);
                p.X -= m_RootPartPanel.Margin.Left;
                p.Y -= m_RootPartPanel.Margin.Top;
                // GetInsertIndex picks the grouped or flat test and returns (-1, -1, false) when
                // nothing matches. That also differs from a shown cursor, so the cursor is then
                // cleared and an invalid position is reported.
                HslThumbnailInsertData hitIndex = GetInsertIndex(p);
                if (!hitIndex.Equals(InsertData))
                {
                    RemoveCaretAdorner(true);
                    isChangedValidCursor = true;
                }
                if (isChangedValidCursor)
                {
                    OnExecuteInsertCursor(hitIndex.SectionIndex, hitIndex.ThumbnailIndex, hitIndex.IsValid);
                    m_IsCursorSelectState = true;
                }
                // A press that places a cursor never arms a drag.
                m_MoveSelectItem = null;
            }
        }

        /// <summary>
        /// 마우스 왼쪽버튼 놓여짐 이벤트 핸들러.
        /// </summary>
        private void HslThumbnailViewCtrl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Finishes a drag on release. A release outside the viewer area, or one with no
            // reported slot, puts the pages back; otherwise it raises the section-move, move or
            // copy-move event. In Selection mode the release only ends selection.
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                // 캡쳐 소멸 여부 확인
                var mousePos = e.GetPosition(this);
                // The scroll viewer's render size placed at the origin serves as the drop area, in
                // this control's coordinates.
                Rect r = new Rect(new Point(0, 0), _scrollViewer.RenderSize);

                // 캡쳐가 제거되었다면 원래 아이템 위치로 되돌린다.
                if (!r.Contains(mousePos))
                {
                    // Dropping outside puts the pages back, and EndDrag below still runs.
                    CancelMoveItem();
                }
                else
                {
                    // -1 means no reorder position was ever reported, so the drag is cancelled and
                    // nothing is moved.
                    if (m_DragInsertIndex == -1)
                    {
                        CancelMoveItem();
                        EndDrag();
                        return;
                    }

                    // For a section drag the index is a section slot, so it is clamped to the
                    // section count rather than the page count.
                    if (m_IsSectionDrag)
                    {
                        // A drop past the end is clamped to the section count.
                        if ((m_DragInsertIndex > SectionItems.Count))
                        {
                            m_DragInsertIndex = SectionItems.Count;
                        }

                        // Reordering stops before the host is told, so the panel no longer tracks
                        // the drag when the event handler runs.
                        if (m_PartInnerWrapPanel != null)
                        {
                            m_PartInnerWrapPanel.StopReordering();
                        }

                        if (m_DragInsertIndex == -1)
                        {
                            CancelMoveItem();
                            EndDrag();
                            return;
                        }

                        int originIdx = -1;
                        // The dragged section's current position is found by scanning the group
                        // containers for the group whose name maps to m_MoveSectionItem.
                        HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                        if (panel != null && panel.Children.Count > 0)
                        {
                            foreach (GroupItem gi in panel.Children)
                            {
                                // originIdx ends at the position of the dragged section. If no
                                // group matches, it ends at the last group index, not -1.
                                originIdx++;
                                HslSectionExpander expand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                                CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                                if (cvg == null)
                                {
                                    continue;
                                }
                                HslSectionItem section = GetSectionItem((string)cvg.Name);
                                if (m_MoveSectionItem == section)
                                {
                                    break;
                                }
                            }
                        }
                        if (originIdx > -1)
                        {
                            // Only a forward move is shifted by one: the handler receives an index
                            // counted before the dragged section is taken out. For example, moving
                            // section 1 to slot 3 of 5 sends (1, 4).
                            if (originIdx != m_DragInsertIndex)
                            {
                                if (originIdx < m_DragInsertIndex)
                                {
                                    m_DragInsertIndex++;
                                }
                                OnExecuteMoveSectionItem(originIdx, m_DragInsertIndex);
                            }
                        }
                    }
                    else
                    {
                        // The dummy placeholder must leave ThumbnailItems before the count clamp
                        // and the move event, so indexes refer to real pages only.
                        RemoveItem(MoveDummyItem);
                        // A drop index past the end is clamped to the page count.
                        if ((m_DragInsertIndex > ThumbnailItems.Count))
                        {
                            m_DragInsertIndex = ThumbnailItems.Count;
                        }

                        // The moved pages stay out of ThumbnailItems here; only the raised event
                        // tells the outside where they belong. Their hover flags are cleared
                        // before the list is emptied.
                        if (m_MoveItems != null)
                        {
                            foreach (var item in m_MoveItems)
                            {
                                item.Value.IsMouseHover = false;
                            }
                            m_MoveItems.Clear();
                        }

                        if (m_PartInnerWrapPanel != null)
                        {
                            m_PartInnerWrapPanel.StopReordering();
                        }

                        if (m_DragInsertIndex == -1)
                        {
                            CancelMoveItem();
                            EndDrag();
                            return;
                        }

                        // Ctrl held during the drag turns the drop into a copy. The originals were
                        // already put back by InsertCopyOriginItems.
                        if (m_DragCopyState)
                        {
                            OnExecuteCopyMoveItem(m_DragInsertIndex, m_DragInsertSectionIndex);
                        }
                        else
                        {
                            OnExecuteMoveItem(m_DragInsertIndex, m_DragInsertSectionIndex);
                        }
                    }
                }

                // EndDrag runs after every drop and outside release: it releases capture, removes
                // the placeholder and the adorner, and resets the drag state.
                EndDrag();
                e.Handled = true;
            }
            else if (m_MouseMoveStyle == MouseMoveStyle.Selection)
            {
                // The release that ends Selection mode is consumed so no item treats it as a
                // click.
                EndSelection();
                e.Handled = true;
            }
        }

        /// <summary>
        /// 마우스 오른쪽버튼 놓여짐 이벤트 핸들러.
        /// </summary>
        private void HslThumbnailViewCtrl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A right button used to cancel a drag still raises an up event. That event is
            // swallowed so no context menu opens.
            if (m_CancelDrag)
            {
                m_CancelDrag = false;
                e.Handled = true;
                return;
            }

            // In Default style a multi or single selection asks for the thumbnail menu; everything
            // else, including every other style, asks for the general one.
            if (ThumbnailItemStyle == ItemStyle.Default)
            {
                if (SelectedItems.Count > 0 || this.SelectedIndex > -1)
                {
                    OnExecuteContextMenu(SelectItemType.SlideThumbnail);
                    e.Handled = true;
                    return;
                }
            }
            OnExecuteContextMenu(SelectItemType.None);
            e.Handled = true;
        }

        /// <summary>
        /// Tunnelling move handler that drives an active drag. It sets the copy or move cursor,
        /// moves the adorner, asks the reorder panel for the slot under the pointer and triggers
        /// auto-scroll; leaving the view sends the placeholder back to its starting slot.
        /// </summary>
        private void HslThumbnailViewCtrl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // 드래그 시작 처리
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (m_MoveAdorner != null)
                {
                    if (m_LButtonDownStartPoint != null)
                    {
                        if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                        {
                            // Cursor type 1 is requested while Ctrl is held and type 2 otherwise,
                            // the same numbers the key handlers use when copy mode starts and
                            // ends.
                            SetCursor(1);
                        }
                        else
                        {
                            SetCursor(2);
                        }

                        Point mousePos = e.GetPosition(this);
                        Rect r = new Rect(new Point(0, 0), _scrollViewer.RenderSize);

                        // 캡쳐가 제거되었다면 원래 아이템 위치로 되돌린다.
                        if (!r.Contains(mousePos))
                        {
                            // Type 3 is requested while the pointer is outside, and the
                            // placeholder goes back to where the drag began, so a release there
                            // cancels cleanly.
                            SetCursor(3);
                            RestoreOriginalPosition(mousePos);
                        }
                        else
                        {
                            // The adorner follows the mouse as an offset from the button-down
                            // point, not as an absolute position.
                            m_MoveAdorner.OffsetLeft = (double)(mousePos.X - m_LButtonDownStartPoint.Value.X);
                            m_MoveAdorner.OffsetTop = (double)(mousePos.Y - m_LButtonDownStartPoint.Value.Y);

                            if (m_IsSectionDrag)
                            {
                                if (m_PartInnerWrapPanel != null)
                                {
                                    // For section drags the reorder panel gets the adorner point
                                    // and the raw mouse point and returns a section slot directly.
                                    m_DragInsertIndex = m_PartInnerWrapPanel.DoReordering(m_MoveAdorner.CurrentPoint, e.GetPosition(this), e);
                                }
                            }
                            else
                            {

                                // Page drags test the adorner's current point rather than the
                                // mouse, so the slot follows the dragged image.
                                Point drawItemPos = m_MoveAdorner.CurrentPoint;

                                if (this.IsGrouping)
                                {
                                    // When grouped, the group under the point chooses the target
                                    // section, and crossing into another section's panel rebuilds
                                    // the placeholder there through ChangeMoveGroupData.
                                    HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                                    if (panel != null && panel.Children.Count > 0)
                                    {
                                        int index = 0;
                                        foreach (GroupItem gi in panel.Children)
                                        {
                                            Rect groupRect = GetItemRect(gi);
                                            if (groupRect.Contains(drawItemPos))
                                            {
                                                // The trailing new-item section never accepts
                                                // dropped pages. The loop continues without
                                                // incrementing index, so later groups are compared
                                                // against a shifted SectionItems entry.
                                                if (SectionItems[index] == newItemSection)
                                                {
                                                    continue;
                                                }
                                                HslSectionExpander expand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                                                Rect headerRect = GetItemRect(expand.PartHeaderContent);
                                                // The drop point is moved up by half the header
                                                // height. A point in the upper part of a header then
                                                // belongs to the previous section.
                                                drawItemPos.Y -= (headerRect.Height * 0.5d);
                                                if (headerRect.Y < drawItemPos.Y)
                                                {
                                                    // ChangeMoveGroupData returns false while the point
                                                    // is still over the current panel; the loop then
                                                    // stops and reordering continues there.
                                                    if (!ChangeMoveGroupData(gi, index, drawItemPos, true))
                                                    {
                                                        break;
                                                    }
                                                    m_DragInsertSectionIndex = index;
                                                    m_DragSectionStartIndex = GetSectionStartIndex(m_DragInsertSectionIndex);
                                                }
                                                else
                                                {
                                                    // Above the header, the dummy moves to the end of
                                                    // the previous section (isFirst false). The first
                                                    // section has no previous section, so nothing
                                                    // changes there.
                                                    if (index > 0 && ChangeMoveGroupData(((GroupItem)panel.Children[index - 1]), index - 1, drawItemPos, false))
                                                    {
                                                        drawItemPos.Y -= (headerRect.Height * 0.5d);
                                                        m_DragInsertSectionIndex = index - 1;
                                                        m_DragSectionStartIndex = GetSectionStartIndex(m_DragInsertSectionIndex);
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                    
                                                // Only the first group that contains the point is
                                                // processed.
                                                break;
                                            }
                                            index++;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without grouping, the point is offset by twice the panel top
                                    // margin so it lines up with the panel's coordinates.
                                    drawItemPos.Y -= (m_RootPartPanel.Margin.Top * 2);
                                }

                                if (m_PartInnerWrapPanel != null)
                                {
                                    m_DragInsertIndex = m_PartInnerWrapPanel.DoReordering(drawItemPos, e.GetPosition(this), e);
                                    // DoReordering returns a position inside the current section's
                                    // panel. Adding the section start index turns it into a page
                                    // index for the whole list.
                                    m_DragInsertIndex += m_DragSectionStartIndex;
                                }
                            }
                        }

                        // Auto-scroll runs only for events raised on this control itself, using
                        // the latest mouse position as the timer input.
                        if (_scrollViewer != null && sender == this)
                        {
                            m_MousePosition = e.GetPosition(this);
                            this.AutoScrollWithDrag();
                        }

                        // The move is marked handled so the bubbling mouse move does not reach
                        // other handlers while dragging.
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Starts a drag or Selection mode once the left button has moved far enough from its press
        /// point. The armed source decides which: a page container starts BeginDrag, a section
        /// expander starts BeginSectionDrag, and no source starts Selection mode when it is
        /// supported.
        /// </summary>
        private void HslThumbnailViewCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            // 드래그 시작 처리
            if (m_MouseMoveStyle == MouseMoveStyle.Default && IsEnableDrag)
            {
                if ((e.LeftButton == MouseButtonState.Pressed) && m_LButtonDownStartPoint != null)
                {
                    Point pt = e.GetPosition(this);
                    // A drag starts only after the system minimum drag distance is exceeded on
                    // either axis. Small jitters during a click stay clicks.
                    if ((Math.Abs(pt.X - m_LButtonDownStartPoint.Value.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                       (Math.Abs(pt.Y - m_LButtonDownStartPoint.Value.Y) > SystemParameters.MinimumVerticalDragDistance))
                    {
                        // A press that starts on a Thumb, such as a scroll bar thumb, never starts
                        // a page drag or a selection.
                        if ((e.OriginalSource as System.Windows.Controls.Primitives.Thumb) == null)
                        {
                            if (m_MoveSelectItem != null)
                            {
                                // 아이템 드래그 수행
                                ListBoxItem item = m_MoveSelectItem as ListBoxItem;
                                if (item != null)
                                {
                                    // The page and its rendered image must both be found;
                                    // otherwise this move is ignored and a later move checks
                                    // again.
                                    HslThumbnailViewCtrlItem thumbnailItem = m_MoveSelectItem.DataContext as HslThumbnailViewCtrlItem;

                                    if (thumbnailItem == null)
                                    {
                                        return;
                                    }

                                    HslThumbnailImage image = HslSearchControl.GetDescendantByType(m_MoveSelectItem, typeof(HslThumbnailImage)) as HslThumbnailImage;
                                    if (image == null)
                                    {
                                        return;
                                    }

                                    Rect itemRect = GetItemRect(image);
                                    itemRect.X += m_RootPartPanel.Margin.Left;
                                    itemRect.Y += m_RootPartPanel.Margin.Top;
                                    // The image rect is shifted back by the panel margin.
                                    // GetItemRect subtracts that margin, and the adorner is placed
                                    // in scroll viewer coordinates.
                                    BeginDrag(e, thumbnailItem.PageImageFront, itemRect);
                                }
                                // 섹션 위치 드래그 수행
                                else
                                {
                                    HslSectionExpander section = m_MoveSelectItem as HslSectionExpander;
                                    if (section != null)
                                    {
                                        m_IsSectionDrag = true;
                                        // All sections are collapsed while a section is dragged.
                                        // Their states are saved so EndDrag can restore them.
                                        SaveSectionCollapse();
                                        Rect itemRect = GetItemRect(section.PartHeaderContent);
                                        TextBlock caption = HslSearchControl.GetDescendantByType(section.PartHeaderContent, typeof(TextBlock)) as TextBlock;
                                        // The header's first TextBlock supplies the caption drawn
                                        // on the section adorner.
                                        BeginSectionDrag(e, itemRect, caption.Text);
                                    }
                                }
                            }
                            else if (this.IsSupportSelection)
                            {
                                BeginSelection();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 마우스 휠 도는 이벤트처리(줌기능)
        /// </summary>
        private void HslThumbnailViewCtrl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Ctrl and the wheel raise a zoom command instead of scrolling. A zero delta does
            // nothing and is left unhandled.
            if (m_MouseMoveStyle == MouseMoveStyle.Default)
            {
                
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    string actionName = "";
                    if (e.Delta > 0)
                    {
                        actionName = "ZoomInc";
                    }
                    else if (e.Delta < 0)
                    {
                        actionName = "ZoomDec";
                    }
                    else
                    {
                        return;
                    }
                    OnExecuteAction(actionName);
                    e.Handled = true;
                }
            }
        }

        private void HslThumbnailViewCtrl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // During a drag each wheel event moves the target offset by one fixed step of
            // m_DragScrollOffset, whatever the delta's size.
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (_scrollViewer != null)
                {
                    if (e.Delta > 0) // up
                    {
                        _scrollViewer.TargetVerticalOffset = _scrollViewer.VerticalOffset - m_DragScrollOffset;
                    }
                    else if (e.Delta < 0) // down
                    {
                        _scrollViewer.TargetVerticalOffset = _scrollViewer.VerticalOffset + m_DragScrollOffset;
                    }
                }
            }
        }

        /// <summary>
        /// During a drag only Ctrl, which turns copy on, and Escape, which cancels, act; other keys
        /// pass through. Outside a drag, Up and Down navigate pages, and unhandled keys go to
        /// ExecuteKeyEvent.
        /// </summary>
        private void HslThumbnailViewCtrl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (e.IsDown)
                {
                    if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                    {
                        if (!m_DragCopyState)
                        {
                            // Pressing Ctrl mid-drag puts the originals back in place (copy mode).
                            // The guard keeps key auto-repeat from inserting them again.
                            InsertCopyOriginItems();
                            m_DragCopyState = true;
                            SetCursor(1);
                        }
                    }
                    else if (e.Key == Key.Escape)
                    {
                        // Escape cancels without setting m_CancelDrag, so no later release is
                        // swallowed.
                        CancelMoveItem();
                        EndDrag();
                    }
                }
            }
            else
            {
                // Presenter and preview styles swallow every key, so no navigation or shortcut
                // reaches the host from them.
                if (ThumbnailItemStyle == ItemStyle.Presenter ||
                    ThumbnailItemStyle == ItemStyle.ShowPreview)
                {
                    e.Handled = true;
                    return;
                }

                // Up and Down without Shift move the working page through GotoWorkPage and are
                // consumed.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    bool isUp = true;
                    if (e.Key == Key.Down)
                    {
                        isUp = false;
                    }

                    // Up and Down with Shift are not handled here. They go on to ExecuteKeyEvent,
                    // for example to extend the selection.
                    if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
                    {
                        GotoWorkPage(isUp);
                        e.Handled = true;
                    }
                }

                // 단축키를 수신받아도 핸들시키지 않으면 Frame단에서 추가로 핸들링이 된다.
                if (!e.Handled)
                {
                    OnExecuteKeyEvent(e);
                }
            }
        }

        /// <summary>
        /// During a drag only the Ctrl release matters, which switches copy mode off again. Outside
        /// a drag only the Apps key release is forwarded.
        /// </summary>
        private void HslThumbnailViewCtrl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (!e.IsDown)
                {
                    // Releasing Ctrl removes the restored originals again, so the drag goes back
                    // to a move.
                    if ((e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl) && m_DragCopyState)
                    {
                        RemoveCopyOriginItems();
                        m_DragCopyState = false;
                        SetCursor(2);
                    }
                }
            }
            else
            {
                if (e.Key == Key.Apps)
                {
                    OnExecuteKeyUpEvent(e);
                }
            }
        }

        /// <summary>
        /// A visibility change of the scroll viewer is reported to the host as a layout change.
        /// </summary>
        private void _scrollViewer_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewSite != null)
            {
                ViewSite.NotifyUpdateViewLayout();
            }
        }

        /// <summary>
        /// Any real change of offset, extent or viewport asks the host to refresh thumbnails and
        /// moves an open smart tag with its page. Events whose changes are all zero are ignored.
        /// </summary>
        private void _scrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if ((e.VerticalChange != 0) ||
                (e.HorizontalChange != 0) ||
                (e.ExtentWidthChange != 0) ||
                (e.ExtentHeightChange != 0) ||
                (e.ViewportWidthChange != 0) ||
                (e.ViewportHeightChange != 0))
            {
                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateThumbnail();
                }

                if (m_IsSmartTagOpen)
                {
                    ShowSmartTag(m_SmartTagPageIndex);
                }
            }
        }

        /// <summary>
        /// 스크롤이 완료되었을때.
        /// </summary>
        private void _scrollViewer_ComplateAnimate(object sender, EventArgs e)
        {
            // After an animated scroll settles, thumbnails are refreshed once more for the final
            // position.
            if (ViewSite != null)
            {
                ViewSite.NotifyUpdateThumbnail();
            }
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Resets the root panel's item size cache and, in Default style, adds the new-page item at
        /// the end or refreshes its page count.
        /// </summary>
        public void InitPanel()
        {
            if (m_RootPartPanel != null)
            {
                IHslThumbnailPanel vp = m_RootPartPanel as IHslThumbnailPanel;
                if( vp != null )
                {
                    vp.InitItemSize();
                }
            }

            if (ThumbnailItemStyle == ItemStyle.Default)
            {
                AddNewItem();
            }
        }
        /// <summary>
        /// Ignored until OnApplyTemplate has set ItemsSource; the add runs under IsEventLock, so it
        /// raises no host events.
        /// </summary>
        public void AddItem(HslThumbnailViewCtrlItem item)
        {
            if (ItemsSource == null)
            {
                return ;
            }

            IsEventLock = true;
            if (ThumbnailItems != null)
            {
                ThumbnailItems.Add(item);
            }
            IsEventLock = false;
        }

        /// <summary>
        /// An index past the end appends. For example, inserting at 9 into six entries inserts at
        /// 6.
        /// </summary>
        public void InsertItem( HslThumbnailViewCtrlItem item , int insertIndex )
        {
            if (ItemsSource == null)
            {
                return;
            }
            IsEventLock = true;
            if (insertIndex > ThumbnailItems.Count)
            {
                insertIndex = ThumbnailItems.Count;
            }
            if (ThumbnailItems != null)
            {
                ThumbnailItems.Insert( insertIndex , item );
            }
            IsEventLock = false;
        }

        /// <summary>
        /// Returns -1 before the template is applied, after Dispose, or for an unlisted item. The
        /// index counts the placeholder and the new-page item whenever they are listed.
        /// </summary>
        public int IndexOf( HslThumbnailViewCtrlItem item )
        {
            if (ItemsSource == null)
            {
                return  -1;
            }

            if (ThumbnailItems == null)
            {
                return -1;
            }
            return ThumbnailItems.IndexOf(item);
        }

        /// <summary>
        /// Takes the caret off, moves the item within ThumbnailItems if it is listed, and clears
        /// IsAnimationEffect on the item whether or not it was listed.
        /// </summary>
        public void MoveItem(HslThumbnailViewCtrlItem item, int index)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }

            IsEventLock = true;

            if (ThumbnailItems != null)
            {
                int oldIndex = ThumbnailItems.IndexOf(item);

                if (oldIndex >= 0)
                {
                    ThumbnailItems.Move(oldIndex, index);
                }
            }

            item.IsAnimationEffect = false;

            IsEventLock = false;
        }

        /// <summary>
        /// Replaces the entry at index, which must already exist, and clears IsAnimationEffect on
        /// the new item.
        /// </summary>
        public void SetItem(HslThumbnailViewCtrlItem item, int index)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }

            IsEventLock = true;
            if (ThumbnailItems != null)
            {
                ThumbnailItems[index] = item;
            }
            item.IsAnimationEffect = false;
            IsEventLock = false;
        }

        /// <summary>
        /// Indexes at or past the count return null; GetVisibleItems relies on that at the end of
        /// the list.
        /// </summary>
        public HslThumbnailViewCtrlItem GetItemAt(int index)
        {
            if (ItemsSource == null)
            {
                return null;
            }

            if (ThumbnailItems == null)
            {
                return null;
            }

            if (ThumbnailItems.Count <= index)
            {
                return null;
            }

            return ThumbnailItems[index];
        }

        /// <summary>
        /// Linear search by page guid; the first match wins, and null means no page matched.
        /// </summary>
        public HslThumbnailViewCtrlItem GetItemAt(string pageID)
        {
            if (ItemsSource == null)
            {
                return null;
            }

            if (ThumbnailItems == null)
            {
                return null;
            }
            foreach (HslThumbnailViewCtrlItem item in ThumbnailItems)
            {
                if (item.PageGUID == pageID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns an empty rect when the page does not exist or has no generated container, as
        /// happens with virtualized pages.
        /// </summary>
        public Rect GetItemRect(int pageIndex)
        {
            HslThumbnailViewCtrlItem item = GetItemAt(pageIndex);
            if (item == null)
            {
                return new Rect();
            }
            ListBoxItem container = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
            if (container == null)
            {
                return new Rect();
            }
            return GetItemRect(container);
        }

        /// <summary>
        /// Size of the page's image pane, shrunk by 2 px on both axes when each exceeds 2. For
        /// example, a 120 by 90 pane gives 118 by 88; a zero axis gives an empty size, and an axis
        /// of 2 px or less leaves the size unchanged.
        /// </summary>
        public Size GetItemSize(int pageIndex)
        {
            HslThumbnailViewCtrlItem item = GetItemAt(pageIndex);
            if (item == null)
            {
                return new Size();
            }
            ListBoxItem container = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
            if (container == null)
            {
                return new Size();
            }
            UIElement imagePane = HslSearchControl.GetDescendantByName(container, "ImagePane") as UIElement;
            if (imagePane != null)
            {
                Size imageSize = imagePane.RenderSize;
                if (imageSize.Width == 0 || imageSize.Height == 0)
                {
                    return new Size();
                }

                if (imageSize.Width > 2 && imageSize.Height > 2)
                {
                    imageSize.Width -= 2;
                    imageSize.Height -= 2;
                }

                return imageSize;
            }
            return new Size();
        }

        public Point ClientToScreen(Point point)
        {
            return this.PointToScreen(point);
        }

        /// <summary>
        /// With isDispose, every page except the new-page item is disposed, because that item stays
        /// in the newItem field and is reused. isExistNewItem is reset, so the next InitPanel adds
        /// the new-page item again.
        /// </summary>
        public void Clear(bool isDispose = false)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }

            if (ThumbnailItems == null)
            {
                return;
            }

            IsEventLock = true;
            if (isDispose)
            {
                foreach (HslThumbnailViewCtrlItem item in ThumbnailItems)
                {
                    if (!item.IsNew)
                    {
                        item.Dispose();
                    }
                }
            }
            ThumbnailItems.Clear();
            isExistNewItem = false;
            IsEventLock = false;
        }

        /// <summary>
        /// Counts every entry, including the placeholder and the new-page item when they are
        /// present.
        /// </summary>
        public int GetCount()
        {
            if (ItemsSource == null)
            {
                return 0;
            }

            if (ThumbnailItems == null)
            {
                return 0;
            }
            return ThumbnailItems.Count;
        }

        /// <summary>
        /// Selects all entries without raising host events; the locked SelectionChanged still
        /// removes the caret.
        /// </summary>
        public void SelectAllItem()
        {
            IsEventLock = true;
            this.SelectAll();
            IsEventLock = false;
        }

        public void RemoveItemAt(int index)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }

            if (ThumbnailItems == null)
            {
                return;
            }
            IsEventLock = true;
            ThumbnailItems.RemoveAt(index);

            IsEventLock = false;
        }

        /// <summary>
        /// Removing an entry that is not listed, such as the placeholder outside a drag, changes
        /// nothing, but the caret and InsertData are still cleared.
        /// </summary>
        public void RemoveItem(HslThumbnailViewCtrlItem item)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }
            if (ThumbnailItems == null)
            {
                return;
            }

            IsEventLock = true;
            ThumbnailItems.Remove(item);
            IsEventLock = false;
        }

        /// <summary>
        /// GroupNames are copied from SectionItems only when AddGroupDescription builds the
        /// description, which it does only while none exists.
        /// </summary>
        public void AddSection(HslSectionItem sectionItem)
        {
            IsEventLock = true;
            SectionItems.Add(sectionItem);
            IsEventLock = false;
        }

        /// <summary>
        /// Also drops the grouping, so the view is flat until UpdateGroupDescription runs again.
        /// With isDispose, the hidden new-item section is kept alive for reuse.
        /// </summary>
        public void ClearSection(bool isDispose = false)
        {
            IsEventLock = true;
            if (isDispose)
            {
                foreach (HslSectionItem item in SectionItems)
                {
                    if (!item.IsExistNewItem)
                    {
                        item.Dispose();
                    }
                }
            }
            SectionItems.Clear();
            CollectionView.GroupDescriptions.Clear();
            IsEventLock = false;
        }

        /// <summary>
        /// Out-of-range indexes, negative ones included, give null.
        /// </summary>
        public HslSectionItem GetSectionItemAt(int index)
        {
            if (SectionItems.Count <= index || index < 0)
            {
                return null;
            }
            return SectionItems[index];
        }

        public HslSectionItem GetSectionItem(string sectionGuid)
        {
            if (SectionItems.Count == 0)
            {
                return null;
            }

            int index = 0;
            foreach (HslSectionItem item in SectionItems)
            {
                if (item.Guid == sectionGuid)
                {
                    return item;
                }
                index++;
            }

            return null;
        }

        public int GetSectionIndex(HslSectionItem item)
        {
            if (SectionItems.Count == 0)
            {
                return -1;
            }

            return SectionItems.IndexOf(item);
        }

        /// <summary>
        /// The count comes from the generated group container at the section's position, so it is 0
        /// when the section is unknown or its group has not been generated yet.
        /// </summary>
        public int GetSectionItemCount(string sectionGuid)
        {
            if( !IsGrouping )
            {
                return 0 ;
            }
            if (SectionItems.Count == 0)
            {
                return 0;
            }

            int index = 0;
            foreach (HslSectionItem item in SectionItems)
            {
                if (item.Guid == sectionGuid)
                {
                    HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                    if (panel != null && panel.Children.Count > index)
                    {
                        HslSectionExpander expand = HslSearchControl.GetDescendantByType(panel.Children[index], typeof(HslSectionExpander)) as HslSectionExpander;
                        if (expand != null)
                        {
                            CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                            if (cvg != null)
                            {
                                return cvg.ItemCount;
                            }
                        }
                    }
                }
                index++;
            }

            return 0;
        }

        /// <summary>
        /// Position of the page within the section's group items. A page not found gives the
        /// group's count, because the loop runs to the end, and an absent panel or expander gives
        /// 0.
        /// </summary>
        public int IndexOfAtSection( int sectionIndex , HslThumbnailViewCtrlItem item )
        {
            if( !IsGrouping )
            {
                return 0 ;
            }
            if (item == null )
            {
                return 0;
            }
            if (SectionItems.Count == 0)
            {
                return 0;
            }

            int index = 0;
            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
            if (panel != null && panel.Children.Count > sectionIndex)
            {
                HslSectionExpander expand = HslSearchControl.GetDescendantByType(panel.Children[sectionIndex], typeof(HslSectionExpander)) as HslSectionExpander;
                if (expand != null)
                {
                    CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                    if (cvg != null)
                    {
                        foreach ( HslThumbnailViewCtrlItem temp in cvg.Items )
                        {
                            if (temp == item)
                            {
                                break;
                            }
                            index++;
                        }
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Adds the item counts of all earlier groups to the section-relative index. For example,
        /// groups of 4 and 3 with (2, 1) give 8. When the panel has too few children the index
        /// comes back unchanged.
        /// </summary>
        public int ConvertPageIndex(int sectionIndex, int indexAtSection )
        {
            if (!IsGrouping)
            {
                return -1;
            }
            if (SectionItems.Count == 0)
            {
                return -1;
            }

            int index = indexAtSection;
            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
            if (panel != null && panel.Children.Count > sectionIndex)
            {
                for (int i = 0; i < sectionIndex; i++)
                {
                    HslSectionExpander expand = HslSearchControl.GetDescendantByType(panel.Children[i], typeof(HslSectionExpander)) as HslSectionExpander;
                    if (expand != null)
                    {
                        CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                        if (cvg != null)
                        {
                            index += cvg.ItemCount;
                        }
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Checks or unchecks every section header without raising events; both this control and
        /// each expander are locked while it runs.
        /// </summary>
        public void SelectAllSection(bool isSelect)
        {
            IsEventLock = true;
            if (this.IsGrouping)
            {
                HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                if (panel != null && panel.Children.Count > 0)
                {
                    int index = 0;
                    foreach (GroupItem gi in panel.Children)
                    {
                        // With a new-item entry the last group is the new-item section, and it is
                        // never checked. The continue skips index++, but this is the last child.
                        if (isExistNewItem && index == panel.Children.Count - 1)
                        {
                            continue;
                        }
                        HslSectionExpander expand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                        if (expand != null)
                        {
                            expand.IsEventLock = true;
                            expand.IsChecked = isSelect;
                            expand.IsEventLock = false;
                        }
                        index++;
                    }
                }
            }
            IsEventLock = false;
        }

        /// <summary>
        /// Checks only the header at sectionIndex and unchecks the rest; any other index, such as
        /// -1, unchecks all of them.
        /// </summary>
        public void SelectSection(int sectionIndex)
        {
            IsEventLock = true;
            if (CollectionView.GroupDescriptions.Count > 0)
            {
                HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                if (panel != null && panel.Children.Count > 0)
                {
                    int index = 0;
                    foreach (GroupItem gi in panel.Children)
                    {
                        HslSectionExpander expand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                        if (expand != null)
                        {
                            bool check = false;
                            if (index == sectionIndex)
                            {
                                check = true;
                            }
                            expand.IsEventLock = true;
                            expand.IsChecked = check;
                            expand.IsEventLock = false;
                        }
                        index++;
                    }
                }
            }
            IsEventLock = false;
        }

        /// <summary>
        /// Exposes the base ListBox SetSelectedItems, which replaces the whole selection with the
        /// given pages and reports whether that succeeded.
        /// </summary>
        public bool SetSelectedItems(IList<HslThumbnailViewCtrlItem> selectedItems)
        {
            IsEventLock = true;
            // Event lock keeps the selection change from clearing section checks in the
            // SelectionChanged handler.
            bool result = base.SetSelectedItems(selectedItems);
            IsEventLock = false;
            return result;
        }

        /// <summary>
        /// An empty list returns false without touching the selection.
        /// </summary>
        public bool SetSelectedItemsIndex( IList<int> indexs )
        {
            if( ThumbnailItems.Count == 0 )
            {
                return false ;
            }

            IsEventLock = true;
            List<HslThumbnailViewCtrlItem> thumbnails = new List<HslThumbnailViewCtrlItem>();
            foreach( int index in indexs )
            {
                // Indexes past the end are ignored silently.
                if (ThumbnailItems.Count > index)
                {
                    thumbnails.Add(ThumbnailItems[index]);
                }
            }
            bool result = base.SetSelectedItems(thumbnails);
            IsEventLock = false;
            return result;
        }

        /// <summary>
        /// Both the expander and the section item get the new name and expanded state, and the
        /// expander is locked so its change is not reported back. Nothing changes when grouping is
        /// off or the group container is not found.
        /// </summary>
        public void SetSectionProperty(int index, string name, bool isExpand)
        {
            if (index >= SectionItems.Count)
            {
                return;
            }

            HslSectionItem section = SectionItems[index];
            if (section == null)
            {
                return;
            }

            if (!this.IsGrouping)
            {
                return;
            }
            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
            if (panel == null)
            {
                return;
            }
            if (panel.Children.Count <= index)
            {
                return;
            }
            GroupItem gi = panel.Children[index] as GroupItem;
            if (gi == null)
            {
                return;
            }
            HslSectionExpander expand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
            if (expand != null)
            {
                expand.IsEventLock = true;
                expand.IsExpanded = isExpand;
                expand.Title = name;
                expand.IsEventLock = false;
            }
            section.SectionName = name;
            section.IsExpanded = isExpand;
        }

        public void SetSectionProperty(string sectionGuid, string name, bool isExpand)
        {
            // An unknown guid leaves index at SectionItems.Count, and the overload then returns
            // without any change.
            int index = 0;
            foreach (HslSectionItem section in SectionItems)
            {
                if (section.Guid == sectionGuid)
                {
                    break;
                }
                index++;
            }
            SetSectionProperty(index, name, isExpand);
        }

        /// <summary>
        /// Groups the view when any section exists and flattens it otherwise, under the event lock.
        /// </summary>
        public void UpdateGroupDescription()
        {
            IsEventLock = true;
            if (SectionItems.Count > 0)
            {
                AddGroupDescription();
            }
            else
            {
                RemoveGroupDescription();
            }
            IsEventLock = false;
        }

        /// <summary>
        /// Reports a section selection by guid through ExecuteSelectSlideSection; nothing happens
        /// when there are no sections.
        /// </summary>
        public void SetSelectSlideSectionIndex(string sectionGuid)
        {
            if (SectionItems.Count == 0)
            {
                return;
            }

            // An unknown guid gives index == SectionItems.Count, which is passed on unchanged.
            int index = 0;
            foreach (HslSectionItem item in SectionItems)
            {
                if (item.Guid == sectionGuid)
                {
                    break;
                }
                index++;
            }

            OnSelectSlideSectionIndex(index);
        }

        /// <summary>
        /// Returns null when there is no scroll viewer or the panel reports no visible range;
        /// otherwise it holds one entry per index in the range.
        /// </summary>
        public List<HslThumbnailItemBase> GetVisibleItems()
        {
            if (_scrollViewer == null)
            {
                return null;
            }

            KeyValuePair<int, int> pair = GetVisibleThumbnailIndex(true);

            if( (pair.Key == -1) || (pair.Value == -1) )
            {
                return null;
            }

            List<HslThumbnailItemBase> list = new List<HslThumbnailItemBase>();
            // Both bounds are inclusive. Pages past the end are added as null, because GetItemAt
            // returns null there.
            for (int i = pair.Key; i <= pair.Value; i++)
            {
                list.Add(GetItemAt(i));
            }
            return list;
        }

        /// <summary>
        /// Returns (-1, -1) when the root panel is not an IHslThumbnailPanel; otherwise the panel
        /// computes the first and last visible page.
        /// </summary>
        public KeyValuePair<int, int> GetVisibleThumbnailIndex(bool isIntersect = false )
        {
            int first = -1;
            int last = -1;

            IHslThumbnailPanel  virtPanel = null;
            if( m_RootPartPanel != null )
            {
                virtPanel = m_RootPartPanel as IHslThumbnailPanel;
            }

            if( virtPanel == null )
            {
                return new KeyValuePair<int, int>(first, last);
            }

            return virtPanel.GetVisibleThumbnailIndex(isIntersect );
        }

        /// <summary>
        /// Rebuilds the caret from InsertData. When grouped it anchors to the section's expander
        /// for index -1, an empty section or a collapsed section; otherwise it anchors to the
        /// container at ThumbnailIndex, or to the previous one with IsEnd. Ungrouped cursors use
        /// Items the same way, and an anchor with no container leaves no caret.
        /// </summary>
        public void UpdateAdorner()
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                // During a drag the caret is hidden but InsertData is kept, so it can come back
                // after the drop.
                RemoveCaretAdorner(false);
                return ;
            }

            // An invalid cursor clears its data as well as the caret.
            if (!InsertData.IsValid)
            {
                RemoveCaretAdorner(true);
                return;
            }

            // The old caret goes before a new one is built, and InsertData is kept.
            RemoveCaretAdorner(false);

            if (IsGrouping)
            {
                // A grouped cursor with section -1 draws nothing.
                if (InsertData.SectionIndex != -1)
                {
                    {
                        HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                        if (panel != null && panel.Children.Count > InsertData.SectionIndex)
                        {
                            HslSectionExpander expand = HslSearchControl.GetDescendantByType(panel.Children[InsertData.SectionIndex], typeof(HslSectionExpander)) as HslSectionExpander;
                            if (expand != null)
                            {
                                // ThumbnailIndex -1 means the cursor sits above the section
                                // header. It is drawn on the expander itself.
                                if (InsertData.ThumbnailIndex == -1)
                                {

                                    m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(expand);
                                    m_CaretAdorner = new HslThumbnailCaretAdorner(expand , m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                                    m_CaretAdornerLayer.Add(m_CaretAdorner);
                                    return;
                                }
                                var group = expand.DataContext as CollectionViewGroup;
                                if (group == null)
                                {
                                    return;
                                }
                                // An empty section shows its caret at the end of the expander
                                // header.
                                if (InsertData.ThumbnailIndex == 0 && group.ItemCount == 0)
                                {
                                    m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(expand);
                                    m_CaretAdorner = new HslThumbnailCaretAdorner(expand, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                                    m_CaretAdorner.IsEnd = true;
                                    m_CaretAdornerLayer.Add(m_CaretAdorner);
                                    return;
                                }

                                if (expand.IsExpanded)
                                {

                                    if (InsertData.ThumbnailIndex > -1)
                                    {
                                        if (group.ItemCount > InsertData.ThumbnailIndex)
                                        {
                                            ListBoxItem item = null;
                                            // When IsEndInsertData is set, the caret is drawn at
                                            // the end of the previous item instead of the start of
                                            // this one, for example at a wrapped row's right edge.
                                            if (IsEndInsertData && InsertData.ThumbnailIndex > 0)
                                            {
                                                item = this.ItemContainerGenerator.ContainerFromItem(group.Items[InsertData.ThumbnailIndex - 1]) as ListBoxItem;
                                            }
                                            else
                                            {
                                                item = this.ItemContainerGenerator.ContainerFromItem(group.Items[InsertData.ThumbnailIndex]) as ListBoxItem;
                                            }
                                            if (item != null)
                                            {
                                                m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(item);
                                                m_CaretAdorner = new HslThumbnailCaretAdorner(item, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                                                if (InsertBarType == InsertBarStyle.Vertical)
                                                {
                                                    m_CaretAdorner.Type = HslThumbnailCaretAdorner.CaretType.Vertical;
                                                }
                                                if (IsEndInsertData)
                                                {
                                                    m_CaretAdorner.IsEnd = true;
                                                }
                                                m_CaretAdornerLayer.Add(m_CaretAdorner);
                                                return;
                                            }
                                        }
                                        else if (group.ItemCount == InsertData.ThumbnailIndex)
                                        {
                                            // A cursor just past a section's last page anchors to
                                            // that last page with IsEnd. For example, four pages
                                            // and index 4 anchor to page 3.
                                            ListBoxItem item = this.ItemContainerGenerator.ContainerFromItem(group.Items[InsertData.ThumbnailIndex - 1]) as ListBoxItem;
                                            if (item != null)
                                            {
                                                m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(item);
                                                m_CaretAdorner = new HslThumbnailCaretAdorner(item, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                                                if (InsertBarType == InsertBarStyle.Vertical)
                                                {
                                                    m_CaretAdorner.Type = HslThumbnailCaretAdorner.CaretType.Vertical;
                                                }
                                                m_CaretAdorner.IsEnd = true;
                                                m_CaretAdornerLayer.Add(m_CaretAdorner);
                                                return;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A collapsed section shows the caret at the end of its
                                    // header, whatever the thumbnail index.
                                    m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(expand);
                                    m_CaretAdorner = new HslThumbnailCaretAdorner(expand, m_RootPartPanel, this , GetCaretAdornerMarginOffset());
                                    m_CaretAdorner.IsEnd = true;
                                    m_CaretAdornerLayer.Add(m_CaretAdorner);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (InsertData.ThumbnailIndex != -1)
                {
                    // Ungrouped indexes refer to Items, which include the new-page entry when it
                    // exists.
                    if (Items.Count > InsertData.ThumbnailIndex)
                    {
                        ListBoxItem item = null;
                        if (IsEndInsertData && InsertData.ThumbnailIndex > 0)
                        {
                            item = this.ItemContainerGenerator.ContainerFromItem(Items[InsertData.ThumbnailIndex-1]) as ListBoxItem;
                        }
                        else
                        {
                            item = this.ItemContainerGenerator.ContainerFromItem(Items[InsertData.ThumbnailIndex]) as ListBoxItem;
                        }
                        if (item != null)
                        {
                            m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(item);
                            m_CaretAdorner = new HslThumbnailCaretAdorner(item, m_RootPartPanel, this , GetCaretAdornerMarginOffset());
                            if (InsertBarType == InsertBarStyle.Vertical)
                            {
                                m_CaretAdorner.Type = HslThumbnailCaretAdorner.CaretType.Vertical;
                            }
                            if (IsEndInsertData)
                            {
                                m_CaretAdorner.IsEnd = true;
                            }
                            m_CaretAdornerLayer.Add(m_CaretAdorner);
                            return;
                        }
                    }
                    else if (Items.Count == InsertData.ThumbnailIndex)
                    {
                        // A cursor just past the last item anchors to that item with IsEnd, as in
                        // the grouped case.
                        ListBoxItem item = this.ItemContainerGenerator.ContainerFromItem(Items[InsertData.ThumbnailIndex-1]) as ListBoxItem;
                        if (item != null)
                        {
                            m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(item);
                            m_CaretAdorner = new HslThumbnailCaretAdorner(item, m_RootPartPanel, this , GetCaretAdornerMarginOffset());
                            if (InsertBarType == InsertBarStyle.Vertical)
                            {
                                m_CaretAdorner.Type = HslThumbnailCaretAdorner.CaretType.Vertical;
                            }
                            m_CaretAdorner.IsEnd = true;
                            m_CaretAdornerLayer.Add(m_CaretAdorner);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every On... raiser follows the same rule: nothing is raised while IsEventLock is set or
        /// when nobody is subscribed.
        /// </summary>
        public void OnExecuteContextMenu(SelectItemType type)
        {
            if (!IsEventLock)
            {
                if (ExecuteContextMenu != null)
                {
                    HslContextMenuEventArgs args = new HslContextMenuEventArgs();
                    args.ItemType = type;
                    ExecuteContextMenu(this, args);
                }
            }
        }

        public void OnExecuteKeyEvent(KeyEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.ExecuteKeyEvent != null)
                {
                    this.ExecuteKeyEvent(this, e);
                }
            }
        }

        public void OnExecuteKeyUpEvent(KeyEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.ExecuteKeyUpEvent != null)
                {
                    this.ExecuteKeyUpEvent(this, e);
                }
            }
        }

        public void OnExecuteInsertCursor(int sectionIndex, int thumbnailIndex, bool isValid)
        {
            if (!IsEventLock)
            {
                if (this.ExecuteInsertCursor != null)
                {
                    HslInsertCursorEventArgs args = new HslInsertCursorEventArgs();
                    args.SectionIndex = sectionIndex;
                    args.ThumbnailIndex = thumbnailIndex;
                    args.IsValid = isValid;
                    this.ExecuteInsertCursor(this, args);
                }
            }
        }

        public void OnExecuteMoveItem(int moveIndex, int sectionIndex)
        {
            if (!IsEventLock)
            {
                if (this.ExecuteMoveItem != null)
                {
                    HslMoveItemEventArgs args = new HslMoveItemEventArgs();
                    args.MoveIndex = moveIndex;
                    args.SectionIndex = sectionIndex;
                    this.ExecuteMoveItem(this, args);
                }
            }
        }

        public void OnExecuteCopyMoveItem(int moveIndex, int sectionIndex)
        {
            if (!IsEventLock)
            {
                if (this.ExecuteCopyMoveItem != null)
                {
                    HslMoveItemEventArgs args = new HslMoveItemEventArgs();
                    args.MoveIndex = moveIndex;
                    args.SectionIndex = sectionIndex;
                    this.ExecuteCopyMoveItem(this, args);
                }
            }
        }

        /// <summary>
        /// Reuses HslMoveItemEventArgs: SectionIndex carries the section being moved and MoveIndex
        /// the target slot.
        /// </summary>
        public void OnExecuteMoveSectionItem(int selectIndex, int moveIndex)
        {
            if (!IsEventLock)
            {
                if (this.ExecuteMoveSectionItem != null)
                {
                    HslMoveItemEventArgs args = new HslMoveItemEventArgs();
                    args.MoveIndex = moveIndex;
                    args.SectionIndex = selectIndex;
                    this.ExecuteMoveSectionItem(this, args);
                }
            }
        }

        public void OnExecuteAction(string command)
        {
            if (!IsEventLock)
            {
                if (this.ExecuteAction != null)
                {
                    HslActionEventArgs args = new HslActionEventArgs();
                    args.Command = command;
                    this.ExecuteAction(this, args);
                }
            }
        }

        public void OnSetFocusEvent(RoutedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (SetFocusEvent != null)
                {
                    SetFocusEvent(this, e);
                }
            }
        }

        /// <summary>
        /// Turns a section guid into its index and reports the expanded change; an unknown guid
        /// sends SectionItems.Count as the index.
        /// </summary>
        public void SetSlideSectionExpanded(string sectionID ,bool isExpanded)
        {
            if (SectionItems.Count == 0)
            {
                return;
            }
            if (!IsEventLock)
            {
                if (this.ExecuteSectionExpandedEvent != null)
                {
                    int index = 0;
                    foreach (HslSectionItem item in SectionItems)
                    {
                        if (item.Guid == sectionID)
                        {
                            break;
                        }
                        index++;
                    }

                    HslSectionExpandedEventArgs args = new HslSectionExpandedEventArgs();
                    args.SectionIndex = index;
                    args.IsExpanded = isExpanded;
                    this.ExecuteSectionExpandedEvent(this, args);
                }
            }
        }

        /// <summary>
        /// Re-initialises the scroll viewer with animation off for the reset, then turns animation
        /// back on.
        /// </summary>
        public void ResetScroll()
        {
            if (_scrollViewer != null)
            {
                _scrollViewer.IsAnimate = false;
                _scrollViewer.Init();
                _scrollViewer.IsAnimate = true;
            }
        }

        /// <summary>
        /// Stores the request first, so a request that cannot run now is retried by LayoutUpdated.
        /// Default and Wrap styles wait for that unless forced, while ShowPreview and Presenter try
        /// at once.
        /// </summary>
        public void ResetScrollPos(int itemIndex, bool isForce ,bool isAnimate )
        {
            m_ScrollPosIndex = itemIndex;

            if (isForce || ThumbnailItemStyle == ItemStyle.ShowPreview || ThumbnailItemStyle == ItemStyle.Presenter )
            {
                if (ResetScrollPos(isAnimate))
                {
                    m_ScrollPosIndex = -1;
                }
            }
        }

        public Size GetZoomSize(float zoom)
        {
            Size baseSize = new Size(ActualWidth, ActualHeight);
            // An unmeasured control returns an empty size instead of a width built from zero.
            if ((baseSize.Width == 0) && (baseSize.Height == 0))
            {
                return new Size(0, 0);
            }

            double useWidth = ZoomModel.BaseSize.Width * zoom;

            if( useWidth == 0 )
            {
                return new Size(0, 0);
            }

            // Width needed for a zoom value. For example, base width 100 at zoom 1.5 with 30 px
            // margins and a 20 px number column gives 200, plus the scroll bar width when it is
            // visible.
            baseSize.Width = useWidth + ( m_Margin.GetItemTotalMarginWidth() + m_Margin.NumberWidth );
            if (_scrollViewer != null && _scrollViewer.AniVerticalScrollBar.Visibility == Visibility.Visible)
            {
                baseSize.Width += SystemParameters.VerticalScrollBarWidth;
            }
            return baseSize;
        }

        /// <summary>
        /// Matters only during a section drag: the reorder panel drops its cached measurements, so
        /// its next reorder works from fresh sizes.
        /// </summary>
        public void CompletedSectionAnimation()
        {
            if (m_IsSectionDrag)
            {
                if (m_PartInnerWrapPanel == null)
                {
                    return;
                }
                m_PartInnerWrapPanel.ResetMeasureCache();
            }
        }
        #endregion

        #region '컨트롤 - 이벤트 라우팅'
        /// <summary>
        /// Only a different size is applied and reported, so repeated calls with the same size
        /// cause no layout notice.
        /// </summary>
        public void SetBaseSize(Size baseSize)
        {
            if (ZoomModel.BaseSize != baseSize)
            {
                ZoomModel.SetBaseSize(baseSize);
                // 썸네일 컨트롤과 썸네일 사이의 간격(베이스 사이즈) 변경으로 인해 사이즈 보정이 필요함
                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateViewLayout();
                }
            }
        }

        /// <summary>
        /// 삽입 커서 제거.
        /// </summary>
        /// <param name="isClearData">true = 커서데이터 초기화, false = 데이터 유지</param>
        public void RemoveCaretAdorner(bool isClearData)
        {
            // The caret is removed only when both layer and adorner are known. The layer reference
            // is kept, and UpdateAdorner overwrites it for the next caret.
            if (m_CaretAdornerLayer != null && m_CaretAdorner != null)
            {
                m_CaretAdornerLayer.Remove(m_CaretAdorner);
                m_CaretAdorner = null;
            }

            if (isClearData)
            {
                // (-1, -1, false) is the "no cursor" state that the Equals checks compare against.
                this.InsertData = new HslThumbnailInsertData(-1, -1, false);
            }
        }

        public void ShowSmartTag(int pageIndex)
        { 
            // Index -1 closes and drops the tag and stops the layout-driven repositioning.
            if( pageIndex == -1 )
            {
                m_IsSmartTagOpen = false;
                if (smartTag != null)
                {
                    smartTag.IsOpen = false;
                    smartTag = null;
                }
                return;
            }

            // With the paste-as-image option the tag is hidden but the object and open flag are
            // kept. Only pageIndex -1 fully resets it.
            if (m_PasteOption == (int)PasteOption.ClipboardDataPasteOptionPasteImage)
            { 
                if (smartTag != null)
                {
                    smartTag.IsOpen = false;
                }
                return;
            }

            // From here on the tag counts as open, so layout and scroll events keep calling back
            // with this index.
            m_IsSmartTagOpen = true;
            m_SmartTagPageIndex = pageIndex;

            if (smartTag == null)
            {
                // The tag is loaded by its resource id from the engine's smart tag manager and is
                // placed relative to this control.
                smartTag = HslControlEngineSite.Instance.Engine.SmartTagManager.Load("IDC_SmartTag_Thumbnail" , null );
                smartTag.PlacementTarget = this;
                smartTag.IsAutoPosition = true;
            }

            // Without an IHslThumbnailPanel root panel, the tag's open state is left as it was.
            IHslThumbnailPanel virtPanel = null;
            if (m_RootPartPanel != null)
            {
                virtPanel = m_RootPartPanel as IHslThumbnailPanel;
            }

            if (virtPanel != null)
            {
                double smartTagDefaultNewWidth = 0;
                if (smartTag != null)
                {
                    Size size = smartTag.GetNativeImpl().DesiredSize;
                    smartTagDefaultNewWidth = size.Width;

                    // DesiredSize is zero before the first measure. The last non-zero size is
                    // reused so placement is still correct.
                    if (smartTagDefaultNewWidth == 0)
                    {
                        smartTagDefaultNewWidth = m_SmartTagDefaultWidth;
                    }
                    else
                    {
                        m_SmartTagDefaultWidth = smartTagDefaultNewWidth;
                    }
                }
                if (smartTagDefaultNewWidth == 0)
                {
                    smartTagDefaultNewWidth = m_SmartTagDefaultWidth;
                }

                double smartTagDefaultNewHeight = 0;
                if (smartTag != null)
                {
                    Size size = smartTag.GetNativeImpl().DesiredSize;
                    smartTagDefaultNewHeight = size.Height;

                    if (smartTagDefaultNewHeight == 0)
                    {
                        smartTagDefaultNewHeight = m_SmartTagDefaultHeight;
                    }
                    else
                    {
                        m_SmartTagDefaultHeight = smartTagDefaultNewHeight;
                    }
                }

                if (smartTagDefaultNewHeight == 0)
                {
                    smartTagDefaultNewHeight = m_SmartTagDefaultHeight;
                }

                // The tag is shown only when the control is more than 10 px larger than the tag on
                // both axes.
                if (this.ActualWidth > (smartTagDefaultNewWidth + 10) && this.ActualHeight > smartTagDefaultNewHeight + 10)
                {
                    // Placement uses the page rect reported by the panel. A page without size
                    // keeps the last placement, but the tag still opens.
                    Rect itemRect = virtPanel.GetItemRect(m_SmartTagPageIndex);
                    if (itemRect.Width > 0 && itemRect.Height > 0)
                    {
                        // The item rect is converted from panel to viewport coordinates with the
                        // current scroll bar values. The 11 and 1 px nudges line the tag up with
                        // the thumbnail frame.
                        itemRect.X -= (_scrollViewer.AniHorizontalScrollBar.Value + 11);
                        itemRect.Y -= (_scrollViewer.AniVerticalScrollBar.Value - 1);

                        // Right-aligns the tag with the thumbnail.
                        itemRect.X += (itemRect.Width - smartTagDefaultNewWidth);

                        // A thumbnail scrolled out of view pins the tag to the top or bottom edge
                        // as a 2 px strip, so it stays in view.
                        if (itemRect.Bottom < 0)
                        {
                            itemRect.Y = 0;
                            itemRect.Height = 2;
                        }
                        else if (itemRect.Bottom > this.ActualHeight - smartTagDefaultNewHeight)
                        {
                            itemRect.Y = this.ActualHeight - smartTagDefaultNewHeight;
                            itemRect.Height = 2;
                        }

                        if (smartTag.PlacementRectangle != itemRect)
                        {
                            smartTag.PlacementRectangle = itemRect;
                        }
                    }

                    smartTag.IsOpen = true;
                    return;
                }
                // Too small a control hides the tag but keeps it loaded and marked open, so it
                // comes back after a resize.
                smartTag.IsOpen = false;
            }
        }

        /// <summary>
        /// The same reset as ShowSmartTag(-1).
        /// </summary>
        public void HideSmartTag()
        {
            m_IsSmartTagOpen = false;
            if (smartTag != null)
            {
                smartTag.IsOpen = false;
                smartTag = null;
            }
        }

        /// <summary>
        /// Stores the paste option that ShowSmartTag checks before it opens the tag.
        /// </summary>
        public void SetSmartTagData(int pasteOption, bool isContainText, bool isSupportImage)
        {
            m_PasteOption = pasteOption;
        }

        public int GetPasteOption()
        {
            return m_PasteOption;
        }

        /// <summary>
        /// Moves the target offset by one full control height up or down.
        /// </summary>
        public void ScrollPage(bool isUp)
        {
            if (_scrollViewer != null)
            {
                if (isUp)
                {
                    _scrollViewer.TargetVerticalOffset = _scrollViewer.VerticalOffset - this.RenderSize.Height; // up
                }
                else
                {
                    _scrollViewer.TargetVerticalOffset = _scrollViewer.VerticalOffset + this.RenderSize.Height; // down
                }
            }
        }

        /// <summary>
        /// 컨트롤 이벤트 등록.
        /// </summary>
        private void RegisterEvent()
        {
            // Called from OnApplyTemplate; UnregisterEvent detaches each of these handlers during
            // Dispose.
            this.Loaded += HslThumbnailViewCtrl_Loaded;
            this.GotKeyboardFocus += HslThumbnailViewCtrl_GotKeyboardFocus;
            this.LayoutUpdated += HslThumbnailViewCtrl_LayoutUpdated;
            this.SelectionChanged += HslThumbnailViewCtrl_SelectionChanged;
            this.PreviewMouseLeftButtonDown += HslThumbnailViewCtrl_PreviewMouseLeftButtonDown;
            this.PreviewMouseLeftButtonUp += HslThumbnailViewCtrl_PreviewMouseLeftButtonUp;
            this.PreviewMouseRightButtonDown += HslThumbnailViewCtrl_PreviewMouseRightButtonDown;
            this.MouseDown += HslThumbnailViewCtrl_MouseDown;
            this.MouseLeftButtonUp += HslThumbnailViewCtrl_MouseLeftButtonUp;
            this.MouseRightButtonUp += HslThumbnailViewCtrl_MouseRightButtonUp;
            this.PreviewMouseMove += HslThumbnailViewCtrl_PreviewMouseMove;
            this.MouseMove += HslThumbnailViewCtrl_MouseMove;
            this.PreviewMouseWheel += HslThumbnailViewCtrl_PreviewMouseWheel;
            this.MouseWheel += HslThumbnailViewCtrl_MouseWheel;
            this.PreviewKeyDown += HslThumbnailViewCtrl_PreviewKeyDown;
            this.PreviewKeyUp += HslThumbnailViewCtrl_PreviewKeyUp;

            if (_scrollViewer != null)
            {
                _scrollViewer.VisibleChanged += _scrollViewer_VisibleChanged;
                _scrollViewer.ScrollChanged += _scrollViewer_ScrollChanged;
                _scrollViewer.ComplateAnimate += _scrollViewer_ComplateAnimate;
            }
        }

        /// <summary>
        /// 컨트롤 이벤트 해제.
        /// </summary>
        private void UnregisterEvent()
        {
            if (_scrollViewer != null)
            {
                _scrollViewer.VisibleChanged -= _scrollViewer_VisibleChanged;
                _scrollViewer.ScrollChanged -= _scrollViewer_ScrollChanged;
                _scrollViewer.ComplateAnimate -= _scrollViewer_ComplateAnimate;
            }

            this.Loaded -= HslThumbnailViewCtrl_Loaded;
            this.GotKeyboardFocus -= HslThumbnailViewCtrl_GotKeyboardFocus;
            this.LayoutUpdated -= HslThumbnailViewCtrl_LayoutUpdated;
            this.SelectionChanged -= HslThumbnailViewCtrl_SelectionChanged;
            this.PreviewMouseLeftButtonDown -= HslThumbnailViewCtrl_PreviewMouseLeftButtonDown;
            this.PreviewMouseLeftButtonUp -= HslThumbnailViewCtrl_PreviewMouseLeftButtonUp;
            this.PreviewMouseRightButtonDown -= HslThumbnailViewCtrl_PreviewMouseRightButtonDown;
            this.MouseDown -= HslThumbnailViewCtrl_MouseDown;
            this.MouseLeftButtonUp -= HslThumbnailViewCtrl_MouseLeftButtonUp;
            this.MouseRightButtonUp -= HslThumbnailViewCtrl_MouseRightButtonUp;
            this.PreviewMouseMove -= HslThumbnailViewCtrl_PreviewMouseMove;
            this.MouseMove -= HslThumbnailViewCtrl_MouseMove;
            this.PreviewMouseWheel -= HslThumbnailViewCtrl_PreviewMouseWheel;
            this.MouseWheel -= HslThumbnailViewCtrl_MouseWheel;
            this.PreviewKeyDown -= HslThumbnailViewCtrl_PreviewKeyDown;
            this.PreviewKeyUp -= HslThumbnailViewCtrl_PreviewKeyUp;
        }

        /// <summary>
        /// 구역 그룹 설명 추가.
        /// </summary>
        private void AddGroupDescription()
        {
            // Runs only when no grouping exists, so repeated calls never stack descriptions or add
            // the new-item section twice.
            if (CollectionView.GroupDescriptions.Count == 0)
            {
                // Pages are grouped by their Section.Guid. GroupNames are added in SectionItems
                // order so that empty sections still show up as groups.
                PropertyGroupDescription groupDescription = new PropertyGroupDescription("Section.Guid");
                if (SectionItems.Count > 0)
                {
                    // When a new-page item exists, it is put into a hidden trailing section, so it
                    // always shows last, after every real section.
                    if (newItem != null)
                    {
                        if (newItemSection == null)
                        {
                            newItemSection = new HslSectionItem("", "", true);
                            newItemSection.IsExistNewItem = true;
                        }
                        // AddSection appends the hidden section, so its guid is the last GroupName
                        // and its group is the last child of the grouping panel.
                        AddSection(newItemSection);
                        // The new-page item joins the hidden section by taking it as its Section.
                        newItem.Section = newItemSection;
                    }

                    foreach (HslSectionItem item in SectionItems)
                    {
                        groupDescription.GroupNames.Add(item.Guid);
                    }
                    CollectionView.GroupDescriptions.Add(groupDescription);
                    IsSection = true;
                }
            }
        }

        /// <summary>
        /// 구역 그룹 설명 제거.
        /// </summary>
        private void RemoveGroupDescription()
        {
            // Only the first description, the one AddGroupDescription adds, is removed; the hidden
            // section stays in SectionItems.
            if (CollectionView.GroupDescriptions.Count > 0)
            {
                CollectionView.GroupDescriptions.RemoveAt(0);
            }
            IsSection = false;
        }

        /// <summary>
        /// Insert bar orientation, which also selects the hit-test family and the caret type.
        /// </summary>
        public enum InsertBarStyle
        {
            Vertical , // 수직
            Horizontal // 수평
        }

        /// <summary>
        /// Normal and Horizontal share Presenter's value, so comparisons with any of the three
        /// behave alike.
        /// </summary>
        public enum ItemStyle 
        {
            Default, // 기본
            Wrap,     // 줄바꿈
            Presenter, // 슬라이드 쇼...
            ShowPreview,
            Normal = Presenter,     // the slide show's names of the presenter strip
            Horizontal = Presenter,
        }

        /// <summary>
        /// Integer values of the paste options passed to SetSmartTagData.
        /// </summary>
        public enum PasteOption
        {
            ClipboardDataPasteOptionOriginal = 0 ,
            ClipboardDataPasteOptionCurrenTheme = 1,
            ClipboardDataPasteOptionOnlyText = 2,
            ClipboardDataPasteOptionPasteImage = 3
        }

        #endregion

        #region ' 이벤트 어댑터 '
        /// <summary>
        /// 마우스 이벤트 및 단축키로 선택되는 선택구역을 저장함.
        /// </summary>
        /// <param name="type">선택유형.</param>
        /// <param name="pageGuid">선택페이지의 Guid.</param>
        private void OnExecuteAddSelectPage(AddSelectType type , String pageGuid )
        {
            // Nothing is raised while locked or when nobody is subscribed.
            if (!IsEventLock)
            {
                if( ExecuteAddSelectPage != null )
                {
                    HslAddSelectPageEventArgs args = new HslAddSelectPageEventArgs();
                    args.Type = type;
                    args.PageGuid = pageGuid;
                    ExecuteAddSelectPage( this, args);
                }
            }
        }

        /// <summary>
        /// The event is raised with null event args.
        /// </summary>
        private void OnExecuteMouseDblClick()
        {
            if (!IsEventLock)
            {
                if (ExecuteMouseDblClick != null)
                {
                    ExecuteMouseDblClick( this, null );
                }
            }
        }

        private void OnSelectSlideSectionIndex(int sectionIndex)
        {
            if (!IsEventLock)
            {
                if (ExecuteSelectSlideSection != null)
                {
                    HslSelectSlideSectionEventArgs args = new HslSelectSlideSectionEventArgs();
                    args.SectionIndex = sectionIndex;
                    ExecuteSelectSlideSection(this, args);
                }
            }
        }
        #endregion



        #region Private Functions

        /// <summary>
        /// 페이지가 가시 영역 안인지 확인.
        /// </summary>
        /// <param name="item">확인 대상 페이지.</param>
        private bool IsVisibleItem(UIElement item)
        {
            // True when the item's rect overlaps the scroll viewer area minus the root panel
            // margins; margins wider than the viewer shrink the area to zero. For example, a 300
            // px tall viewer with 10 px top and bottom margins is tested against 280 px.
            if (item == null)
            {
                return false;
            }

            if (_scrollViewer == null)
            {
                return false;
            }

            Rect cellRect = GetItemRect(item);
            Rect boundsRect = new Rect(new Point(0, 0), _scrollViewer.RenderSize);
            if (m_RootPartPanel != null)
            {
                if (boundsRect.Width >= (m_RootPartPanel.Margin.Left + m_RootPartPanel.Margin.Right))
                {
                    boundsRect.Width -= (m_RootPartPanel.Margin.Left + m_RootPartPanel.Margin.Right);
                }
                else
                {
                    boundsRect.Width = 0;
                }

                if (boundsRect.Height >= (m_RootPartPanel.Margin.Top + m_RootPartPanel.Margin.Bottom))
                {
                    boundsRect.Height -= (m_RootPartPanel.Margin.Top + m_RootPartPanel.Margin.Bottom);
                }
                else
                {
                    boundsRect.Height = 0;
                }
            }
            return boundsRect.IntersectsWith(cellRect);
        }

        /// <summary>
        /// Thumbnail Item 좌표.
        /// </summary>
        private Rect GetItemRect(UIElement item)
        {
            if (item == null)
            {
                return new Rect();
            }

            if (_scrollViewer == null)
            {
                return new Rect();
            }

            Rect cellRect = new Rect();
            try
            {
                // TransformToAncestor throws when the item is not a descendant of the scroll
                // viewer, for example during teardown. Callers then get an empty rect.
                GeneralTransform transform4site = item.TransformToAncestor(_scrollViewer);

                // The item's full render area is mapped into scroll viewer coordinates.
                cellRect = transform4site.TransformBounds(new Rect(new Point(0, 0), item.RenderSize));

                if (m_RootPartPanel != null)
                {
                    // Results are in panel-content coordinates. Every caller subtracts the same
                    // margin from mouse points before comparing.
                    cellRect.X -= m_RootPartPanel.Margin.Left;
                    cellRect.Y -= m_RootPartPanel.Margin.Top;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return new Rect();
            }
            return cellRect;
        }

        /// <summary>
        /// 삽입 커서 처리 위치.
        /// </summary>
        /// <param name="pt">마우스 좌표</param>
        /// <returns>삽입될 페이지 인덱스.</returns>
        HslThumbnailInsertData GetInsertIndex(Point pt)
        {
            // Grouped and flat lists use different tests, and each is split again by
            // InsertBarType.
            if (this.IsGrouping)
            {
                return GetInsertIndexSection(pt);
            }
            else
            {
                return GetInsertIndexThumbnail(pt);
            }
        }


        /// <summary>
        /// 삽입 커서 처리 위치 섹션.
        /// </summary>
        /// <param name="pt">마우스 좌표</param>
        /// <returns>삽입될 페이지 인덱스.</returns>
        HslThumbnailInsertData GetInsertIndexSection(Point pt)
        {
            if (InsertBarType == InsertBarStyle.Horizontal)
            {
                return GetHorizontalInsertIndexSection(pt);
            }
            else
            {
                return GetVerticalInsertIndexSection(pt);
            }
            

        }

        /// <summary>
        /// Walks the group containers top to bottom and maps the point to (section, index within
        /// section). Within a group that contains the point it tries, in order, the first group's
        /// header band, the last item's lower edge, a 14 px band around each item's top, and the
        /// band just below the header.
        /// </summary>
        HslThumbnailInsertData GetHorizontalInsertIndexSection(Point pt)
        {
            int groupIndex = 0;
            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;

            if (panel != null && panel.Children.Count > 0)
            {
                foreach ( GroupItem gitem in panel.Children )
                {
                    Rect groupRect = GetItemRect(gitem);
                    // Groups are extended 5 px downward so the gap between groups still counts as
                    // part of the group above.
                    groupRect.Size = new Size(groupRect.Size.Width, groupRect.Size.Height + 5);
                    bool isLastGroupItem = false;
                    // With a new-item section, the real last group is the one before last.
                    if (isExistNewItem)
                    {
                        // Children.Count - 2 picks the real last group when the hidden new-item
                        // group exists.
                        if (gitem == panel.Children[panel.Children.Count - 2])
                        {
                            isLastGroupItem = true;
                        }
                    }
                    else
                    {
                        if (gitem == panel.Children[panel.Children.Count - 1])
                        {
                            isLastGroupItem = true;
                        }
                    }
                    // Below the last real group means append at the end of that group.
                    if (isLastGroupItem && groupRect.Bottom < pt.Y)
                    {
                        HslSectionExpander expand = HslSearchControl.GetDescendantByType(gitem, typeof(HslSectionExpander)) as HslSectionExpander;
                        if (expand != null)
                        {
                            CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                            if (cvg == null)
                            {
                                // A group without a CollectionViewGroup still yields a valid
                                // cursor at the section start.
                                return new HslThumbnailInsertData(groupIndex, 0, true);
                            }
                            else
                            {
                                return new HslThumbnailInsertData(groupIndex, cvg.ItemCount, true);
                            }
                        }
                    }

                    if (groupRect.Contains(pt))
                    {
                        HslSectionExpander expand = HslSearchControl.GetDescendantByType(gitem, typeof(HslSectionExpander)) as HslSectionExpander;
                        if (expand != null)
                        {
                            Rect baseRect = GetItemRect(expand.PartHeaderBorder);
                            Rect headerRect = baseRect;
                            // Only the first group has a 17 px band, starting 10 px above its
                            // header, that maps to index -1 (before the header). Other headers do
                            // not.
                            if (groupIndex == 0)
                            {
                                headerRect.Location = new Point(headerRect.Location.X, headerRect.Location.Y - 10);
                                headerRect.Size = new Size(headerRect.Size.Width, 17);
                                if (headerRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(groupIndex, -1, true);
                                }
                            }

                            // headerRect is reset so the following bands start from the real
                            // header.
                            headerRect = baseRect;

                            CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                            if (cvg == null)
                            {
                                return new HslThumbnailInsertData(groupIndex, 0, true);
                            }
                            if (expand.IsExpanded)
                            {

                                int itemIndex = 0;
                                foreach (HslThumbnailViewCtrlItem item in cvg.Items)
                                {
                                    if (item != null)
                                    {
                                        bool isLastItem = false;
                                        // Each item is compared with the group's last item, so
                                        // only that item gets the append band.
                                        if (item == cvg.Items[cvg.ItemCount - 1])
                                        {
                                            isLastItem = true;
                                        }
                                        ListBoxItem container = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                                        if (container != null)
                                        {
                                            Rect itemRect = GetItemRect(container);
                                            if (isLastItem)
                                            {
                                                // The last item's lower half past Bottom-7 means
                                                // insert after it.
                                                if (itemRect.Bottom - 7 < pt.Y)
                                                {
                                                    return new HslThumbnailInsertData(groupIndex, itemIndex + 1, true);
                                                }
                                            }

                                            // Each item gets a 14 px band centered on its top
                                            // edge. A hit there means insert before that item.
                                            itemRect.Location = new Point(itemRect.X, itemRect.Location.Y - 7);
                                            itemRect.Size = new Size(itemRect.Size.Width, 14);

                                            if (itemRect.Contains(pt))
                                            {
                                                return new HslThumbnailInsertData(groupIndex, itemIndex, true);
                                            }
                                        }
                                    }
                                    itemIndex++;
                                }

                                headerRect.Location = new Point(headerRect.Location.X, headerRect.Bottom);
                                // Below an expanded header, a 25 px band means insert at the
                                // section start. It is 16 px when collapsed.
                                headerRect.Size = new Size(headerRect.Size.Width, expand.IsExpanded ? 25 : 16);

                                if (headerRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(groupIndex, 0, true);
                                }
                                else
                                {
                                    // A point inside an expanded group that hits no band moves on
                                    // to the next group, without the last-group fallback below.
                                    groupIndex++;
                                    continue;
                                }
                            }
                            else
                            {
                                headerRect.Location = new Point(headerRect.Location.X, headerRect.Bottom);
                                headerRect.Size = new Size(headerRect.Size.Width, 16);
                                if (headerRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(groupIndex, cvg.ItemCount, true);
                                }
                            }
                            // A collapsed last group with no band hit appends at its end.
                            if (isLastGroupItem)
                            {
                                return new HslThumbnailInsertData(groupIndex, cvg.ItemCount, true);
                            }
                        }
                    }
                    groupIndex++;
                }
            }

            // No group matched the point.
            return new HslThumbnailInsertData(-1, -1, false);
        }

        /// <summary>
        /// Vertical-bar version for wrapped rows. The first group's header band gives an invalid
        /// cursor and an empty group accepts index 0. Expanded groups are searched from the last
        /// item backwards for the left-edge band, the item body or the empty space to its right,
        /// and collapsed groups accept a 16 px band below the header at their end.
        /// </summary>
        HslThumbnailInsertData GetVerticalInsertIndexSection(Point pt)
        {
            int groupIndex = 0;
            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;

            if (panel != null && panel.Children.Count > 0)
            {

                foreach (GroupItem gitem in panel.Children)
                {
                    Rect groupRect = GetItemRect(gitem);
                    groupRect.Size = new Size(groupRect.Size.Width, groupRect.Size.Height + 5);
                    // Vertical mode always uses the very last child, without excluding the
                    // new-item section.
                    if (gitem == panel.Children[panel.Children.Count - 1] && groupRect.Bottom < pt.Y)
                    {
                        HslSectionExpander expand = HslSearchControl.GetDescendantByType(gitem, typeof(HslSectionExpander)) as HslSectionExpander;
                        if (expand != null)
                        {
                            CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                            if (cvg == null)
                            {
                                return new HslThumbnailInsertData(groupIndex, 0, true);
                            }
                            else
                            {
                                return new HslThumbnailInsertData(groupIndex, cvg.ItemCount, true);
                            }
                        }
                    }

                    if (groupRect.Contains(pt))
                    {
                        HslSectionExpander expand = HslSearchControl.GetDescendantByType(gitem, typeof(HslSectionExpander)) as HslSectionExpander;
                        if (expand != null)
                        {
                            // Uses PartHeaderContent, while the horizontal version uses
                            // PartHeaderBorder.
                            Rect baseRect = GetItemRect(expand.PartHeaderContent);
                            Rect headerRect = baseRect;
                            if (groupIndex == 0)
                            {
                                headerRect.Location = new Point(headerRect.Location.X, headerRect.Location.Y - 10);
                                headerRect.Size = new Size(headerRect.Size.Width, 17);
                                if (headerRect.Contains(pt))
                                {
                                    // Unlike horizontal mode, the first header band gives an
                                    // invalid cursor, because nothing can be inserted there.
                                    return new HslThumbnailInsertData(-1, -1, false);
                                }
                            }

                            headerRect = baseRect;

                            CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                            if (cvg == null)
                            {
                                return new HslThumbnailInsertData(groupIndex, 0, true);
                            }

                            // Any hit in an empty group inserts at its start.
                            if( cvg.ItemCount == 0 )
                            {
                                return new HslThumbnailInsertData(groupIndex, 0, true);
                            }

                            if (expand.IsExpanded)
                            {
                                Rect prevItemRect = new Rect(0 , 0 , 0 , 0 );
                                int itemIndex = cvg.ItemCount - 1;
                                // Items are walked last to first. The first hit then wins on the
                                // rightmost and lowest item, and prevItemRect is the item after
                                // the current one.
                                foreach (HslThumbnailViewCtrlItem item in cvg.Items.Reverse())
                                {
                                    if (item != null)
                                    {
                                        ListBoxItem container = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                                        if (container != null)
                                        {
                                            Rect itemRect = GetItemRect(container);
                                            if (itemRect.Contains(pt))
                                            {
                                                Rect itemLeftRect = new Rect();
                                                itemLeftRect.Location = new Point(itemRect.X, itemRect.Y);
                                                // The left 14 px of an item means insert before it.
                                                // Anywhere else on the item means insert after it.
                                                itemLeftRect.Size = new Size(14, itemRect.Height);
                                                if (itemLeftRect.Contains(pt))
                                                {
                                                    return new HslThumbnailInsertData(groupIndex, itemIndex, true);
                                                }
                                                else
                                                {
                                                    // The next item being on another row means this is a
                                                    // row's last item. The caret is then drawn at its
                                                    // end instead of at the next row's start.
                                                    if ( prevItemRect.Height > 0 && prevItemRect.Top != itemRect.Top )
                                                    {
                                                        IsEndInsertData = true;
                                                    }
                                                    return new HslThumbnailInsertData(groupIndex, itemIndex + 1, true);
                                                }
                                            }
                                            else
                                            {
                                                // The empty area right of an item, up to the control
                                                // edge, means insert after it.
                                                itemRect.X = itemRect.Right;
                                                // The band spans from the item's right edge to the
                                                // control's right edge. For example, an item ending
                                                // at 180 in a 400 px control covers 180 to 400.
                                                itemRect.Width = this.ActualWidth - itemRect.X;
                                                if (itemRect.Contains(pt))
                                                {
                                                    IsEndInsertData = true;
                                                    return new HslThumbnailInsertData(groupIndex, itemIndex + 1, true);
                                                }
                                            }
                                            // When the point missed, prevItemRect holds the
                                            // widened rect, whose Top still matches the item.
                                            prevItemRect = itemRect;
                                        }
                                    }
                                    itemIndex--;
                                }
                            }
                            else
                            {
                                headerRect.Location = new Point(headerRect.Location.X, headerRect.Bottom);
                                headerRect.Size = new Size(headerRect.Size.Width, 16);
                                if (headerRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(groupIndex, cvg.ItemCount, true);
                                }
                            }
                        }
                    }
                    groupIndex++;
                }
            }

            return new HslThumbnailInsertData(-1, -1, false); 
        }

        /// <summary>
        /// 삽입 커서 처리 위치.
        /// </summary>
        /// <param name="pt">마우스 좌표</param>
        /// <returns>삽입될 페이지 인덱스.</returns>
        HslThumbnailInsertData GetInsertIndexThumbnail(Point pt)
        {
            if (InsertBarType == InsertBarStyle.Horizontal)
            {
                return GetHorizontalInsertIndexThumbnail(pt);
            }
            else
            {
                return GetVerticalInsertIndexThumbnail(pt);
            }
            
        }

        /// <summary>
        /// Flat list with horizontal bars. Only the visible pages are tested, so a cursor can be
        /// placed only among pages on screen.
        /// </summary>
        HslThumbnailInsertData GetHorizontalInsertIndexThumbnail(Point pt)
        {
            List<HslThumbnailItemBase> visibleItems = GetVisibleItems();
            if (visibleItems == null)
            {
                return new HslThumbnailInsertData(-1, -1, false);
            }
            // count is the index of the last real page. The new-item entry, which is always last,
            // is skipped.
            int count = this.Items.Count - 1;
            if (isExistNewItem)
            {
                count--;
            }
            foreach (HslThumbnailViewCtrlItem item in visibleItems)
            {
                if (item != null)
                {
                    // The new-page item is never a target.
                    if (item.IsNew)
                    {
                        continue;
                    }
                    bool isLastItem = false;
                    // Compared by reference with the last real page, so only that page gets the
                    // append band.
                    if (item == this.Items[count])
                    {
                        isLastItem = true;
                    }
                    ListBoxItem container = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                    if (container != null)
                    {
                        Rect itemRect = GetItemRect(container);
                        // Above the first page means insert at 0.
                        if (IndexOf(item) == 0 && itemRect.Y > pt.Y)
                        {
                            // Section index -1 marks an ungrouped cursor.
                            return new HslThumbnailInsertData(-1, 0, true);
                        }

                        if (isLastItem && itemRect.Bottom - 7 < pt.Y)
                        {
                            return new HslThumbnailInsertData(-1, IndexOf(item) + 1, true);
                        }

                        itemRect.Location = new Point(itemRect.X, itemRect.Location.Y - 7);
                        itemRect.Size = new Size(itemRect.Size.Width, 14);

                        if (itemRect.Contains(pt))
                        {
                            return new HslThumbnailInsertData(-1, IndexOf(item), true);
                        }
                    }
                }
            }

            return new HslThumbnailInsertData(-1, -1, false);
        }

        /// <summary>
        /// Flat list with vertical bars, tested from the last visible page backwards, so that later
        /// pages on the same row win.
        /// </summary>
        HslThumbnailInsertData GetVerticalInsertIndexThumbnail(Point pt)
        {
            List<HslThumbnailItemBase> visibleItems = GetVisibleItems();
            if (visibleItems == null)
            {
                return new HslThumbnailInsertData(-1, -1, false);
            }
            Rect prevItemRect = new Rect(0,0,0,0);
           
            // Reverse<HslThumbnailItemBase> is the LINQ extension, which yields a reversed
            // sequence without changing the list.
            foreach (HslThumbnailViewCtrlItem item in visibleItems.Reverse<HslThumbnailItemBase>())
            {
                if (item != null)
                {
                    ListBoxItem container = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                    if (container != null)
                    {
                        Rect itemRect = GetItemRect(container);

                        if (itemRect.Contains(pt))
                        {
                            Rect itemLeftRect = new Rect();
                            itemLeftRect.Location = new Point(itemRect.X, itemRect.Y);
                            itemLeftRect.Size = new Size(14, itemRect.Height);
                            if (itemLeftRect.Contains(pt))
                            {
                                return new HslThumbnailInsertData(-1, IndexOf(item), true);
                            }
                            else
                            {
                                if (prevItemRect.Height > 0 && prevItemRect.Top != itemRect.Top)
                                {
                                    IsEndInsertData = true;
                                }
                                return new HslThumbnailInsertData(-1, IndexOf(item) + 1, true);
                            }
                        }
                        else
                        {
                            // The space left of a row's first item maps to inserting before it.
                            if (itemRect.X < itemRect.Width && itemRect.X > 0)
                            {
                                itemRect.Width = itemRect.X;
                                itemRect.X = 0;
                                if (itemRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(-1, IndexOf(item), true);
                                }
                            }

                            itemRect.X = itemRect.Right;
                            // The empty space to the right, up to the control's width, inserts
                            // after the page and anchors the caret at the row end.
                            double length = this.ActualWidth - itemRect.X;
                            if (length > 0)
                            {
                                itemRect.Width = length;
                                if (itemRect.Contains(pt))
                                {
                                    IsEndInsertData = true;
                                    return new HslThumbnailInsertData(-1, IndexOf(item) + 1, true);
                                }
                            }
                        }
                        prevItemRect = itemRect;

                    }
                }
            }
            // No hit defaults to just past the last visible item. For example, first visible index
            // 10 with 5 visible items gives 15.
            int lastIndex = (IndexOf((visibleItems[0] as HslThumbnailViewCtrlItem))+ visibleItems.Count);

            return new HslThumbnailInsertData(-1, lastIndex, true);
        }

        /// <summary>
        /// 드래그, 드랍 시작.
        /// </summary>
        /// <param name="e">이벤트.</param>
        /// <param name="bitmap">잡혀진 드래그 아이템 이미지.</param>
        /// <param name="itemRect">잡혀진 드래그 아이템의 위치/크기</param>
        private void BeginDrag(System.Windows.Input.MouseEventArgs e, System.Windows.Media.Imaging.BitmapSource bitmap, Rect itemRect)
        {
            // Starts a page drag from the armed container. It finds the reorder panel, records the
            // start section and position, swaps the selection for the placeholder, shows the
            // adorner, starts reordering on the placeholder's container and captures the mouse. It
            // returns early, without entering Drag mode, when no virtualizing panel ancestor
            // exists or the page's section is unknown.
            if (m_MoveSelectItem == null)
            {
                return;
            }

            // 이동이 시작할 수 있는지 확인한다.
            m_PartInnerWrapPanel = HslSearchControl.GetParent(m_MoveSelectItem, typeof(HslThumbnailViewCtrlVirtualizingPanel), true) as IHslReorderPanel;
            if (m_PartInnerWrapPanel == null)
            {
                return;
            }

            // 이동 관련 초기화.
            MoveAdornerLayer = null;
            // Drag state is reset before anything else, so indexes from a previous drag cannot
            // leak in.
            m_DragInsertIndex = -1;
            m_DragInsertSectionIndex = -1;
            m_DragCopyState = false;
            m_DragOriginPartInnerWrapPanel = m_PartInnerWrapPanel;
            m_DragStartIndex = -1;
            m_DragSectionStartIndex = 0;

            HslThumbnailViewCtrlItem item = m_MoveSelectItem.DataContext as HslThumbnailViewCtrlItem;
            int itemIndex = IndexOf(item);

            // Pages in a section record the section index and its start, so panel positions can
            // later be turned into whole-list indexes.
            if (item.Section != null)
            {
                HslSectionItem section = GetSectionItem(item.Section.Guid);
                if (section == null)
                {
                    return;
                }
                m_DragInsertSectionIndex = GetSectionIndex(section);
                m_DragSectionStartIndex = GetSectionStartIndex(m_DragInsertSectionIndex);
                // The start index is kept relative to the section, because the section's panel
                // reorders only its own children.
                m_DragStartIndex = IndexOfAtSection(m_DragInsertSectionIndex, item);
            }

            // InitMoveItem swaps the selected pages for the dummy placeholder, so it must run
            // before the dummy's container is looked up.
            InitMoveItem();
            // SelectedIndex -1 clears whatever selection remains after the selected pages were
            // removed.
            this.SelectedIndex = -1;
            // The drag source is used up; another press is needed to arm a new drag.
            m_MoveSelectItem = null;

            if (ViewSite != null)
            {
                // The host is told that a drag started before the adorner appears.
                ViewSite.NotifyStartDrag();
            }

            InitMoveAdorner(bitmap, itemRect);

            ListBoxItem newContainer = this.ItemContainerGenerator.ContainerFromItem(MoveDummyItem) as ListBoxItem;

            // The new-item offset is passed only without grouping. When grouped it lives in its
            // own section panel.
            bool isExist = isExistNewItem;
            if (this.IsGrouping)
            {
                isExist = false;
            }
            if (m_DragStartIndex != -1)
            {
                m_PartInnerWrapPanel.StartReordering(newContainer, m_DragStartIndex, true, isExist);
            }
            else
            {
                m_PartInnerWrapPanel.StartReordering(newContainer, itemIndex, true, isExist);
            }

            // Drag mode makes the preview move, wheel and key handlers take their drag branches.
            m_MouseMoveStyle = MouseMoveStyle.Drag;
            SetCursor(2);
            // Capturing the mouse keeps move and up events coming while the pointer leaves the
            // control.
            this.CaptureMouse();
        }

        /// <summary>
        /// Starts a section drag. It finds a reorder panel, records the dragged section, shows a
        /// caption adorner, marks the dragged expander and starts reordering on its group container
        /// at the section's current position.
        /// </summary>
        private void BeginSectionDrag(System.Windows.Input.MouseEventArgs e, Rect itemRect, string caption)
        {
            if (m_MoveSelectItem == null)
            {
                return;
            }

            // 이동이 시작할 수 있는지 확인한다.
            m_PartInnerWrapPanel = HslSearchControl.GetParent(m_MoveSelectItem, typeof(HslThumbnailViewCtrlVirtualizingPanel), true) as IHslReorderPanel;
            if (m_PartInnerWrapPanel == null)
            {
                // Section drags can fall back to the root grouping panel, which reorders whole
                // GroupItems.
                m_PartInnerWrapPanel = HslSearchControl.GetParent(m_MoveSelectItem, typeof(HslThumbnailViewCtrlPanel), true) as IHslReorderPanel;
                if (m_PartInnerWrapPanel == null)
                {
                    return;
                }
            }

            // 이동 관련 초기화.
            MoveAdornerLayer = null;
            m_DragInsertIndex = -1;
            m_DragInsertSectionIndex = -1;
            m_DragCopyState = false;
            // No origin panel is kept for section drags.
            m_DragOriginPartInnerWrapPanel = null;
            m_DragStartIndex = -1;

            InitMoveSectionItem();
            this.SelectedIndex = -1;
            m_MoveSelectItem = null;

            if (ViewSite != null)
            {
                ViewSite.NotifyStartDrag();
            }

            InitSectionMoveAdorner(caption, itemRect);


            int sectionIndex = -1;

            GroupItem newContainer = null;
            HslSectionExpander expand = null;

            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
            if (panel != null && panel.Children.Count > 0)
            {
                foreach (GroupItem gi in panel.Children)
                {
                    // sectionIndex ends at the matching group's position.
                    sectionIndex++;
                    HslSectionExpander groupExpand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                    CollectionViewGroup cvg = groupExpand.DataContext as CollectionViewGroup;
                    if (cvg == null)
                    {
                        return;
                    }
                    HslSectionItem section = GetSectionItem((string)cvg.Name);
                    if (m_MoveSectionItem == section)
                    {
                        expand = groupExpand;
                        newContainer = gi;
                        break;
                    }
                }
            }

            if (expand == null) return ;

            // IsMove marks the dragged header, and EndDrag clears it.
            expand.IsMove = true;

            // The last argument passes whether the new-page entry exists, grouped or not, unlike
            // page drags, which pass false when grouped.
            m_PartInnerWrapPanel.StartReordering(newContainer, sectionIndex, false, isExistNewItem);

            m_MouseMoveStyle = MouseMoveStyle.Drag;
            SetCursor(2);
            this.CaptureMouse();
        }

        /// <summary>
        /// 드래그, 드롭 종료.
        /// </summary>
        private void EndDrag()
        {
            // Common exit for drops, cancels and Escape. It restores the arrow cursor, releases
            // capture, leaves Drag mode, stops auto-scroll, tells the host, removes the adorner
            // and placeholder, and resets the drag indexes. Section drags also unmark the header
            // and restore the expanded states.
            FrameworkElement element = this;
            if (element != null)
            {
                element.Cursor = Cursors.Arrow;
            }
            this.ReleaseMouseCapture();
            m_MouseMoveStyle = MouseMoveStyle.Default;


            // 오토 스크롤 타이머.
            if (m_AutoScrollTimer != null && m_AutoScrollTimer.IsEnabled)
            {
                m_AutoScrollTimer.Stop();
            }

            // 드래그 종료로 인해 갱신이 필요하다.
            if (ViewSite != null)
            {
                ViewSite.NotifyEndDrag();
            }

            // 드래그 어댑터 숨김.
            if (m_MoveAdorner != null && MoveAdornerLayer != null)
            {
                MoveAdornerLayer.Remove(m_MoveAdorner);
            }
            m_MoveAdorner = null;
            // Clearing the press point stops PreviewMouseMove from moving the adorner any further.
            m_LButtonDownStartPoint = null;

            m_MoveSelectItem = null;
            m_DragInsertIndex = -1;
            m_DragInsertSectionIndex = -1;
            m_DragOriginPartInnerWrapPanel = null;
            m_DragStartIndex = -1;

            // Dummy
            if (MoveDummyItem != null)
            {
                // The dummy is removed on every drag end, including cancel and Escape.
                ThumbnailItems.Remove(MoveDummyItem);
            }

            if (m_IsSectionDrag)
            {
                // 선택구역의 평면화가 풀림.
                HslSectionExpander expand = null;
                HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                if (panel != null && panel.Children.Count > 0)
                {
                    foreach (GroupItem gi in panel.Children)
                    {
                        HslSectionExpander groupExpand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                        CollectionViewGroup cvg = groupExpand.DataContext as CollectionViewGroup;
                        if (cvg == null)
                        {
                            // A group without a CollectionViewGroup returns early. The expanded
                            // states and the section drag flag are then left unrestored.
                            return;
                        }
                        HslSectionItem section = GetSectionItem((string)cvg.Name);
                        if (m_MoveSectionItem == section)
                        {
                            expand = groupExpand;
                            break;
                        }
                    }
                }

                if (expand != null)
                {
                    expand.IsMove = false;
                }

                RestoreSectionExpanded();
                m_MoveSectionItem = null;
                m_IsSectionDrag = false;
            }
        }

        /// <summary>
        /// 선택 시작.
        /// </summary>
        private void BeginSelection()
        {
            // Selection mode only changes how hover behaves; it ends on the next left release.
            m_MouseMoveStyle = MouseMoveStyle.Selection;
        }

        private void EndSelection()
        {
            m_MouseMoveStyle = MouseMoveStyle.Default;
        }

        /// <summary>
        /// 잡힌 섹션의 원래 위치로 돌아감.
        /// </summary>
        /// <param name="position">마우스 포인터값</param>
        private void RestoreOriginalPosition(Point position)
        {
            // 어댑터 위치 초기화
            m_MoveAdorner.OffsetLeft = (double)(position.X - m_LButtonDownStartPoint.Value.X);
            m_MoveAdorner.OffsetTop = (double)(position.Y - m_LButtonDownStartPoint.Value.Y);

            // The adorner still follows the pointer, while the drop slot goes back to the start.
            if (m_IsSectionDrag)
            {
                if (m_PartInnerWrapPanel != null)
                {
                    m_DragInsertIndex = m_PartInnerWrapPanel.DoReordering();
                }
            }
            else
            {
                // 원래 아이템 위치로 되돌린다.
                position = m_LButtonDownStartPoint.Value;

                if (this.IsGrouping)
                {
                    RestoreMoveGroupData();
                }

                if (m_PartInnerWrapPanel != null)
                {
                    // The parameterless DoReordering supplies a slot without a pointer position,
                    // and it is turned into a whole-list index as on the tracking path.
                    m_DragInsertIndex = m_PartInnerWrapPanel.DoReordering();
                    m_DragInsertIndex += m_DragSectionStartIndex;
                }
            }
        }

        private void InitMoveItem()
        {
            // Swaps the selected pages for the placeholder: it records each page's index, removes
            // them all and inserts the placeholder at the grabbed page's former index. For
            // example, with pages 2 and 5 selected and page 5 grabbed among 8 entries, the
            // placeholder goes in at index 5 of the 6 remaining entries.
            if (ItemsSource == null)
            {
                return;
            }


            if (ThumbnailItems == null)
            {
                return;
            }

            // The list is reused across drags; page drops and cancels clear it.
            if (m_MoveItems == null)
            {
                m_MoveItems = new List<KeyValuePair<int, HslThumbnailViewCtrlItem>>();
            }

            // 아이템
            int itemIndex;
            // The original page indexes are saved before anything is removed, so cancel can
            // reinsert each page at its saved place.
            foreach (HslThumbnailViewCtrlItem item in this.SelectedItems)
            {
                itemIndex = ThumbnailItems.IndexOf(item);
                m_MoveItems.Add(new KeyValuePair<int, HslThumbnailViewCtrlItem>(itemIndex, item));
            }

            // Locked while the list changes, so the SelectionChanged events caused by the removals
            // stay silent.
            IsEventLock = true;

            int index = -1;

            ListBoxItem moveItem = m_MoveSelectItem as ListBoxItem;
            if (moveItem != null)
            {
                HslThumbnailViewCtrlItem dataItem = moveItem.DataContext as HslThumbnailViewCtrlItem;
                if (dataItem != null)
                {
                    index = ThumbnailItems.IndexOf(dataItem);

                    // The dummy copies the grabbed page's section and size properties, so it lays
                    // out like the page it replaces.
                    CopyPropertyMoveDummyItem(dataItem);
                }
            }

            foreach (var item in m_MoveItems)
            {
                ThumbnailItems.Remove(item.Value);
            }

            // After removing the selection, the grabbed page's old index can exceed the count. The
            // dummy then goes at the end.
            if (index > ThumbnailItems.Count)
            {
                index = ThumbnailItems.Count;
            }
            ThumbnailItems.Insert(index, MoveDummyItem);

            IsEventLock = false;
        }

        private void CopyPropertyMoveDummyItem(HslThumbnailViewCtrlItem item)
        {
            // Only the section and sizing properties are copied; the placeholder keeps its own
            // empty page id and IsMove flag.
            if (MoveDummyItem == null || item == null)
            {
                return;
            }

            MoveDummyItem.Section = item.Section;
            MoveDummyItem.BaseSizeWidth = item.BaseSizeWidth;
            MoveDummyItem.IsUseZoom = item.IsUseZoom;
            MoveDummyItem.PageAspectRatio = item.PageAspectRatio;
            MoveDummyItem.ViewZoom = item.ViewZoom;
            MoveDummyItem.IsSorter = item.IsSorter;
        }

        private void InitMoveSectionItem()
        {
            // Turns the dragged expander's group name into its section item, and leaves
            // m_MoveSectionItem unchanged when any step fails.
            if (ItemsSource == null)
            {
                return;
            }

            if (SectionItems == null)
            {
                return;
            }

            HslSectionExpander expand = m_MoveSelectItem as HslSectionExpander;
            if (expand == null)
            {
                return;
            }

            CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;

            if (cvg == null)
            {
                return;
            }

            m_MoveSectionItem = GetSectionItem((string)cvg.Name);
        }

        private bool ChangeMoveGroupData(GroupItem groupItem, int sectionIndex, Point position, bool isFirst)
        {
            // Moves the placeholder into another section's panel during a grouped drag. It stops
            // reordering in the old panel, removes the placeholder, computes a slot in the new
            // section that keeps its column, reinserts it there and restarts reordering. It
            // returns true only when it switched panels.
            if (!IsGrouping)
            {
                return false;
            }
            if (groupItem == null)
            {
                return false;
            }

            HslThumbnailViewCtrlVirtualizingPanel newPanel = HslSearchControl.GetDescendantByType(groupItem, typeof(HslThumbnailViewCtrlVirtualizingPanel)) as HslThumbnailViewCtrlVirtualizingPanel;
            // Returns false while still over the same section panel, so the dummy is not
            // reinserted on every mouse move.
            if (m_PartInnerWrapPanel == newPanel)
            {
                return false;
            }

            m_PartInnerWrapPanel.StopReordering();
            // RemoveItem also clears the caret and resets InsertData.
            RemoveItem(MoveDummyItem);

            m_PartInnerWrapPanel = newPanel;
            int cols = newPanel.GetItemCountPerRow(sectionIndex, true);
            // The dummy keeps its column when it changes section. For example, old position 7 with
            // 3 columns gives column 1.
            int position4line = m_DragInsertIndex - m_DragSectionStartIndex;
            if (position4line < 0)
            {
                position4line = 0;
            }
            position4line = position4line % cols;
            int insertPos = -1;

            
            if (isFirst)
            {
                insertPos = position4line;
            }
            else
            {
                int allcount = GetSectionItemCount(sectionIndex);
                int posLeft = allcount % cols;
                // Going back into the previous section puts the dummy in the same column of that
                // section's last row. For example, 8 items with 3 columns and column 1 gives 8 -
                // (2 - 1) = 7. A column past the row's end clamps to the end.
                if (posLeft >= position4line)
                {
                    insertPos = allcount - (posLeft - position4line);
                }
                else
                {
                    insertPos = allcount;
                }
            }

            // The section-relative slot becomes a whole-list index.
            insertPos += GetSectionStartIndex(sectionIndex);
            if (insertPos == -1)
            {
                insertPos = GetSectionStartIndex(sectionIndex);
            }
            // The placeholder takes the target section, so grouping places it in that group.
            MoveDummyItem.Section = SectionItems[sectionIndex];
            // A slot past the end appends.
            if (ThumbnailItems.Count <= insertPos)
            {
                insertPos = ThumbnailItems.Count;
            }
            ThumbnailItems.Insert(insertPos, MoveDummyItem);
            ListBoxItem newContainer = this.ItemContainerGenerator.ContainerFromItem(MoveDummyItem) as ListBoxItem;

            bool isExist = isExistNewItem;
            if (this.IsGrouping)
            {
                isExist = false;
            }
            m_PartInnerWrapPanel.StartReordering(newContainer, -1, true, isExist);

            return true;

        }

        private bool RestoreMoveGroupData()
        {
            // Returns the placeholder to its starting slot when the pointer leaves the view during
            // a grouped page drag. The origin panel becomes active again, and the placeholder is
            // reinserted at its start section's first index plus its start position.
            if (!IsGrouping)
            {
                return false;
            }
            if (m_DragOriginPartInnerWrapPanel == null)
            {
                return false;
            }

            m_PartInnerWrapPanel.StopReordering();

            RemoveItem(MoveDummyItem);

            m_PartInnerWrapPanel = m_DragOriginPartInnerWrapPanel;

            int index = -1;
            // Only the first moved page's section is read; the loop breaks right after it.
            foreach (KeyValuePair<int, HslThumbnailViewCtrlItem> item in m_MoveItems)
            {
                if (item.Value.Section == null)
                {
                    return false;
                }
                HslSectionItem section = GetSectionItem(item.Value.Section.Guid);
                if (section == null)
                {
                    return false;
                }
                index = GetSectionIndex(section);
                break;
            }
            m_DragInsertSectionIndex = index;
            MoveDummyItem.Section = SectionItems[m_DragInsertSectionIndex];
            // The dummy is reinserted at its original position in its original section, using the
            // section of the first moved page.
            ThumbnailItems.Insert(GetSectionStartIndex(m_DragInsertSectionIndex) + m_DragStartIndex, MoveDummyItem);
            ListBoxItem newContainer = this.ItemContainerGenerator.ContainerFromItem(MoveDummyItem) as ListBoxItem;
            m_PartInnerWrapPanel.StartReordering(newContainer, m_DragStartIndex, true, isExistNewItem);
            m_DragSectionStartIndex = GetSectionStartIndex(m_DragInsertSectionIndex);

            return true;
        }

        private void CancelMoveItem()
        {
            // Undoes a page drag: it removes any copy originals and the placeholder, reinserts
            // each moved page at its saved index, reselects them and stops reordering. The copy
            // originals come out first, so the saved indexes apply to a list without them.
            RemoveCopyOriginItems();
            RemoveItem(MoveDummyItem);

            if (m_MoveItems != null)
            {
                if (m_MoveItems.Count > 0)
                {
                    List<HslThumbnailViewCtrlItem> items = new List<HslThumbnailViewCtrlItem>();
                    foreach (KeyValuePair<int, HslThumbnailViewCtrlItem> item in m_MoveItems)
                    {
                        // Items are reinserted in their saved index order, so each lands where it
                        // was before the drag.
                        InsertItem(item.Value, item.Key);
                        items.Add(item.Value);
                    }
                    SetSelectedItems(items);
                    m_MoveItems.Clear();
                }
            }
            if (m_PartInnerWrapPanel != null)
            {
                m_PartInnerWrapPanel.StopReordering();
            }
        }

        private void InsertCopyOriginItems()
        {
            // Puts the moved pages back at their saved indexes while keeping the placeholder, then
            // selects them and resets the panel's reordering. For example, with the placeholder at
            // 3 and saved indexes 1 and 4, the pages go in at 1 and 5.
            if (m_MoveItems != null)
            {
                if (m_MoveItems.Count > 0)
                {
                    int originIndex = ThumbnailItems.IndexOf(MoveDummyItem);

                    List<HslThumbnailViewCtrlItem> items = new List<HslThumbnailViewCtrlItem>();
                    int insertIndex;
                    foreach (KeyValuePair<int, HslThumbnailViewCtrlItem> item in m_MoveItems)
                    {
                        insertIndex = item.Key;
                        // The dummy occupies one slot. Originals that come after it shift by one
                        // so the dummy stays between them.
                        if (item.Key > originIndex)
                        {
                            insertIndex++;
                        }
                        InsertItem(item.Value, insertIndex);
                        items.Add(item.Value);
                    }
                    SetSelectedItems(items);

                    if (m_PartInnerWrapPanel != null)
                    {
                        m_PartInnerWrapPanel.ResetReordering();
                    }
                }
            }
        }

        private void RemoveCopyOriginItems()
        {
            // Removing an item that is not in the list changes nothing, so this also runs on plain
            // cancels where no originals were restored.
            if (m_MoveItems != null)
            {
                foreach (KeyValuePair<int, HslThumbnailViewCtrlItem> item in m_MoveItems)
                {
                    ThumbnailItems.Remove(item.Value);
                }
            }
            // Clears the selection that reinsertion brought back.
            this.SelectedIndex = -1;
            if (m_PartInnerWrapPanel != null)
            {
                m_PartInnerWrapPanel.ResetReordering();
            }
        }

        private void InitMoveAdorner(System.Windows.Media.Imaging.BitmapSource bitmap, Rect originRect)
        {
            // Prefers the scroll viewer's adorner layer and falls back to this control's; the
            // adorner starts over the grabbed page's image rect.
            if (m_MoveAdorner == null)
            {
                if (MoveAdornerLayer == null)
                {
                    MoveAdornerLayer = AdornerLayer.GetAdornerLayer(_scrollViewer);
                }
                if (MoveAdornerLayer == null)
                {
                    MoveAdornerLayer = AdornerLayer.GetAdornerLayer(this);
                }
                // The move adorner shows the selection count as a badge.
                m_MoveAdorner = new HslThumbnailMoveAdorner(_scrollViewer, bitmap, originRect, m_MoveItems.Count);

                if (MoveAdornerLayer != null)
                {
                    MoveAdornerLayer.Add(m_MoveAdorner);
                }
            }
        }

        private void InitSectionMoveAdorner(string capture, Rect originRect)
        {
            // Uses this control's adorner layer directly; only the caption and the header rect are
            // passed.
            if (m_MoveAdorner == null)
            {
                if (MoveAdornerLayer == null)
                {
                    MoveAdornerLayer = AdornerLayer.GetAdornerLayer(this);
                }
                m_MoveAdorner = new HslThumbnailMoveAdorner(_scrollViewer, capture, originRect);

                if (MoveAdornerLayer != null)
                {
                    MoveAdornerLayer.Add(m_MoveAdorner);
                }
            }
        }

        private int GetItemCountPerCol()
        {
            IHslThumbnailPanel virtPanel = null;
            if (m_RootPartPanel != null)
            {
                virtPanel = m_RootPartPanel as IHslThumbnailPanel;
            }
            if (virtPanel == null)
            {
                return 0;
            }

            // For example, a 600 px tall viewer and 140 px items give 4.
            Size itemSize = virtPanel.GetItemSize();
            // Whole item rows that fit in the viewport. Zero-height items are guarded against by
            // the caller.
            return (int)Math.Floor(_scrollViewer.RenderSize.Height / itemSize.Height);
        }

        public int GetSectionStartIndex(int sectionIndex)
        {
            // Returns 0 when ungrouped, so section-relative and whole-list indexes coincide there.
            int index = 0;
            if (this.IsGrouping)
            {
                HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
                if (panel != null)
                {
                    // Sum of item counts of all earlier groups. For example, groups of 3, 0 and 5
                    // give a start index of 8 for section 3.
                    for (int i = 0; i < sectionIndex; i++)
                    {

                        GroupItem gi = panel.Children[i] as GroupItem;
                        if (gi == null)
                        {
                            continue;
                        }
                        CollectionViewGroup cvg = gi.DataContext as CollectionViewGroup;
                        if (cvg != null)
                        {
                            index += cvg.ItemCount;
                        }
                    }
                }
            }

            return index;
        }

        private int GetSectionItemCount(int sectionIndex)
        {
            // Index-based overload that resolves the section and goes through its guid.
            if (!IsGrouping)
            {
                return 0;
            }
            if (SectionItems.Count == 0)
            {
                return 0;
            }
            HslSectionItem item = GetSectionItemAt(sectionIndex);
            if (item == null)
            {
                return 0;
            }

            return GetSectionItemCount(item.Guid);
        }

        private void AutoScrollWithDrag()
        {
            if (m_AutoScrollTimer == null)
            {
                m_AutoScrollTimer = new DispatcherTimer();
                // The timer scrolls 50 px every 10 ms while the mouse stays within 20 px of the
                // top or bottom. It stops itself once the mouse leaves those bands.
                m_AutoScrollTimer.Interval = TimeSpan.FromMilliseconds(10); //ms

                m_AutoScrollTimer.Tick += (sender, args) =>
                {
                    if (m_MousePosition.Y < m_DragScrollTolerance)
                    {
                        _scrollViewer.TargetVerticalOffset = _scrollViewer.VerticalOffset - m_DragScrollOffset; // up
                    }
                    else if (m_MousePosition.Y > this.ActualHeight - m_DragScrollTolerance)
                    {
                        _scrollViewer.TargetVerticalOffset = _scrollViewer.VerticalOffset + m_DragScrollOffset; // down
                    }
                    else
                    {
                        if (m_AutoScrollTimer.IsEnabled)
                        {
                            m_AutoScrollTimer.Stop();
                        }
                    }
                };
            }
            // The timer is only started here. It stops itself from the tick once the mouse leaves
            // the bands, and EndDrag stops it at the end of the drag.
            if (m_MousePosition.Y < m_DragScrollTolerance || m_MousePosition.Y > this.ActualHeight - m_DragScrollTolerance)
            {
                if (!m_AutoScrollTimer.IsEnabled)
                {
                    m_AutoScrollTimer.Start();
                }
            }
        }

        private void SetCursor(int type)
        {
            // Cursor shapes come from the host by type number; without a ViewSite the cursor is
            // left unchanged.
            if (ViewSite == null)
            {
                return;
            }
            FrameworkElement element = this;
            if (element != null)
            {
                element.Cursor = ViewSite.GetCursor(type);
            }
        }

        private void UpdateZoom()
        {
            // Wrap style keeps a fixed zoom, so it never refits to the width.
            if (ThumbnailItemStyle == ItemStyle.Wrap)
            {
                return;
            }
            Size baseSize = ZoomModel.BaseSize;

            if (baseSize.Width == 0)
            {
                return;
            }

            // Once a zoom exists, a layout pass with the same view size and scroll bar
            // visibilities keeps it.
            if (ZoomModel.Zoom != 0)
            {
                // 스크롤 변경에 의해서는 갱신하지 않는다. 변경된 시점에 스크롤 갱신이 했거나 변경시 뷰사이즈가 변경되도록 재측정되었기 때문에 갱신할 필요가 없음.
                if (m_Margin.IsSame(this.ActualWidth, this.ActualHeight,
                                    _scrollViewer.AniHorizontalScrollBar.Visibility, _scrollViewer.AniVerticalScrollBar.Visibility))
                {
                    return;
                }
            }

            // The new size and visibilities are stored so the next identical pass can be skipped.
            m_Margin.ThumbnailViewWidth = this.ActualWidth;
            m_Margin.ThumbnailViewHeight = this.ActualHeight;
            m_Margin.HorizontalScrollBarVisibility = _scrollViewer.AniHorizontalScrollBar.Visibility;
            m_Margin.VerticalScrollBarVisibility = _scrollViewer.AniVerticalScrollBar.Visibility;
            double leftNumberWidth = m_Margin.NumberWidth;
            if (ThumbnailItems.Count > 0)
            {
                ListBoxItem container = this.ItemContainerGenerator.ContainerFromItem(ThumbnailItems[0]) as ListBoxItem;
                if (container != null)
                {
                    Grid grid = HslSearchControl.GetDescendantByName(container, "InfoPane") as Grid;
                    if (grid != null)
                    {
                        // The number column width comes from the first page's InfoPane, but only
                        // once it grows past the skin minimum.
                        if (grid.ActualWidth > ItemNumberMinWidth)
                        {
                            leftNumberWidth = grid.ActualWidth;
                        }
                    }
                }
            }
        
            // A changed number width is stored and reported as a layout change before the zoom is
            // computed.
            SetMarginNumberWidth(leftNumberWidth);

            double useWidth = this.ActualWidth - (m_Margin.GetItemTotalMarginWidth() + leftNumberWidth);
            if (_scrollViewer.AniVerticalScrollBar.Visibility == Visibility.Visible)
            {
                useWidth -= SystemParameters.VerticalScrollBarWidth;
            }
            // Zoom fits the remaining width to the base size. For example, 260 px left over on a
            // 200 px base gives 1.3.
            ZoomModel.Zoom = Math.Round(useWidth / ZoomModel.BaseSize.Width, 2);
        }

        private void SaveSectionCollapse()
        {
            // Records each group's expanded state by group name and collapses it; it stops at the
            // first group without a CollectionViewGroup.
            if (!this.IsGrouping)
            {
                return;
            }

            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
            if (panel == null)
            {
                return;
            }
            if (panel.Children.Count == 0)
            {
                return;
            }

            m_RestoreExpanded = new List<KeyValuePair<string, bool>>();
            HslSectionExpander expand = null;
            foreach (GroupItem gi in panel.Children)
            {
                expand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                if (expand != null)
                {
                    CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                    if (cvg == null)
                    {
                        return;
                    }
                    expand.IsEventLock = true;
                    m_RestoreExpanded.Add(new KeyValuePair<string, bool>((string)cvg.Name, expand.IsExpanded));
                    // The expanded state is changed under the expander's event lock, so collapsing
                    // for a drag is not reported to the host as a user action.
                    expand.IsExpanded = false;
                    expand.IsEventLock = false;
                }
            }
        }

        private void RestoreSectionExpanded()
        {
            // Matches groups to saved states by name, so a section moved during the drag gets its
            // own state back; the saved list is dropped afterwards.
            if (!this.IsGrouping)
            {
                return;
            }
            if (m_RestoreExpanded == null)
            {
                return;
            }

            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
            if (panel == null)
            {
                return;
            }
            if (panel.Children.Count == 0)
            {
                return;
            }
            HslSectionExpander expand = null;
            foreach (GroupItem gi in panel.Children)
            {
                expand = HslSearchControl.GetDescendantByType(gi, typeof(HslSectionExpander)) as HslSectionExpander;
                if (expand != null)
                {
                    CollectionViewGroup cvg = expand.DataContext as CollectionViewGroup;
                    if (cvg == null)
                    {
                        return;
                    }
                    foreach (KeyValuePair<string, bool> pair in m_RestoreExpanded)
                    {
                        if (pair.Key == (string)cvg.Name)
                        {
                            expand.IsEventLock = true;
                            expand.IsExpanded = pair.Value;
                            expand.IsEventLock = false;
                            break;
                        }
                    }

                }
            }
            m_RestoreExpanded = null;
        }

        private void SetMarginNumberWidth(double width)
        {
            // Only a changed width is stored and reported as a layout change.
            if (m_Margin.NumberWidth != width)
            {
                m_Margin.SetNumberWidth(width);
                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateViewLayout();
                }
            }
        }

        /// <summary>
        /// (구역단위로) 화살표로 작업페이지 이동.
        /// </summary>
        private void GotoWorkPageGroupToSection(HslThumbnailViewCtrlPanel panel, int sectionIndex, bool isUp)
        {
            // Arrow navigation while a section header is selected. Up goes to the previous
            // section's last page when that section is expanded and not empty, and to its header
            // otherwise. Down enters the current section's first page when it is expanded and not
            // empty, and selects the next section's header otherwise.
            if (panel == null)
            {
                return;
            }

            if (isUp)
            {
                if (sectionIndex == 0)
                {
                    return;
                }
                sectionIndex--;
                CollectionViewGroup cvg = this.CollectionView.Groups[sectionIndex] as CollectionViewGroup;
                if (cvg == null)
                {
                    return;
                }
                HslSectionItem section = GetSectionItem((string)cvg.Name);
                if (section == null)
                {
                    return;
                }

                if (section.IsExpanded)
                {
                    if (cvg.ItemCount == 0)
                    {
                        SetSelectSlideSectionIndex(section.Guid);
                        return;
                    }
                    HslThumbnailViewCtrlItem item = cvg.Items[cvg.ItemCount - 1] as HslThumbnailViewCtrlItem;
                    if (item != null)
                    {
                        OnExecuteAddSelectPage(AddSelectType.Default, item.PageGUID);
                        return;
                    }
                }
                else
                {
                    SetSelectSlideSectionIndex(section.Guid);
                    return;
                }
            }
            else
            {
                CollectionViewGroup cvg = this.CollectionView.Groups[sectionIndex] as CollectionViewGroup;
                if (cvg == null)
                {
                    return;
                }
                HslSectionItem section = GetSectionItem((string)cvg.Name);
                if (section == null)
                {
                    return;
                }

                if (section.IsExpanded)
                {
                    if (cvg.ItemCount == 0)
                    {
                        sectionIndex++;
                        if (panel.Children.Count > sectionIndex)
                        {
                            OnSelectSlideSectionIndex(sectionIndex);
                        }
                        return;
                    }
                    HslThumbnailViewCtrlItem item = cvg.Items[0] as HslThumbnailViewCtrlItem;
                    if (item != null)
                    {
                        OnExecuteAddSelectPage(AddSelectType.Default, item.PageGUID);
                        return;
                    }
                }
                else
                {
                    sectionIndex++;
                    if (panel.Children.Count > sectionIndex)
                    {
                        OnSelectSlideSectionIndex(sectionIndex);
                    }
                }
            }
        }

        /// <summary>
        /// 화살표로 작업페이지 이동.
        /// </summary>
        private void GotoWorkPageGroup(bool isUp)
        {
            // Grouped Up and Down navigation. A selected section header hands over to
            // GotoWorkPageGroupToSection; otherwise it starts from the host's working page,
            // computes its row and column inside the section (one column unless Wrap), and moves
            // one row, crossing to a section header at the edges.
            HslThumbnailViewCtrlPanel panel = HslSearchControl.GetDescendantByType(this, typeof(HslThumbnailViewCtrlPanel)) as HslThumbnailViewCtrlPanel;
            if (panel == null)
            {
                return;
            }

            int viewSelectSection = ViewSite.GetSelectSlideSectionIndex();
            if (viewSelectSection != -1)
            {
                GotoWorkPageGroupToSection(panel, viewSelectSection, isUp);
                return;
            }

            int viewIndex = ViewSite.GetWorkingPageIndex();
            if (viewIndex == -1)
            {
                return;
            }

            HslThumbnailViewCtrlItem item = GetItemAt(viewIndex);
            if (item == null)
            {
                return;
            }
            if (item.Section == null)
            {
                return;
            }
            HslSectionItem sectionItem = GetSectionItem(item.Section.Guid);
            if (sectionItem == null)
            {
                return;
            }
            int sectionIndex = GetSectionIndex(sectionItem);
            int cols = 1;
            if (ThumbnailItemStyle == ItemStyle.Wrap && m_RootPartPanel != null)
            {
                IHslThumbnailPanel vp = m_RootPartPanel as IHslThumbnailPanel;
                if (vp != null)
                {
                    cols = vp.GetItemCountPerRow(sectionIndex, false);
                }
            }

            HslThumbnailViewCtrlItem findItem = GetItemAt(viewIndex);
            int posAtSection = IndexOfAtSection(sectionIndex, findItem);
            // Row and column inside the section. For example, position 7 with 3 columns is row 2,
            // column 1.
            int row = posAtSection / cols;
            int col = posAtSection % cols;
            if (isUp)
            {
                // At the very top cursor (section 0, index 0), Up does nothing.
                if (InsertData.SectionIndex == 0 && InsertData.ThumbnailIndex == 0)
                {
                    return;
                }
                // When the cursor is already on a line (cursor select state), Up selects the item
                // at the cursor instead of moving another row.
                if (!m_IsCursorSelectState)
                {
                    row--;
                }

                // Above the first row, the section header is selected.
                if (row < 0)
                {
                    SetSelectSlideSectionIndex(sectionItem.Guid);
                }
                else
                {
                    posAtSection = row * cols + col;
                    viewIndex = ConvertPageIndex(sectionIndex, posAtSection);
                    if (viewIndex >= 0)
                    {
                        HslThumbnailViewCtrlItem viewItem = GetItemAt(viewIndex);
                        if (viewItem != null)
                        {
                            OnExecuteAddSelectPage(AddSelectType.Default, viewItem.PageGUID);
                        }
                    }
                }
            }
            else
            {
                int sectionCount = GetSectionItemCount(sectionItem.Guid);
                // Index of the section's last row. For example, 7 items with 3 columns gives rows
                // 0 to 2.
                int sectionRows = (sectionCount - 1) / cols;
                // Down moves one row, except when the cursor sits at the very top, where the page
                // at the cursor itself is selected.
                if (InsertData.ThumbnailIndex != 0 || InsertData.SectionIndex != 0)
                {
                    row++;
                }
                // After a cursor click, a cursor at the start of any section but the first shifts
                // the target section by one. In Wrap style sectionCount is set to 0, so the branch
                // below moves to a section header.
                if (m_IsCursorSelectState)
                {
                    if (ThumbnailItemStyle == ItemStyle.Wrap)
                    {
                        sectionCount = 0;
                        if (InsertData.ThumbnailIndex == 0 && InsertData.SectionIndex != 0)
                        {
                            sectionIndex++;
                        }
                    }
                    else
                    {
                        if (InsertData.ThumbnailIndex == 0 && InsertData.SectionIndex != 0)
                        {
                            row = 0;
                            sectionIndex++;
                        }
                    }
                }
                // An empty section, or a row past the last one, goes to the next section's header.
                if (sectionCount == 0 || sectionRows < row)
                {
                    HslSectionItem nextSectionItem = GetSectionItemAt(sectionIndex + 1);
                    if (nextSectionItem != null)
                    {
                        SetSelectSlideSectionIndex(nextSectionItem.Guid);
                    }
                }
                else
                {
                    posAtSection = row * cols + col;
                    // A column past the last row's end clamps to the section's last page.
                    if (posAtSection >= sectionCount)
                    {
                        viewIndex = ConvertPageIndex(sectionIndex, sectionCount - 1);
                    }
                    else
                    {
                        viewIndex = ConvertPageIndex(sectionIndex, posAtSection);
                    }

                    if (viewIndex >= 0)
                    {
                        HslThumbnailViewCtrlItem viewItem = GetItemAt(viewIndex);
                        if (viewItem != null)
                        {
                            OnExecuteAddSelectPage(AddSelectType.Default, viewItem.PageGUID);
                        }
                    }
                }
            }
            // The cursor-select state is used once and then cleared.
            m_IsCursorSelectState = false;
        }

        /// <summary>
        /// 화살표로 작업페이지 이동.
        /// </summary>
        private void GotoWorkPageNonGroup(bool isUp)
        {
            // Flat Up and Down: the host's working page moves by one row of cols entries, one
            // unless Wrap. For example, with 4 columns, Down from page 6 selects page 10 when it
            // exists.
            if (ViewSite == null)
            {
                return;
            }

            int viewIndex = ViewSite.GetWorkingPageIndex();
            if (viewIndex == -1)
            {
                return;
            }

            HslThumbnailViewCtrlItem item = GetItemAt(viewIndex);
            if (item == null)
            {
                return;
            }

            int cols = 1;
            if (ThumbnailItemStyle == ItemStyle.Wrap && m_RootPartPanel != null)
            {
                IHslThumbnailPanel vp = m_RootPartPanel as IHslThumbnailPanel;
                if (vp != null)
                {
                    cols = vp.GetItemCountPerRow(0, false);
                }
            }
            if (isUp)
            {
                if (!m_IsCursorSelectState)
                {
                    // Without a cursor, Up moves one row. With a cursor before page 0, it also
                    // moves up.
                    viewIndex -= cols;
                }
                else if (InsertData.ThumbnailIndex == 0)
                {
                    viewIndex -= cols;
                }

                if (viewIndex >= 0)
                {
                    HslThumbnailViewCtrlItem upItem = GetItemAt(viewIndex);
                    if (upItem != null)
                    {
                        OnExecuteAddSelectPage(AddSelectType.Default, upItem.PageGUID);
                    }
                }
            }
            else
            {
                // Down stays on the page at the cursor when the cursor sits at index 0.
                if (InsertData.ThumbnailIndex != 0)
                {
                    viewIndex += cols;
                }

                if (viewIndex < GetCount())
                {
                    HslThumbnailViewCtrlItem downItem = GetItemAt(viewIndex);
                    if (downItem != null)
                    {
                        OnExecuteAddSelectPage(AddSelectType.Default, downItem.PageGUID);
                    }
                }
            }
            m_IsCursorSelectState = false;
        }

        /// <summary>
        /// 화살표로 작업페이지 이동.
        /// </summary>
        private void GotoWorkPage(bool isUp)
        {
            // Chooses grouped or flat navigation.
            if (this.IsGrouping)
            {
                GotoWorkPageGroup(isUp);
            }
            else
            {
                GotoWorkPageNonGroup(isUp);
            }
        }

        private int GetInsertCursorIndex(HslThumbnailInsertData insertData)
        {
            // Returns -1 for an invalid cursor. Section -1 adds nothing, so flat cursors pass
            // through unchanged.
            if (!insertData.IsValid)
            {
                return -1;
            }
            int cusorIndex = insertData.ThumbnailIndex;
            // Turns a (section, index in section) cursor into a page index. For example, section
            // 2, index 1 with groups of 4 and 3 gives 8.
            for (int i = 0; i < insertData.SectionIndex; i++)
            {
                cusorIndex += GetGroupItemCount(i);
            }
            return cusorIndex;
        }

        /// <summary>
        /// 설정하려는 그룹 개수.
        /// </summary>
        /// <param name="index">그룹 인덱스.</param>
        private int GetGroupItemCount(int index)
        {
            // Item count of the collection view's group at index, or 0 for any absent or
            // out-of-range group.
            if (CollectionView == null)
            {
                return 0;
            }
            if (CollectionView.Groups == null)
            {
                return 0;
            }

            if (index < 0)
            {
                return 0;
            }

            if (CollectionView.Groups.Count <= index)
            {
                return 0;
            }

            CollectionViewGroup cvg = CollectionView.Groups[index] as CollectionViewGroup;
            if (cvg == null)
            {
                return 0;
            }

            return cvg.ItemCount;
        }


        private Point GetCaretAdornerMarginOffset()
        {
            if (InsertBarType == InsertBarStyle.Horizontal)
            {
                // The horizontal caret is lifted 2 px to sit in the gap above the item.
                return new Point(0, -2);
            }
            return new Point(0, 0);
        }

        /// <summary>
        /// 새로 쏩은 페이지가 중앙으로 올 수 있도록 스크롤 위치 갱신.
        /// </summary>
        /// <returns>true = 스크롤 위치 갱신, false = 측정오류로 보류.</returns>
        private bool ResetScrollPos( bool isAnimate )
        {
            // Out-of-range or cleared requests count as done, so the layout retry loop stops.
            if (ThumbnailItems.Count <= m_ScrollPosIndex || m_ScrollPosIndex < 0)
            {
                return true;
            }

            // Returns true when the request is finished, done or not needed, and false to retry on
            // a later layout pass. It skips pages already in view; otherwise it sets the target
            // offsets to the page's rect, aimed earlier near the bottom, or to the scroll end for
            // the last page.
            IHslThumbnailPanel virtPanel = null;
            if (m_RootPartPanel != null)
            {
                virtPanel = m_RootPartPanel as IHslThumbnailPanel;
            }

            if (virtPanel == null)
            {
                return false;
            }

            // With ScrollToSelectedItem off, the request is dropped as done.
            if (!ScrollToSelectedItem )
            {
                return true;
            }

            // 썸네일 높이 및 너비가 없으면 이동 보류.
            if (virtPanel.GetItemSize() == new Size(0, 0))
            {
                // A zero item size means layout is not done yet. Returning false keeps the request
                // for a later LayoutUpdated.
                return false;
            }

            // A scroll animation in progress defers the request to a later pass.
            if (_scrollViewer.IsAnimateVerticalScroll || _scrollViewer.IsAnimateHorizontalScroll)
            {
                return false;
            }

            KeyValuePair<int, int> pair = GetVisibleThumbnailIndex();
            if ((pair.Key == -1) || (pair.Value == -1))
            {
                return true;
            }

            // The last real page index leaves out the new-page entry.
            int lastIndex = GetCount() - 1;
            if (isExistNewItem)
            {
                lastIndex--;
            }
            double addHeight = 0;
            double addWidth = 0;
            // Targeting the last page scrolls to the very end instead of to the item's top.
            if (lastIndex == m_ScrollPosIndex)
            {
                addHeight = _scrollViewer.ScrollableHeight;
                addWidth = _scrollViewer.ScrollableWidth;
            }
            else
            {
                // A target already inside the visible range needs no scroll.
                if ((m_ScrollPosIndex >= pair.Key) && (m_ScrollPosIndex <= pair.Value))
                {
                    return true;
                }
            }

            int bufferCount = GetItemCountPerCol();

            int setScrollIndex = m_ScrollPosIndex;
            // When the target is at or near the last visible item, the scroll is aimed
            // bufferCount-2 items earlier. The target then shows near the bottom with context
            // above it.
            if (ThumbnailItemStyle != ItemStyle.Wrap && pair.Value <= m_ScrollPosIndex + 1)
            {
                // For example, target 20 with 6 rows fitting aims at 16.
                int newIndex = m_ScrollPosIndex - (bufferCount - 2);
                if (newIndex < 0)
                {
                    newIndex = m_ScrollPosIndex;
                }
                setScrollIndex = newIndex;
            }

           
            // Animation is set per request from the caller's flag.
            _scrollViewer.IsAnimate = isAnimate;

            // With animation on and no visible vertical bar, the vertical target resets to 0.
            if (_scrollViewer.AniVerticalScrollBar.IsVisible || !isAnimate )
            {
                Rect itemRect = virtPanel.GetItemRect(setScrollIndex);

                if (ThumbnailItemStyle == ItemStyle.Wrap)
                {
                    if (_scrollViewer.VerticalScrollOffset > itemRect.Top)
                    {
                        _scrollViewer.TargetVerticalOffset = itemRect.Top;
                    }
                    else if (_scrollViewer.VerticalScrollOffset + _scrollViewer.ViewportHeight < itemRect.Bottom)
                    {
                        // Wrap style scrolls only by the amount needed to bring the item fully
                        // into view.
                        _scrollViewer.TargetVerticalOffset = _scrollViewer.TargetVerticalOffset + (itemRect.Bottom - (_scrollViewer.VerticalScrollOffset + _scrollViewer.ViewportHeight));
                    }
                }
                else
                {
                    if (addHeight == 0)
                    {
                        _scrollViewer.TargetVerticalOffset = itemRect.Top;
                    }
                    else
                    {
                        _scrollViewer.TargetVerticalOffset = addHeight;
                    }
                }
            }
            else
            {
                _scrollViewer.TargetVerticalOffset = 0;
            }

            // The X axis mirrors the vertical logic; a hidden horizontal bar resets the horizontal
            // target to 0.
            if (_scrollViewer.AniHorizontalScrollBar.IsVisible)
            {
                Rect itemRect = virtPanel.GetItemRect(setScrollIndex);

                if (ThumbnailItemStyle == ItemStyle.Wrap)
                {
                    if (_scrollViewer.HorizontalOffset > itemRect.Left)
                    {
                        _scrollViewer.TargetHorizontalOffset = itemRect.Left;
                    }
                    else if (_scrollViewer.HorizontalOffset + _scrollViewer.ViewportWidth < itemRect.Right)
                    {
                        _scrollViewer.TargetHorizontalOffset = _scrollViewer.TargetHorizontalOffset + (itemRect.Right - (_scrollViewer.HorizontalOffset + _scrollViewer.ViewportWidth));
                    }
                }
                else
                {
                    if (addWidth == 0)
                    {
                        _scrollViewer.TargetHorizontalOffset = itemRect.Left;
                    }
                    else
                    {
                        _scrollViewer.TargetHorizontalOffset = addWidth;
                    }
                }
            }
            else
            {
                _scrollViewer.TargetHorizontalOffset = 0;
            }

            return true;
        }

        /// <summary>
        /// 새 페이지 아이템이 없으면 추가하고, 있으면 전체 페이지 수를 갱신한다.
        /// </summary>
        private void AddNewItem()
        {
            if (!isExistNewItem)
            {
                // The new-page item is added once and stays last. Later calls only refresh its
                // page count.
                HslThumbnailViewCtrlItem item = NewItem;
                item.TotalPageNumber = TotalPageNumber;
                AddItem(item);
                isExistNewItem = true;
            }
            else
            {
                if (newItem != null)
                {
                    newItem.TotalPageNumber = TotalPageNumber;
                }
            }
        }
        #endregion
    }
}
