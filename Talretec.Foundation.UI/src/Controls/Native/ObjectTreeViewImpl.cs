namespace Talretec.Controls.Native
{
    using Talretec.Controls.Widgets;
    using Talretec.Util;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using TreeViewItem = System.Windows.Controls.TreeViewItem;

    /// <summary>
    /// TreeView Native 타입
    /// </summary>
    public class ObjectTreeViewImpl : TreeViewImpl, IDisposable
    {
        /// <summary>
        /// 최근 제일 마지막에 선택된 TreeViewItem
        /// </summary>
        private TreeViewItem _lastItemSelected;

        /// <summary>
        /// ObjectTreeViewImpl 템플릿 내의 텍스트 블록
        /// </summary>
        private TextBlock part_HeaderTextBlock;

        /// <summary>
        /// automation peer
        /// </summary>
        private AutomationPeer automationPeer;

        /// <summary>
        /// 자원 해제 여부
        /// </summary>
        private bool disposed;

        /// <summary>
        /// ObjectTreeViewImpl 템플릿 내의 텍스트 블록
        /// </summary>
        public TextBlock part_HeaderTextBlockSite
        {
            get
            {
                return this.part_HeaderTextBlock;
            }
        }

        /// <summary>
        /// ObjectTreeViewItem의 IsSelected 실제 소스
        /// </summary>
        public static readonly DependencyProperty IsItemSelectedProperty;

        /// <summary>
        /// TreeViewItem에 아이템 선택 유무를 설정한다.
        /// </summary>
        /// <param name="element">대상 TreeViewItem</param>
        /// <param name="value">값</param>
        public static void SetIsItemSelected(UIElement element, bool value)
        {
            element.SetValue(IsItemSelectedProperty, value);
        }

        /// <summary>
        /// TreeViewItem에 아이템이 선택되어진 유무를 반환한다.
        /// </summary>
        /// <param name="element">대상 TreeViewItem</param>
        /// <returns>선택되어진 유무</returns>
        public static bool GetIsItemSelected(UIElement element)
        {
            return (bool)element.GetValue(IsItemSelectedProperty);
        }

        /// <summary>
        /// 선택되어진 TreeViewItem 리스트
        /// </summary>
        public IList SelectedItems
        {
            get
            {
                // Every realized container counts, collapsed branches included, and each one is
                // cast to ObjectTreeViewItemImpl, so a container of any other type in this tree
                // throws here.
                var result = from treeViewItemImpl in GetTreeViewItems(this, true)
                             where GetIsItemSelected(treeViewItemImpl)
                             select ((ObjectTreeViewItemImpl)treeViewItemImpl).Owner;
                return result.ToList();
            }

            set
            {
                // The new selection replaces the old one: every realized item is cleared first,
                // then only the entries of the given list are marked.
                var list = GetTreeViewItems(this, true);
                foreach (var item in list)
                {
                    SetIsItemSelected(item, false);
                }

                // Each element of the assigned list must be an ObjectTreeViewItem, or the foreach
                // cast throws; a null list throws before any item is marked, after the old marks
                // are already cleared.
                foreach (ObjectTreeViewItem item in value)
                {
                    SetIsItemSelected(item.GetNativeImpl(), true);
                }
            }
        }

        /// <summary>
        /// SelectionMode
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty;

        
        /// <summary>
        /// 선택 모드 속성을 설정하거나 얻어옵니다
        /// </summary>
        public SelectionMode SelectionMode
        {
            get
            {
                return (SelectionMode)this.GetValue(SelectionModeProperty);
            }

            set
            {
                this.SetValue(SelectionModeProperty, value);
            }
        }

        /// <summary>
        /// Caption
        /// </summary>
        public static readonly DependencyProperty CaptionProperty;

        /// <summary>
        /// 캡션 속성을 설정하거나 얻어옵니다
        /// </summary>
        public string Caption
        {
            get
            {
                return (string)this.GetValue(CaptionProperty);
            }

            set
            {
                this.SetValue(CaptionProperty, value);
            }
        }

        /// <summary>
        /// IsChecked
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty;

        /// <summary>
        /// IsChecked
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return (bool?)this.GetValue(IsCheckedProperty);
            }

            set
            {
                this.SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// ObjectTreeViewImpl 클래스를 초기화한다.
        /// </summary>
        static ObjectTreeViewImpl()
        {
            IsItemSelectedProperty = DependencyProperty.RegisterAttached("IsItemSelected", typeof(bool), typeof(ObjectTreeViewImpl));
            // Single is the default mode, and in that mode the mouse handler never runs the
            // Ctrl/Shift multi-selection logic.
            SelectionModeProperty = DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(ObjectTreeViewImpl), new PropertyMetadata(SelectionMode.Single));
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(ObjectTreeViewImpl), new PropertyMetadata(string.Empty));
            // The default is false rather than null, so a fresh control reports unchecked, and
            // only a real change raises Checked through OnIsCheckedChanged.
            IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ObjectTreeViewImpl), new PropertyMetadata(false, new PropertyChangedCallback(OnIsCheckedChanged)));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(ObjectTreeViewImpl), new FrameworkPropertyMetadata(typeof(ObjectTreeViewImpl)));
        }

        /// <summary>
        /// ObjectTreeViewImpl 인스턴스를 생성한다.
        /// </summary>
        /// <param name="owner">TreeViewImpl을 참조하는 객체</param>
        public ObjectTreeViewImpl(Widgets.TreeView owner)
            : base(owner)
        {
        }

        /// <summary>
        /// 자원을 해제합니다.
        /// </summary>
        /// <param name="disposing">finalizer 에서 호출되었는지 Dispose 에서 호출되었는지의 여부</param>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Events are unregistered first, while the instance is still whole; the fields are
                // cleared after that and the base dispose runs last.
                this.UnregisterEvent();

                this._lastItemSelected = null;
                this.part_HeaderTextBlock = null;
                // Clearing Caption goes through SetValue, so this has to run on the control's
                // dispatcher thread.
                this.Caption = null;
                this.automationPeer = null;
            }

            base.Dispose(disposing);
            // The flag is set only after the base dispose returns, so if the base throws, a second
            // call will run the whole sequence again.
            this.disposed = true;
        }

        /// <summary>
        /// 이벤트를 등록 해지합니다
        /// </summary>
        private void UnregisterEvent()
        {
            this.Clicked.Dispose();
            this.Checked.Dispose();
        }

        /// <summary>
        /// ObjectTreeViewImpl 의 인스턴스가 XAML 로드 및 어셈블리 로드, 포함 된 상태 그리고 실행을 위해 생성 된 후 레이아웃 업데이트 주기 이전에 호출 됩니다.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template part is looked up by the name "PART_HeaderTextBox" but is expected to
            // be a TextBlock; if the part is missing or of another type, the field stays null.
            this.part_HeaderTextBlock = this.Template.FindName("PART_HeaderTextBox", this) as TextBlock;
        }

        /// <summary>
        /// TreeView automation peer를 반환합니다.
        /// </summary>
        /// <returns>automation peer 인스턴스</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is created once and cached, so automation clients always receive the same
            // instance until disposal clears it.
            if (this.automationPeer == null)
            {
                this.automationPeer = new ObjectTreeViewImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        /// <summary>
        /// SelectedItemChanged Internal Event Implement
        /// </summary>
        /// <param name="tvItem">변경된 item</param>
        private void SelectedItemChangedInternal(TreeViewItem tvItem)
        {
            // Ctrl 누른상태이면 다중선택시작
            if (KeyUtil.IsCtrlPressed == false)
            {
                // 먼저 선택 On/Off
                var list = GetTreeViewItems(this, true);
                foreach (var item in list)
                {
                    SetIsItemSelected(item, false);
                }
            }

            // 연속적으로 선택
            if (KeyUtil.IsShiftPressed && this._lastItemSelected != null)
            {
                var itemList = this.GetTreeViewItemRange(this._lastItemSelected, tvItem);

                if (itemList.Count > 0)
                {
                    foreach (var item in itemList)
                    {
                        SetIsItemSelected(item, true);
                    }

                    // The anchor moves to the last item of the range, which is the later of the
                    // two items in tree order and not necessarily the one clicked. For example,
                    // with the anchor at index 5 and a click at index 2, the range is 2..5 and the
                    // anchor stays at 5.
                    this._lastItemSelected = itemList.Last();
                    return;
                }
            }
            else
            {
                SetIsItemSelected(tvItem, true);
                this._lastItemSelected = tvItem;
            }
        }

        /// <summary>
        /// TreeViewItem 을 찾음
        /// </summary>
        /// <param name="sender">대상 TreeViewItem</param>
        /// <returns>TreeViewItem</returns>
        private static TreeViewItem GetTreeViewItemClicked(DependencyObject sender)
        {
            // The walk goes up the visual tree from the element that was hit until it reaches the
            // nearest TreeViewItem; it returns null when the click landed outside every item.
            while (sender != null && sender is TreeViewItem == false)
            {
                sender = VisualTreeHelper.GetParent(sender);
            }

            return sender as TreeViewItem;
        }

        /// <summary>
        /// TreeViewItem 들을 모두 가져옴
        /// </summary>
        /// <param name="parentItem">부모 객체</param>
        /// <param name="includeCollapsedItems">숨겨진 항목 포함</param>
        /// <param name="itemList">TreeViewItem 리스트</param>
        /// <returns>TreeViewItem 리스트</returns>
        private static List<TreeViewItem> GetTreeViewItems(ItemsControl parentItem, bool includeCollapsedItems, List<TreeViewItem> itemList = null)
        {
            if (itemList == null)
            {
                itemList = new List<TreeViewItem>();
            }

            // Only items whose container has been generated are returned; with virtualization, an
            // item that is not realized is skipped together with its whole subtree.
            for (int i = 0; i < parentItem.Items.Count; i++)
            {
                var treeViewItem = parentItem.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItem;

                if (treeViewItem != null)
                {
                    itemList.Add(treeViewItem);
                    // When collapsed items are excluded, the children of a collapsed node are not
                    // visited, so the list matches the rows a user can see, in depth-first order.
                    if (includeCollapsedItems || treeViewItem.IsExpanded)
                    {
                        GetTreeViewItems(treeViewItem, includeCollapsedItems, itemList);
                    }
                }
            }

            return itemList;
        }

        /// <summary>
        /// 시작과 끝의 TreeViewItem 범위 만큼 리스트를 반환한다.
        /// </summary>
        /// <param name="start">시작</param>
        /// <param name="end">끝</param>
        /// <returns>시작과 끝의 사이의 TreeViewItem 리스트</returns>
        private List<TreeViewItem> GetTreeViewItemRange(TreeViewItem start, TreeViewItem end)
        {
            // Ranges are measured over visible rows only, so an item hidden under a collapsed
            // parent is never swept into a Shift selection.
            var itemList = GetTreeViewItems(this, false);
            int index1 = itemList.IndexOf(start);
            int index2 = itemList.IndexOf(end);

            // For example, index1 = 7 and index2 = 3 gives startIndex 3 and count 5, which covers
            // rows 3 to 7 in either click order.
            int startIndex = index1 > index2 || index1 == -1 ? index2 : index1;
            int count = index1 > index2 ? index1 - index2 + 1 : index2 - index1 + 1;

            if (index1 == -1 && index2 == -1)
            {
                count = 0;
            }
            else if (index1 == -1 || index2 == -1)
            {
                count = 1;
            }

            if (count <= 0)
            {
                return new List<TreeViewItem>();
            }

            return itemList.GetRange(startIndex, count);
        }

        /// <summary>
        /// TreeViewItem 노드 클릭시 발생
        /// </summary>
        public event MouseButtonEventHandler Clicked;

        /// <summary>
        /// TreeViewItem IsChecked 변경시 발생
        /// </summary>
        public event DependencyPropertyChangedEventHandler Checked;

        /// <summary>
        /// IsChecked 변경시 호출된다.
        /// </summary>
        /// <param name="d">대상 개체</param>
        /// <param name="e">변경 이벤트</param>
        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var thisPtr = (ObjectTreeViewImpl)d;

            // The handler is invoked with the control itself as sender, not with an owning widget.
            if (thisPtr.Checked != null)
            {
                thisPtr.Checked(d, e);
            }
        }

        /// <summary>
        /// 마우스의 버튼이 눌러지면 호출됩니다.
        /// </summary>
        /// <param name="e">이벤트 아규먼트</param>
        protected override void OnPreviewMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // A press on a Shape or a Grid is ignored, so neither selection nor Clicked runs for
            // it. The expander arrow and empty layout cells are the likely elements of these
            // types, but that depends on the template.
            if (e.OriginalSource is Shape || e.OriginalSource is Grid)
            {
                return;
            }

            // This cast assumes the original source is always a FrameworkElement; a press on a
            // content element such as a text Run would throw here.
            var tvItem = GetTreeViewItemClicked((FrameworkElement)e.OriginalSource);

            if (tvItem != null && this.SelectionMode != SelectionMode.Single)
            {
                this.SelectedItemChangedInternal(tvItem);
            }

            // Clicked is raised in every selection mode, but only when the item is a
            // TreeViewItemImpl and events are not locked; the sender passed on is the owning
            // widget, not the container.
            if (this.IsEventLock == false && tvItem is TreeViewItemImpl)
            {
                var eve = this.Clicked;

                if (eve != null)
                {
                    eve(((TreeViewItemImpl)tvItem).Owner, e);
                }
            }
        }
    }
}
