namespace Talretec.Controls.Native
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// This class represents a menu items container and present it as horizontal list 
    /// </summary>
    [TemplatePart(Name = "PART_ItemsPresenter", Type = typeof(ItemsPresenter))]
    public class MainMenuImpl : Menu, IDisposable
    {
        #region constructor

        /// <summary>
        /// Initializes static members of the <see cref="MainMenuImpl"/> class.
        /// </summary>
        static MainMenuImpl()
        {
            //this illustrates how to get the default 
            //template from generic.xaml
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(MainMenuImpl), 
                new FrameworkPropertyMetadata(typeof(MainMenuImpl)));
        }

        #endregion

        #region IDisposable Members

        private bool disposed;

        /// <summary>
        /// Frees this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }


        /// <summary>
        /// Dispose Resource
        /// </summary>
        /// <param name="disposing">Disposing States</param>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                // Clearing Items detaches the menu items that MenuBarImpl added through its Add
                // and Insert methods.
                Items.Clear();
            }

            disposed = true;
        }

        #endregion
    }


    /// <summary>
    /// MenuBarImpl
    /// </summary>
    [TemplatePart(Name = "PART_QuickSearch", Type = typeof(SearchComboImpl))]
    [TemplatePart(Name = "PART_CloseDoc", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_Fold", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_MenuBar", Type = typeof(Grid))]
    public class MenuBarImpl : Control, IDisposable
    {
        #region Fields

        private MainMenuImpl MainMenuImpl;

        /// <summary>
        /// Fold button
        /// </summary>
        private TitleButtonImpl partFold;

        /// <summary> 
        /// Close document button
        /// </summary>
        private TitleButtonImpl partCloseDoc;

        /// <summary>
        /// quick search textBox
        /// </summary>
        private SearchComboImpl partQuickSearch;

        /// <summary>
        /// menu Bar
        /// </summary>
        private Grid partMenuBar;

        /// <summary>
        /// about Control Peer
        /// </summary>
        private AutomationPeer automationPeer;

        /// <summary>
        /// searchText Changed event handler
        /// </summary>
        private StringEventHandler searchTextChanged;

        /// <summary>
        /// ToolBoxPopup Closed Event handler
        /// </summary>
        private EventHandler toolBoxPopupClosed;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// FrameWindowImpl Property
        /// </summary>
        public static readonly DependencyProperty FrameWindowImplProperty = DependencyProperty.Register(
            "FrameWindowImpl", 
            typeof(Talretec.Controls.Native.FrameWindowImpl), 
            typeof(Talretec.Controls.Native.MenuBarImpl), 
            new PropertyMetadata(null));

        /// <summary>
        /// SearchVisibility Property
        /// </summary>
        public static readonly DependencyProperty SearchVisibilityProperty = DependencyProperty.Register(
            "SearchVisibility", 
            typeof(Visibility), 
            typeof(MenuBarImpl), 
            new PropertyMetadata(Visibility.Visible));
        
        /// <summary>
        /// FoldVisibility Property
        /// </summary>
        public static readonly DependencyProperty FoldVisibilityProperty = DependencyProperty.Register(
            "FoldVisibility", 
            typeof(Visibility), 
            typeof(MenuBarImpl), 
            new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// CloseDocVisibility Property
        /// </summary>
        public static readonly DependencyProperty CloseDocVisibilityProperty = DependencyProperty.Register(
            "CloseDocVisibility", 
            typeof(Visibility), 
            typeof(MenuBarImpl), 
            new PropertyMetadata(Visibility.Visible));

        #endregion

        #region Constructor 

        /// <summary>
        /// Initializes static members of the Talretec.Controls.Native.MenuBarImpl class.
        /// </summary>        
        static MenuBarImpl()
        {
            //this illustrates how to get the default 
            //template from generic.xaml
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(MenuBarImpl),
                new FrameworkPropertyMetadata(typeof(MenuBarImpl)));
        }


        /// <summary>
        /// Initializes a new instance of the Talretec.Controls.Native.MenuBarImpl class.
        /// </summary>
        /// <param name="engine">Engine</param>
        /// <param name="frameImpl">Parent Window</param>
        public MenuBarImpl(Engine engine, FrameworkElement frameImpl)
        {
            // Engine must be set before the template is applied. OnApplyTemplate reads its
            // FrameSite, StringManager and RecentManager.
            Engine = engine;
            if (frameImpl != null)
            {
                // A frame that is not a FrameWindowImpl makes this null, and the subscriptions
                // below then throw.
                FrameWindowImpl = frameImpl as FrameWindowImpl;

                // These four frame events close the tool popup so it never stays floating away
                // from its placement target.
                FrameWindowImpl.Deactivated += FrameWindowImpl_Deactivated;
                FrameWindowImpl.PreviewMouseDown += FrameWindowImpl_PreviewMouseDown;
                FrameWindowImpl.SizeChanged += FrameWindowImpl_SizeChanged;
                FrameWindowImpl.LocationChanged += FrameWindowImpl_LocationChanged;
            }

            MainMenuImpl = new MainMenuImpl();
            // The search events start unlocked; UpdateQuickSearch sets the lock only while it
            // refills the list.
            IsEventLock = false;
        }

        private void FrameWindowImpl_LocationChanged(object sender, EventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        private void FrameWindowImpl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A mouse press whose source is the menu bar itself leaves the popup open. A press on
            // any other element closes it.
            if(!(e.Source is MenuBarImpl) && ToolBoxPopup != null)
           {
               ToolBoxPopup.IsOpen = false;
           }
        }

        private void FrameWindowImpl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        private void FrameWindowImpl_Deactivated(object sender, EventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        #endregion        

        #region Properties

        /// <summary>
        /// Engine Class
        /// </summary>
        private Engine Engine { get; set; }
         
        /// <summary>
        /// 维护控件
        /// </summary>
        public SearchComboImpl PartQuickSearchSite
        {
            get { return partQuickSearch; }
        }

        /// <summary>
        /// Panel Scroll Class
        /// </summary>
        public PanelScroll PanelScroll { get; set; }

        /// <summary>
        /// MenuBar Item Collection
        /// </summary>
        public ItemCollection Items
        {
            get
            {
                // Items comes from the inner menu created in the constructor, so it is available
                // before the template is applied.
                return MainMenuImpl.Items;
            }            
        }

        /// <summary>
        /// Gets or sets Parent Window. 
        /// </summary>
        /// <value>The FrameWindowImpl.</value>
        public FrameWindowImpl FrameWindowImpl
        {
            get { return (FrameWindowImpl)GetValue(FrameWindowImplProperty); }
            set { SetValue(FrameWindowImplProperty, value); }
        }

        /// <summary>
        /// Gets or sets <see cref="SearchVisibility"/>.<br/>
        /// this controls visibility of the Search Combo
        /// </summary>
        public Visibility SearchVisibility
        {
            get { return (Visibility)GetValue(SearchVisibilityProperty); }
            set { SetValue(SearchVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets <see cref="FoldVisibility"/>.<br/>
        /// this controls visibility of the Fold Button
        /// </summary>
        public Visibility FoldVisibility
        {
            get { return (Visibility)GetValue(FoldVisibilityProperty); }
            set { SetValue(FoldVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets <see cref="CloseDocVisibility"/>.<br/>
        /// this controls visibility of the CloseDoc Button
        /// </summary>
        public Visibility CloseDocVisibility
        {
            get { return (Visibility)GetValue(CloseDocVisibilityProperty); }
            set { SetValue(CloseDocVisibilityProperty, value); }
        }
        

        /// <summary>
        /// Gets or sets ContextMenu Show Flag value.<br/> 
        /// this indicate Show ContextMenu state. 
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Show contextMenu]; otherwise, <c>false</c>.
        /// </value>
        public bool IsShowContextMenu { get; set; }

        /// <summary>
        /// Suppresses search text events while the search list is refreshed
        /// </summary>
        private bool IsEventLock { get; set; }

        /// <summary>
        /// 添加扩展功能的自定义弹出框
        /// </summary>
        public ToolBoxPopupImpl ToolBoxPopup { get; set; }
        #endregion

        #region Event

        /// <summary>
        /// helper event 
        /// 原文输入框文字改变
        /// </summary>
        public event StringEventHandler SearchTextChanged
        {
            // Handlers are combined into a private delegate so the search box handler can invoke
            // them directly. The delegate stays null until a handler is added.
            add { searchTextChanged = (StringEventHandler)Delegate.Combine(searchTextChanged, value); }
            remove { searchTextChanged = (StringEventHandler)Delegate.Remove(searchTextChanged, value); }
        }

        /// <summary>
        /// ToolBoxPopup Closed event
        /// </summary>
        public event EventHandler ToolBoxPopupClosed
        {
            add { toolBoxPopupClosed = (EventHandler)Delegate.Combine(toolBoxPopupClosed, value); }
            remove { toolBoxPopupClosed = (EventHandler)Delegate.Remove(toolBoxPopupClosed, value); }
        }


        #endregion

        #region IDisposable Members

        private bool disposed;

        /// <summary>
        /// Frees this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose Resources
        /// </summary>
        /// <param name="disposing"> Disposing State</param>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                // Handlers are detached while the part fields and FrameWindowImpl still hold their
                // references. The fields are cleared only after this call.
                UnregisterEvent();

                Engine = null;
                // FrameWindowImpl is a dependency property, so setting it to null also clears the
                // binding target used by the templated parts.
                FrameWindowImpl = null;

                if (partFold != null)
                {
                    partFold.Dispose();
                    partFold = null;
                }
                if (partCloseDoc != null)
                {
                    partCloseDoc.Dispose();
                    partCloseDoc = null;
                }
                if (partQuickSearch != null)
                {
                    partQuickSearch.Dispose();
                    partQuickSearch = null;
                }
                if (PanelScroll != null)
                {
                    PanelScroll.Dispose();
                    PanelScroll = null;
                }
                if (partMenuBar != null)
                {
                    // The grid belongs to the template, so it is only released here, not disposed.
                    partMenuBar = null;
                }

                if (MainMenuImpl != null)
                {
                    MainMenuImpl.Dispose();
                    MainMenuImpl = null;
                }

                if (ToolBoxPopup != null)
                {
                    ToolBoxPopup.Dispose();
                    ToolBoxPopup = null;
                }

                automationPeer = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Unregisters the event.
        /// </summary>
        private void UnregisterEvent()
        {
            if (partFold != null)
            {
                partFold.Click -= partFold_Click;
                partFold.PreviewMouseDown -= partFold_PreviewMouseDown;
            }

            if (partCloseDoc != null)
            {
                partCloseDoc.Click -= partCloseDoc_Click;
                partCloseDoc.PreviewMouseDown -= partCloseDoc_PreviewMouseDown;
            }

            if (partQuickSearch != null)
            {
                partQuickSearch.Commanding -= partQuickSearch_Commanding;
                partQuickSearch.PreviewMouseDown -= partQuickSearch_PreviewMouseDown;
            }

            if (partMenuBar != null)
            {
                partMenuBar.SizeChanged -= partMenuBar_SizeChanged;
            }

            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.Closed -= ToolBoxPopup_Closed;
            }

            if (FrameWindowImpl != null)
            {
                FrameWindowImpl.Deactivated -= FrameWindowImpl_Deactivated;
                FrameWindowImpl.PreviewMouseDown -= FrameWindowImpl_PreviewMouseDown;
                FrameWindowImpl.SizeChanged -= FrameWindowImpl_SizeChanged;
                FrameWindowImpl.LocationChanged -= FrameWindowImpl_LocationChanged;
            }

            searchTextChanged = null;
            toolBoxPopupClosed = null;
        }


        #endregion

        /// <summary>
        /// Create peer
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> subclass for this control.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // One peer is cached and reused for the life of the control, until Dispose clears it.
            if (automationPeer == null)
            {
                automationPeer = new MenuBarImplAutomationPeer(this);
            }
            return automationPeer;
        }        

        /// <summary>
        /// Called when [apply template].
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must supply PART_PanelScroll, PART_Fold, PART_CloseDoc,
            // PART_QuickSearch, PART_MenuBar and Popup with the expected types. A missing or
            // mistyped part leaves a null and throws on the next line.
            PanelScroll = GetTemplateChild("PART_PanelScroll") as PanelScroll;
            // The inner menu is hosted inside the scroll panel. That panel is what scrolls the
            // menus when they are wider than the bar.
            PanelScroll.Content = MainMenuImpl;
            PanelScroll.Init(Engine);

            partFold = GetTemplateChild("PART_Fold") as TitleButtonImpl;
            partFold.PreviewMouseDown += partFold_PreviewMouseDown;
            partFold.Click += partFold_Click;
            // When a shortcut is bound to toggling the tool area, it is appended to the tooltip.
            // For example "Ctrl+F1" gives "<label> <Ctrl+F1>".
            var shortcutStr = Engine.FrameSite.GetFirstShortCutString("ToggleToolArea");
            if (shortcutStr!=null)
            {
                partFold.ToolTip = Engine.StringManager.GetString("IDS_ToggleToolBar", false) + " <" + shortcutStr + ">";
            }
            else
            {
                partFold.ToolTip = Engine.StringManager.GetString("IDS_ToggleToolBar", false);
            }

            partCloseDoc = GetTemplateChild("PART_CloseDoc") as TitleButtonImpl;
            partCloseDoc.Click += partCloseDoc_Click;
            partCloseDoc.ToolTip = Engine.StringManager.GetString("IDS_CloseDocument", false);
            partCloseDoc.PreviewMouseDown += partCloseDoc_PreviewMouseDown;

            partQuickSearch = GetTemplateChild("PART_QuickSearch") as SearchComboImpl;
            partQuickSearch.Commanding += partQuickSearch_Commanding;
            partQuickSearch.PreviewMouseDown += partQuickSearch_PreviewMouseDown;
            partQuickSearch.Engine = Engine;
            // Engine must be assigned to the search box before the list is filled.
            UpdateQuickSearch();

            // 获取当前工具栏显示状态
            bool showToolArea = true;
            
            // The saved tool area state is applied only outside full screen. In full screen the
            // panel stays as it is.
            showToolArea = Engine.RecentManager.GetToolBoxPanelVisibility();
            // 全屏的时候先隐藏工具栏
            if (FrameWindowImpl != null && !FrameWindowImpl.IsFullScreen)
                FrameWindowImpl.ShowToolBoxPanel(showToolArea);

            partMenuBar = GetTemplateChild("PART_MenuBar") as Grid;
            partMenuBar.SizeChanged += partMenuBar_SizeChanged;

            ToolBoxPopup = GetTemplateChild("Popup") as ToolBoxPopupImpl;
            ToolBoxPopup.Closed += ToolBoxPopup_Closed;
            // The popup is placed relative to this menu bar. The frame move and resize handlers
            // close it because it does not follow the bar.
            ToolBoxPopup.PlacementTarget = this;
        }

        /// <summary>
        /// 点击菜单栏工具里面的按钮关闭ToolBoxPopup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void partFold_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if(ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// 点击菜单栏工具里面的按钮关闭ToolBoxPopup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void partCloseDoc_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }
        
        /// <summary>
        /// 点击菜单栏工具里面的按钮关闭ToolBoxPopup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void partQuickSearch_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// ToolBoxPopup Closed Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolBoxPopup_Closed(object sender, EventArgs e)
        {
            if(toolBoxPopupClosed != null)
            {
                toolBoxPopupClosed(this, e);
            }
        }

        /// <summary>
        /// Folds the button_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void partFold_Click(object sender, RoutedEventArgs e)
        {
            if (FrameWindowImpl != null)
                FrameWindowImpl.ToggleToolPanel();
        }

        /// <summary>
        /// Close button click eventHandler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void partCloseDoc_Click(object sender, RoutedEventArgs e)
        {
            if (FrameWindowImpl != null)
                FrameWindowImpl.DocumentClose();
        }

        /// <summary>
        /// Handles the quick search text changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void partQuickSearch_Commanding(object sender, String e)
        {
            // Empty text and refreshes made by UpdateQuickSearch are ignored. Without subscribers
            // the text is not recorded in the recent list either.
            if (!IsEventLock && searchTextChanged != null && !string.IsNullOrEmpty(e))
            {
                // 在查询表中添加
                Engine.RecentManager.AddQuickSearch(e);
                // 刷新查询表
                UpdateQuickSearch();
                // 快速搜索

                searchTextChanged(this, e);
            }
        }        

        /// <summary>
        /// MenuBar width changed event handler: 考虑是否展开和serach是否显示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void partMenuBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // 快速搜索条折叠情况
            if (this.SearchVisibility == Visibility.Visible && partQuickSearch != null && PanelScroll != null)
            {
                // The two thresholds differ by the search box width plus 5. This gap keeps the box
                // from toggling back and forth near one width. For example, with content needing
                // 400 and a box 150 wide, it hides at 400 or less and shows again only above 555.
                if(partQuickSearch.Visibility == Visibility.Visible &&
                    PanelScroll.ActualWidth <= PanelScrollContentSize())
                {
                    partQuickSearch.Visibility = Visibility.Collapsed;
                }else if(partQuickSearch.Visibility == Visibility.Collapsed &&
                    (PanelScroll.ActualWidth > PanelScrollContentSize() + partQuickSearch.Width + 5))
                {
                    partQuickSearch.Visibility = Visibility.Visible;
                }
            }          
        }

        /// <summary>
        /// PanelScroll显示菜单内容所需要的宽度
        /// </summary>
        /// <returns>宽度</returns>
        private double PanelScrollContentSize()
        {
            if(PanelScroll !=null)
            {
                // The needed width is the menu extent, plus the right scroll button, plus a margin
                // of 25. For example, an extent of 300 and a button of 16 give 341.
                return PanelScroll.GetExtentWidth() + PanelScroll.GetButtonWidth(ScrollButtonType.Right) + 25;
            }
            // Without a scroll panel the menus are treated as needing no width.
            return 0;
        }

        /// <summary>
        /// Called when a ContextMenu on this element is opened
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // Marking the event handled suppresses the context menu. It opens only when
            // IsShowContextMenu is true.
            e.Handled = !IsShowContextMenu;
        }

        /// <summary>
        /// 更新最近查询列表
        /// </summary>
        private void UpdateQuickSearch()
        {
            List<string> list = Engine.RecentManager.GetQuickSearchs();
            // The lock stops the ItemsSource and SelectedIndex changes from being taken as a new
            // search. Without it, refreshing the list could add an entry and search again in a
            // loop.
            IsEventLock = true;
            DataSource sources = new DataSource(Engine);

            foreach (string content in list)
            {
                sources.Add(new Data(content, null, null));
            }

            partQuickSearch.ItemsSource = sources;
            // Index 0 selects the newest stored search. If the list is empty, nothing is selected.
            partQuickSearch.SelectedIndex = 0;
            IsEventLock = false;
        }

        /// <summary>
        /// 添加菜单
        /// </summary>
        /// <param name="item">子菜单项</param>
        public void Add(MenuItemBaseImpl item)
        {
            Items.Add(item);
        }
        /// <summary>
        /// 插入菜单
        /// </summary>
        /// <param name="index">菜单索引</param>
        /// <param name="item">子菜单项</param>
        public void Insert(int index, MenuItemBaseImpl item)
        {
            Items.Insert(index, item);
        }

        /// <summary>
        /// 移除菜单
        /// </summary>
        /// <param name="item">子菜单项</param>
        public void Remove(MenuItemBaseImpl item)
        {
            Items.Remove(item);
        }
        /// <summary>
        /// 菜单栏快捷查询获得焦点
        /// </summary>
        public void MoveFocusQuickSearchEdit()
        {
            partQuickSearch.SelectAll();
        }
    }
}
