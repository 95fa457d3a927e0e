namespace Talretec.Controls.Native
{
    using Talretec.Controls.Widgets;
    using Talretec.Util;
    using System;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Input;
    using TreeViewItem = System.Windows.Controls.TreeViewItem;
    using Image = Talretec.Controls.Image;

    /// <summary>
    /// TreeViewItem의 구현
    /// </summary>
    public class TreeViewItemImpl : TreeViewItem, IDisposable, IEventLocker
    {
        /// <summary>
        /// partEditBox is bound only for the Editable style; for every other style it stays null.
        /// </summary>
        private TextBox partEditBox;
        private TextBlock partCaption;
        private Widgets.TreeViewItem owner;
        private bool isClicked;
        private bool mustShowEditor = false;
        private AutomationPeer automationPeer;
        private bool disposed;

        /// <summary>
        /// Caption Property
        /// </summary>
        /// <value>The caption.</value>
        public static readonly DependencyProperty CaptionProperty;

        /// <summary>
        /// 캡션 속성을 설정하거나 얻어옵니다
        /// </summary>
        /// <value>The caption.</value>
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
        /// 보여지는 이미지
        /// </summary>
        public static readonly DependencyProperty ImageProperty;

        /// <summary>
        /// 보여지는 이미지
        /// </summary>
        /// <value>The image.</value>
        public Image Image
        {
            get
            {
                return (Image)this.GetValue(ImageProperty);
            }

            set
            {
                // The setter works only when the value actually changes, so assigning the same
                // image again neither disposes it nor raises its RefCount.
                if (this.Image != value)
                {
                    if (this.Image != null) // 기존 이미지 리소스는 해제한다.
                    {
                        // The old image is disposed before it is replaced, which balances the
                        // RefCount increment taken when it was assigned.
                        this.Image.Dispose();
                    }

                    this.SetValue(ImageProperty, value);
                    if (value != null)
                    {
                        // Every item that holds an image adds one to its RefCount, so an image
                        // shared by several items is counted once for each holder.
                        value.RefCount = value.RefCount + 1;
                    }
                }
            }
        }

        /// <summary>
        /// 이미지 Visible
        /// </summary>
        public static readonly DependencyProperty ImageOpacityProperty;

        /// <summary>
        /// 보여지는 이미지의 가시성
        /// </summary>
        /// <value>The image opacity.</value>
        public bool ImageOpacity
        {
            get
            {
                return (bool)this.GetValue(ImageOpacityProperty);
            }

            set
            {
                this.SetValue(ImageOpacityProperty, value);
            }
        }

        /// <summary>
        /// 선택될 때 보여질 이미지
        /// </summary>
        public static readonly DependencyProperty SelectedImageProperty;

        /// <summary>
        /// 선택될 때 보여질 이미지
        /// </summary>
        /// <value>The selected image.</value>
        public Image SelectedImage
        {
            get
            {
                return (Image)this.GetValue(SelectedImageProperty);
            }

            set
            {
                // Like Image, this setter works only when the value actually changes, so assigning
                // the current SelectedImage again neither disposes it nor raises its RefCount.
                if (this.SelectedImage != value)
                {
                    if (this.SelectedImage != null) // 기존 이미지 리소스는 해제한다.
                    {
                        this.SelectedImage.Dispose();
                    }

                    this.SetValue(SelectedImageProperty, value);
                    if (value != null)
                    {
                        value.RefCount = value.RefCount + 1;
                    }
                }
            }
        }

        /// <summary>
        /// ItemsCount
        /// </summary>
        public static readonly DependencyProperty ItemsCountProperty;

        /// <summary>
        /// 자식 노드의 표시를 넣기 위한 프로퍼티
        /// </summary>
        /// <value><c>true</c> if [items count]; otherwise, <c>false</c>.</value>
        public bool ItemsCount
        {
            get
            {
                return (bool)this.GetValue(ItemsCountProperty);
            }

            set
            {
                this.SetValue(ItemsCountProperty, value);
            }
        }

        /// <summary>
        /// TreeViewItemStyle
        /// </summary>
        public static readonly DependencyProperty TreeViewItemStyleProperty;

        /// <summary>
        /// 스타일
        /// </summary>
        /// <value>The style.</value>
        public TreeViewItemStyle TreeViewItemStyle
        {
            get
            {
                return (TreeViewItemStyle)this.GetValue(TreeViewItemStyleProperty);
            }

            set
            {
                this.SetValue(TreeViewItemStyleProperty, value);

                // A group header is always expanded when this style is set, so its children are
                // visible from the start.
                if (value == TreeViewItemStyle.GroupHeader)
                {
                    this.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// IsChecked
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty;

        /// <summary>
        /// IsChecked
        /// </summary>
        /// <value>The is checked.</value>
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
        /// TreeViewItemGroup 이 설정됨.
        /// </summary>
        public static readonly DependencyProperty GroupProperty;

        /// <summary>
        /// TreeViewItemGroup
        /// </summary>
        /// <value>The group.</value>
        public string Group
        {
            get
            {
                return (string)this.GetValue(GroupProperty);
            }

            set
            {
                this.SetValue(GroupProperty, value);
            }
        }

        /// <summary>
        /// TreeViewItemEmpty Text 설정됨.
        /// </summary>
        public static readonly DependencyProperty EmptyTextProperty;

        /// <summary>
        /// 텍스트가 비어있을 경우 대체 문자열
        /// </summary>
        /// <value>The empty text.</value>
        public string EmptyText
        {
            get
            {
                return (string)this.GetValue(EmptyTextProperty);
            }

            set
            {
                this.SetValue(EmptyTextProperty, value);
            }
        }

        /// <summary>
        /// 이 TreeViewItemImpl을 참조하는 TreeViewItem
        /// </summary>
        public Widgets.TreeViewItem Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        /// <summary>
        /// 이벤트가 일어난다.
        /// </summary>
        public event DependencyPropertyChangedEventHandler Commanding;

        /// <summary>
        /// 캡션이 변경됨.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var widget = (TreeViewItemImpl)d;
            widget.OnCommanding(e);
        }

        /// <summary>
        /// IsChecked가 변경됨.
        /// </summary>
        /// <param name="d">대상 개체</param>
        /// <param name="e">변경 이벤트</param>
        private static void OnCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var thisPtr = (TreeViewItemImpl)d;
            thisPtr.OnCommanding(e);
        }

        /// <summary>
        /// Command 처리
        /// </summary>
        /// <param name="e">이벤트 인자</param>
        public void OnCommanding(DependencyPropertyChangedEventArgs e)
        {
            if (this.Commanding != null)
            {
                this.Commanding(this, e);
            }
        }

        /// <summary>
        /// TreeViewItemImpl _initialize class_.
        /// </summary>
        static TreeViewItemImpl()
        {
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(TreeViewItemImpl), new PropertyMetadata(null, new PropertyChangedCallback(TreeViewItemImpl.OnCaptionChanged)));
            ImageProperty = DependencyProperty.Register("Image", typeof(Image), typeof(TreeViewItemImpl), new PropertyMetadata(null));
            ImageOpacityProperty = DependencyProperty.Register("ImageOpacity", typeof(bool), typeof(TreeViewItemImpl), new PropertyMetadata(false));
            SelectedImageProperty = DependencyProperty.Register("SelectedImage", typeof(Image), typeof(TreeViewItemImpl), new PropertyMetadata(null));
            ItemsCountProperty = DependencyProperty.Register("ItemsCount", typeof(bool), typeof(TreeViewItemImpl), new PropertyMetadata(false));
            TreeViewItemStyleProperty = DependencyProperty.Register("TreeViewItemStyle", typeof(TreeViewItemStyle), typeof(TreeViewItemImpl), new PropertyMetadata(TreeViewItemStyle.TextOnly));
            IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(TreeViewItemImpl), new PropertyMetadata(null, new PropertyChangedCallback(OnCheckedChanged)));
            GroupProperty = DependencyProperty.Register("Group", typeof(string), typeof(TreeViewItemImpl), new PropertyMetadata(null));
            // EmptyText defaults to an empty string while Group defaults to null. The constructor
            // that takes an owner then sets Group to "a".
            EmptyTextProperty = DependencyProperty.Register("EmptyText", typeof(string), typeof(TreeViewItemImpl), new PropertyMetadata(""));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeViewItemImpl), new FrameworkPropertyMetadata(typeof(TreeViewItemImpl)));
        }

        /// <summary> 
        /// Initializes a new instance of the <see cref="TreeViewItemImpl"/> class.
        /// </summary>
        /// <param name="owner">TreeViewItem</param>
        public TreeViewItemImpl(Widgets.TreeViewItem owner)
        {
            this.owner = owner;
            // Only this constructor sets Group. The parameterless constructor leaves Group null,
            // and it is also the only one that subscribes to Selected.
            this.Group = "a";
        }

        /// <summary>
        /// Items의 내용이 변경됐을 때.
        /// </summary>
        /// <param name="e">NotifyCollectionChangedEventArgs</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // The foreach casts every child to TreeViewItemImpl, so adding a child of any other
            // type throws here. ItemsCount is flipped on each child rather than set, so it toggles
            // on every change, which lets the template react each time whatever the value.
            foreach (TreeViewItemImpl item in this.Items)
            {
                item.ItemsCount = !item.ItemsCount;
            }
            // The change is passed up to the owning TreeViewImpl through its OnItemsChanged. If
            // the chain of parents ends at something other than a TreeViewImpl, nothing is
            // notified.
            FindRoot(this);
        }

        /// <summary>
        /// 형제들을 찾는다.
        /// </summary>
        /// <param name="item">item</param>
        public void FindRoot(TreeViewItemImpl item)
        {
            if (item.Parent != null && item.Parent is TreeViewItemImpl)
            {
                FindRoot((TreeViewItemImpl)item.Parent);
            }
            else if (item.Parent is TreeViewImpl)
            {
                ((TreeViewImpl)item.Parent).OnItemsChanged();
            }
        }

        /// <summary>
        /// OnApplyTemplate .
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.partCaption = this.GetTemplateChild("Caption") as TextBlock;
            if (this.TreeViewItemStyle == TreeViewItemStyle.CheckableTextOnly)
            {
                // The space-bar checking handler is attached only for CheckableTextOnly. The style
                // has to be set before the template is applied, because a later change does not
                // attach it.
                this.KeyDown += new KeyEventHandler(this.TreeViewItemImpl_KeyDown);
            }

            if (this.TreeViewItemStyle == TreeViewItemStyle.Editable)
            {
                if (this.partCaption != null)
                {
                    this.partCaption.MouseDown += new MouseButtonEventHandler(this.partCaption_MouseDown);
                    this.partCaption.MouseLeftButtonUp += new MouseButtonEventHandler(this.partCaption_MouseLeftButtonUp);
                }

                // The Editable template must contain PART_EditBox as a TextBox; otherwise the
                // subscriptions on the next lines throw.
                this.partEditBox = this.GetTemplateChild("PART_EditBox") as TextBox;
                this.partEditBox.LostFocus += new RoutedEventHandler(this.partEditBox_LostFocus);
                this.partEditBox.KeyDown += new KeyEventHandler(this.partEditBox_KeyDown);
                this.partEditBox.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(this.partEditBox_LostKeyboardFocus);

                // ShowEditor may be called before the template exists, and mustShowEditor holds
                // that request until the edit box is available.
                if (this.mustShowEditor)
                {
                    this.ShowEditor();
                }
            }

            // This subscription is added every time the template is applied, so the same handler
            // can end up attached more than once.
            this.RequestBringIntoView += new RequestBringIntoViewEventHandler(this.TreeViewItemImpl_RequestBringIntoView);
        }

        /// <summary>
        /// 캡션 MouseDown시
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void partCaption_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // isClicked records whether the item was already selected when it was pressed, so only
            // a second click on a selected item opens the editor on button up.
            if (IsSelected)
            {
                this.isClicked = true;
            }
            else
            {
                this.isClicked = false;
            }
        }

        /// <summary>
        /// KeyDown시 EdtBox인 경우 반영
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void partEditBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the text and hides the box. Focus stays in it, so the lost-focus
            // handlers will commit the same text again later.
            if (e.Key == Key.Return)
            {
                this.Caption = this.partEditBox.Text;
                this.partEditBox.Visibility = System.Windows.Visibility.Hidden;
                this.isClicked = false;
            }
        }

        /// <summary>
        /// 캡션 MouseLeftButtonUp시
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void partCaption_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click with Ctrl or Shift held belongs to multi-selection and never opens the
            // editor.
            if (this.isClicked && !KeyUtil.IsCtrlPressed && !KeyUtil.IsShiftPressed)
            {
                ShowEditor();
            }
        }

        /// <summary>
        /// LostFocus시.. Hide
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void partEditBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The edited text is written back whenever focus leaves the box; there is no separate
            // cancel path.
            this.Caption = this.partEditBox.Text;
            this.partEditBox.Visibility = System.Windows.Visibility.Hidden;
            this.isClicked = false;
            e.Handled = true;
        }

        /// <summary>
        /// KeyboardFocus를 잃어버릴 때, 텍스트 변경 반영 & EditBox Hide
        /// </summary>
        private void partEditBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.Caption = this.partEditBox.Text;
            this.partEditBox.Visibility = System.Windows.Visibility.Hidden;
            this.isClicked = false;
        }

        /// <summary>
        /// 스크롤돼는 걸 막는다.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RequestBringIntoViewEventArgs"/> instance containing the event data.</param>
        private void TreeViewItemImpl_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marking the request handled stops the surrounding ScrollViewer from scrolling to
            // this item when it gains focus or is selected.
            e.Handled = true;
        }

        /// <summary>
        /// 스페이스바로도 체크 되게(TreeViewItemIsCheckableOnly일 경우)
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void TreeViewItemImpl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                // Space only switches between true and false; a null, or indeterminate, state is
                // left unchanged.
                if (this.IsChecked != null)
                {
                    this.IsChecked = this.IsChecked == null ? (bool?)null : !(bool)this.IsChecked;
                }
            }
        }

        public TreeViewItemImpl()
            : base()
        {
            this.Selected += this.TreeViewItemImpl_Selected;
        }

        private void TreeViewItemImpl_Selected(object sender, RoutedEventArgs e)
        {
            // Selected is a routed event, so OriginalSource can be a descendant item; that item's
            // ancestors are expanded so it becomes visible.
            TreeViewItemImpl parentItem = e.OriginalSource as TreeViewItemImpl;
            if (parentItem != null)
            {
                this.ParentExpand(parentItem);
            }
        }

        /// <summary>
        /// 조상들을 찾는다.
        /// </summary>
        /// <param name="item">부모를 찾을 TreeViewItemImpl</param>
        public void ParentExpand(TreeViewItemImpl item)
        {
            // Recursion walks the logical parents and stops at the first parent that is not a
            // TreeViewItemImpl.
            if (item.Parent != null && item.Parent is TreeViewItemImpl)
            {
                ((TreeViewItemImpl)item.Parent).IsExpanded = true;
                this.ParentExpand((TreeViewItemImpl)item.Parent);
            }
        }

        /// <summary>
        /// ShowEditor
        /// </summary>
        public void ShowEditor()
        {
            if (this.partEditBox == null)
            {
                this.mustShowEditor = true;
                return;
            }

            this.isClicked = true;
            this.partEditBox.Visibility = System.Windows.Visibility.Visible;
            this.partEditBox.Focus();
            // The caret is placed at the end of the text with nothing selected, so typing adds to
            // the caption rather than replacing it.
            this.partEditBox.Select(this.partEditBox.Text.Length, 0);
            this.mustShowEditor = false;
        }

        /// <summary>
        /// 4가지 조건일 경우 true 반환
        /// </summary>
        /// <returns>True or False</returns>
        public bool IsEditing()
        {
            // partEditBox is dereferenced only after the Editable check, which is the only style
            // that assigns it.
            if (this.TreeViewItemStyle == TreeViewItemStyle.Editable && this.IsKeyboardFocusWithin && this.isClicked && this.partEditBox.Visibility == System.Windows.Visibility.Visible)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 자원을 해제합니다.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 자원을 해제합니다.
        /// </summary>
        /// <param name="disposing">finalizer 에서 호출되었는지 Dispose 에서 호출되었는지의 여부</param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();

                // The event lock stays on while the properties are cleared, and is released before
                // the peer reference is dropped.
                this.IsEventLock = true;
                this.Caption = null;
                this.partCaption = null;
                this.partEditBox = null;
                // Setting Image and SelectedImage to null goes through their setters, which
                // dispose the images the item currently holds.
                this.Image = null;
                this.SelectedImage = null;
                this.EmptyText = null;
                this.IsChecked = null;
                this.Group = null;
                this.owner = null;
                this.IsEventLock = false;
                this.automationPeer = null;
            }

            this.disposed = true;
        }

        /// <summary>
        /// 이벤트를 등록 해지합니다
        /// </summary>
        private void UnregisterEvent()
        {
            // A handler that was never attached is simply ignored when removed, so this is
            // harmless for styles that skipped these subscriptions.
            this.KeyDown -= new KeyEventHandler(this.TreeViewItemImpl_KeyDown);
            this.RequestBringIntoView -= new RequestBringIntoViewEventHandler(this.TreeViewItemImpl_RequestBringIntoView);

            this.Selected -= this.TreeViewItemImpl_Selected;

            if (this.partCaption != null)
            {
                this.partCaption.MouseDown -= new MouseButtonEventHandler(this.partCaption_MouseDown);
                this.partCaption.MouseLeftButtonUp -= new MouseButtonEventHandler(this.partCaption_MouseLeftButtonUp);
            }

            if (this.partEditBox != null)
            {
                this.partEditBox.LostFocus -= new RoutedEventHandler(this.partEditBox_LostFocus);
                this.partEditBox.KeyDown -= new KeyEventHandler(this.partEditBox_KeyDown);
                this.partEditBox.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(this.partEditBox_LostKeyboardFocus);
            }

            this.Commanding = null;
        }

        /// <summary>
        /// TreeViewItem automation peer를 가져옵니다.
        /// </summary>
        /// <returns>automation peer 인스턴스</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
            {
                this.automationPeer = new TreeViewItemImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        /// <summary>
        /// EventLock 인터페이스를 반환합니다.
        /// </summary>
        public bool IsEventLock { get; set; }
    }
}
