/*
 * Hosts the sheet area of a workbook window: a strip of sheet tabs with navigation, goto and add
 * buttons, up to four spreadsheet panes laid out in a two by two grid by row and column splitters,
 * and the scroll bars that drive those panes. UpdateSheetTab reads sheet count, names, colors,
 * visibility, selection and the active index from DocProxy and copies them onto HclSheetTabItem
 * children. It then reapplies remembered per-sheet splits and the scroll-bar layout. Mouse,
 * keyboard, drag-and-drop and splitter events flow the other way, into DocProxy and FrameProxy
 * calls that change the document or the frame's panes. Pane hosts are kept in one dictionary for
 * normal view and one for page layout view, picked by DocProxy.IsPageLayoutViewMode, and the
 * splitter, scroll bar and tab strip parts exist only after OnApplyTemplate has run.
 */
using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Util;
using System.Collections.Generic;
using System.Windows.Documents;
using HclAppModule;
using HclEngineWrapper;
using System.Runtime.CompilerServices;
using Hcl.View;
using Color = System.Windows.Media.Color;

namespace Hcl.Layout
{
    using ScrollBarImpl = Talretec.Controls.Native.ScrollBarImpl;
    using Button = Talretec.Controls.Widgets.Button;
    using List = Talretec.Controls.Widgets.List;
    using Image = System.Windows.Controls.Image;
    using Border = System.Windows.Controls.Border;
    using GridSplitter = System.Windows.Controls.GridSplitter;
    using ScrollBar = System.Windows.Controls.Primitives.ScrollBar;

    /// <summary>
    /// ItemsControl whose Items are HclSheetTabItem tabs, one per sheet in DocProxy order, so an
    /// Items index equals a sheet index throughout this class. Several members cast each item to
    /// HclSheetTabItem, so nothing else should be inserted into Items. It is IDisposable because it
    /// owns view hosts, view scrolls, cursors, timers and the drag adorner.
    /// </summary>
    public class HclSheetTabView : ItemsControl, INativeHostedView, IDisposable
    {
        #region Enums And Variables

        /// <summary>
        /// Remembered split position of one sheet, in view pixels, for the row split (Horizontal)
        /// and the column split (Vertical). A value of -1 means nothing is stored for that
        /// direction. Entries live in sheetSplitInfo and are replayed by RecoverSplitState and by
        /// the size-change handler.
        /// </summary>
        private class SplitRecoverOffset
        {
            public SplitRecoverOffset(int horz = -1, int vert = -1)
            {
                this.Horizontal = horz;
                this.Vertical = vert;
            }
            public int Horizontal { get; set; }
            public int Vertical { get; set; }
        }

        /// <summary>
        /// Split states as returned by FrameProxy.GetSplitStatus. SetPageLayoutView and
        /// RelocationViewHost compare the raw int against these values, so the numbering must match
        /// the frame's numbering.
        /// </summary>
        private enum HCL_SPLIT_VIEW_INFO
        {
            SPLIT_VIEW_NONE = 0,
            SPLIT_VIEW_HORZ = 1,
            SPLIT_VIEW_VERT = 2,
            SPLIT_VIEW_ALL = 3,
            SPLIT_VIEW_MEMO = 4,
        }

        /// <summary>
        /// Set by UpdateSheetTab when the active sheet moved or tabs were appended, and used in the
        /// same call to scroll the tab strip until the active tab is in sight.
        /// </summary>
        private bool updateActiveTabScroll;
        /// <summary>
        /// Distance in device-independent pixels from an edge within which a finished splitter drag
        /// merges the split instead of keeping it. It is also the smallest half-size that a
        /// double-click split accepts.
        /// </summary>
        public const double SplittingSnapSize = 20;

        /// <summary>
        /// Template parts looked up by name in OnApplyTemplate. Each one stays null until then, or
        /// when the template lacks it, and Dispose sets them back to null.
        /// </summary>
        private Grid partMainGrid;
        private Grid partSheetTabGrid;
        private RowDefinition partTopRowDef;
        private RowDefinition partBottomRowDef;
        private RowDefinition partTabRowDef;
        private ColumnDefinition partLeftColumnDef;
        private ColumnDefinition partRightColumnDef;
        private ColumnDefinition partVertScrollRowDef;
        private Border partLeftTabAndScrollBarArea;
        private ColumnDefinition partTabAreaColDef;
        private Border partNaviButtonBorder;
        private ScrollViewer partTabScrollViewer;
        private StackPanel partTabHolderOutPanel;
        private Button partGoto;
        private DocumentTabButtonImpl partFirst;
        private DocumentTabButtonImpl partPrev;
        private DocumentTabButtonImpl partNext;
        private DocumentTabButtonImpl partLast;
        private System.Windows.Controls.Button partAdd;
        private ScrollBarImpl partHorizScrollBar1;
        private ScrollBarImpl partHorizScrollBar2;
        private ScrollBarImpl partVertScrollBar1;
        private ScrollBarImpl partVertScrollBar2;
        private Border partHorizScrollBar1Border;
        private Border partHorizScrollBar2Border;
        private ColumnDefinition partHorizScrollBar1ColDef;
        private ColumnDefinition partHorizScrollSplitterColDef;
        private ColumnDefinition partSheetTabGirdSplitter;
        private GridSplitter partRowSplitter;
        private GridSplitter partColumnSplitter;
        private GridSplitter partCrossSplitter;
        private GridSplitter partTabAreaSplitter;
        private GridSplitter partHorizScrollSplitter;
        private GridSplitter partVertScrollSplitter;
        private Border partRowSplitPreviewLine;
        private Border partColumnSplitPreviewLine;
        private Image partOverlappedImage;
        /// <summary>
        /// Single list reused by the SelectedTabIndexes getter, which clears and refills it on
        /// every read.
        /// </summary>
        private List<int> selectedTabIndexes;
        private TranslateTransform rowSplitPreviewLineTT;
        private TranslateTransform colSplitPreviewLineTT;
        /// <summary>
        /// Scratch value rewritten by each read of ViewAreaSize.
        /// </summary>
        private Size viewAreaSize;
        /// <summary>
        /// Pane host whose SetGrid call came before the main grid existed. OnApplyTemplate adds it
        /// to the grid and clears this field. Only the latest such host is held.
        /// </summary>
        private Hcl.View.HclViewHost viewHost;
        /// <summary>
        /// Split offsets to restore, keyed by sheet index. SetSplitInfoAt removes an entry once
        /// both of its directions are -1.
        /// </summary>
        private Dictionary<int, SplitRecoverOffset> sheetSplitInfo;

        private bool disposed;
        /// <summary>
        /// Drag cursors loaded from the skin cursor folder in the constructor. A missing file
        /// leaves its field null.
        /// </summary>
        private Cursor copyDocCursor;
        private Cursor copyDocsCursor;
        private Cursor moveDocCursor;
        private Cursor moveDocsCursor;
        private Cursor prohibitedCursor;
        private TabDragFeedbackAdorner dragFeedbackAdorner;
        /// <summary>
        /// Throttles automatic tab-strip scrolling during a drag. OnDragOver scrolls only while
        /// this timer is stopped and then starts it. Its Elapsed handler stops it 300 ms later,
        /// which allows at most one scroll step per period.
        /// </summary>
        private System.Timers.Timer dragScrollingTimer;
        /// <summary>
        /// Started by a mouse-down on a tab. When it fires 200 ms later it sets IsValidCopyMove,
        /// which TabHolder_PreviewMouseMove requires before a tab drag can begin, so a quick click
        /// never starts a drag.
        /// </summary>
        private System.Timers.Timer delayScrollingTimer;
        /// <summary>
        /// Visibility switches for the tab strip and the two scroll-bar bands. Their property
        /// setters relayout those bands at once.
        /// </summary>
        private bool enableTabArea = true;
        private bool visibleHorizScrollBar = true;
        private bool visibleVertScrollBar = true;
        /// <summary>
        /// True between a left press on a tab and its release or an Escape during the drag.
        /// TabHolder_PreviewMouseMove checks it before starting a drag.
        /// </summary>
        private bool isMouseDown = false;
        /// <summary>
        /// Tab strip horizontal offset recorded by ScrollChanged and ScrollToActivatedTab. It is
        /// reapplied when the strip resizes or a tab is appended, so those changes do not make the
        /// strip jump.
        /// </summary>
        private double lastHorizOffset = 0;

        /// <summary>
        /// Pane hosts for normal view, keyed by grid position. HclPageLayoutViews holds the page
        /// layout hosts. GetView, RemoveView and EnableNativeViews choose between the two by
        /// DocProxy.IsPageLayoutViewMode.
        /// </summary>
        private Dictionary<Talretec.Controls.Views.DocumentTabItem.ViewPos, FrameworkElement> nativeViews = new Dictionary<Talretec.Controls.Views.DocumentTabItem.ViewPos, FrameworkElement>();
        private Dictionary<Talretec.Controls.Views.DocumentTabItem.ViewPos, FrameworkElement> HclPageLayoutViews = new Dictionary<Talretec.Controls.Views.DocumentTabItem.ViewPos, FrameworkElement>();
        /// <summary>
        /// One HclViewScroll per position, created on first request by GetViewScroll. The normal
        /// and page layout hosts at a position share the same one.
        /// </summary>
        private Dictionary<Talretec.Controls.Views.DocumentTabItem.ViewPos, HclViewScroll> viewScrolls = new Dictionary<Talretec.Controls.Views.DocumentTabItem.ViewPos, HclViewScroll>();
        /// <summary>
        /// Tracks whether the panes are shown or replaced by the captured image, so repeated
        /// EnableNativeViews calls with the same value do nothing.
        /// </summary>
        private bool isEnableNativeViews = true;
        private ToolTip scrollToolTip = new ToolTip();
        /// <summary>
        /// Whether the next Loaded event requests focus for the main view; FocusOnLoaded can turn
        /// it off for one load.
        /// </summary>
        private bool isFocusOnLoaded = true;
        /// <summary>
        /// Tab index a drop would insert at, set by OnDragOver. It is -1 while no target has been
        /// found since the drag started.
        /// </summary>
        private int dropTargetIndex = -1;
        /// <summary>
        /// Last measured width of the tab area column, reused as its star weight when the tab area
        /// is shown again. It starts at 1, so an area that was never measured gets weight 1.
        /// </summary>
        private double tabAreaWidth = 1;
        #endregion

        #region PublicFunctions

        /// <summary>
        /// Runs a first sync with the document and returns the control itself, so the caller can
        /// place it in its layout.
        /// </summary>
        public FrameworkElement InitSheetTab()
        {
            UpdateSheetTab();
            return this;
        }

        /// <summary>
        /// Brings the tab strip in line with DocProxy: tab count, names, visibility, activation,
        /// selection and colors. It then updates overlap order, the scroll-bar ratio, remembered
        /// splits and scroll-splitter visibility. It returns at once when the frame or its document
        /// proxy is absent. Tabs are only appended or removed at the end, so a sheet inserted or
        /// deleted in the middle shows up through rewritten captions of the visible tabs.
        /// </summary>
        public void UpdateSheetTab()
        {
            if (DocProxy == null)
            {
                return;
            }

            int NumberOfSheets = DocProxy.GetSheets();
            int NumberOfTabs = Items.Count;
            int active = DocProxy.GetActiveSheet();

            // Flow direction follows the active sheet and is set before any tab is touched, so
            // SetFlowDirection on each tab below sees the new direction.
            this.SwitchDirection = DocProxy.IsSheetDirectionRTL(active);

            // An active sheet that differs from the tab marked active means the strip must scroll
            // to the new one once the tabs are updated.
            if (active != ActiveTabIndex)
            {
                this.UpdateActiveTabScroll = true;
            }
            // Missing tabs are appended with the names of the sheets at their indexes. Appending
            // also requests a scroll to the active tab, because the strip's extent has changed.
            if (NumberOfTabs < NumberOfSheets)
            {
                this.UpdateActiveTabScroll = true;
                while (NumberOfTabs < NumberOfSheets)
                {
                    AddTab(DocProxy.GetSheetName(NumberOfTabs));
                    NumberOfTabs++;
                }
            }
            else
            {
                // Surplus tabs are removed from the end. With 5 tabs and 3 sheets the test sees 5
                // and then 4, removing indexes 4 and 3, and stops when the count reaches 3.
                while (NumberOfTabs-- > NumberOfSheets)
                {
                    RemoveTab(NumberOfTabs);
                }
            }

            for (int index = 0; index < NumberOfSheets; index++)
            {
                // A null cast result means the item is not a sheet tab, so it is skipped.
                HclSheetTabItem item = Items[index] as HclSheetTabItem;
                if (item == null)
                {
                    continue;
                }

                // Hidden sheets keep a collapsed tab so that indexes still line up with sheet
                // numbers. Such a tab is never active, but its selection state is still mirrored
                // from the document.
                if (!DocProxy.IsVisibleSheet(index))
                {
                    item.Visibility = Visibility.Collapsed;
                    item.IsActivated = false;
                    item.IsSelected = DocProxy.IsSelectedSheet(index);
                    continue;
                }

                item.Visibility = Visibility.Visible;
                item.SetFlowDirection();
                item.IsActivated = index == active ? true : false;
                item.IsSelected = DocProxy.IsSelectedSheet(index);
                item.IsSheetAutoColor = DocProxy.IsSheetAutoColor(index);
                item.Caption = DocProxy.GetSheetName(index);
                // Theme brushes looked up by key from the framework; they are rebuilt for each
                // visible tab.
                SolidColorBrush stBlack = new SolidColorBrush(((Talretec.Controls.Framework)HclApp.Framework).GetColor("No5"));
                SolidColorBrush stWhite = new SolidColorBrush(((Talretec.Controls.Framework)HclApp.Framework).GetColor("No10"));
                SolidColorBrush transparent = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));

                if (!item.IsSheetAutoColor)
                {
                    // The sheet color integer is split into bytes. On a little-endian machine byte
                    // 0 is the low byte and becomes red, byte 1 green and byte 2 blue, and any
                    // higher byte is ignored. For example 0x00FF8000 gives bytes 00, 80, FF, so
                    // red 0, green 128, blue 255.
                    byte[] tempbyte = BitConverter.GetBytes(DocProxy.GetSheetColor(index, false));
                    SolidColorBrush myBrush = new SolidColorBrush(Color.FromRgb(tempbyte[0], tempbyte[1], tempbyte[2]));

                    // A selected sheet with its own color shows that color on its borders only,
                    // and the top border takes it only when the tab is active, else stBlack. An
                    // unselected colored tab is filled with the color instead and framed with
                    // stBlack and a stWhite bottom.
                    if (item.IsSelected)
                    {
                        item.TabBorderColor = myBrush;
                        item.BottomBorderColor = myBrush;
                        if (item.IsActivated)
                        {
                            item.TopBorderColor = myBrush;
                        }
                        else
                        {
                            item.TopBorderColor = stBlack;
                        }
                    }
                    else
                    {
                        item.TabColor = myBrush;
                        item.TabBorderColor = stBlack;
                        item.TopBorderColor = stBlack;
                        item.BottomBorderColor = stWhite;
                    }
                }
                else
                {
                    // Sheets with automatic color get a stBlack outline, a transparent bottom and
                    // a stWhite fill. The top border is removed for the active tab and for
                    // unselected tabs, which leaves it only on tabs that are selected but
                    // inactive.
                    item.TabBorderColor = stBlack;
                    item.BottomBorderColor = transparent;

                    if (item.IsActivated == true || item.IsSelected == false)
                    {
                        item.TopBorderColor = null;
                    }
                    else
                    {
                        item.TopBorderColor = stBlack;
                    }
                    item.TabColor = stWhite;
                }
            }

            // The scroll uses each tab's ActualWidth from the last layout pass, so tabs appended
            // in this call may still count as 0 wide. The flag is cleared afterwards, so the next
            // update scrolls only if something changes again.
            if (this.UpdateActiveTabScroll)
            {
                ScrollToActivatedTab(ActiveTabIndex);
                if (this.UpdateActiveTabScroll == true)
                {
                    this.UpdateActiveTabScroll = false;
                }
            }

            // Overlap order is recomputed from the visibility and activation just written to the
            // tabs.
            UpdateVisibleSheetTabOverlay();

            // The ratio between the tab area and the scroll bar is read back from the document
            // only while the horizontal bar is shown. RecoverSplitState then re-splits the panes
            // of the active sheet from remembered offsets.
            if (visibleHorizScrollBar) { ApplyHorizScrollBarRatio(); }
            RecoverSplitState();
            UpdateScrollSplitter();
        }

        public bool UpdateActiveTabScroll
        {
            get { return updateActiveTabScroll; }
            set { updateActiveTabScroll = value; }
        }

        /// <summary>
        /// The setter re-runs UpdateVisibleTabAreaAndHorizScrollBar, which uses the template parts
        /// without checks and so needs the template applied.
        /// </summary>
        public bool EnableTabArea
        {
            get { return enableTabArea; }
            set
            {
                enableTabArea = value;
                UpdateVisibleTabAreaAndHorizScrollBar();
            }
        }

        public bool VisibleHorizScrollBar
        {
            get { return visibleHorizScrollBar; }
            set
            {
                visibleHorizScrollBar = value;
                UpdateVisibleTabAreaAndHorizScrollBar();
            }
        }

        /// <summary>
        /// The setter adjusts the width of the vertical scroll bar column. Before the template is
        /// applied it only stores the value.
        /// </summary>
        public bool VisibleVertScrollBar
        {
            get { return visibleVertScrollBar; }
            set
            {
                visibleVertScrollBar = value;
                UpdateVisibleVertScrollBar();
            }
        }

        /// <summary>
        /// A col of 1 returns the right-hand horizontal bar. Any other value, 0 included, returns
        /// the left-hand bar.
        /// </summary>
        public ScrollBarImpl GetHorizScrollBar(int col)
        {
            return ((col == 1) ? partHorizScrollBar2 : partHorizScrollBar1);
        }

        /// <summary>
        /// A row of 1 returns the lower vertical bar. Any other value returns the upper one.
        /// </summary>
        public ScrollBarImpl GetVertScrollBar(int row)
        {
            return ((row == 1) ? partVertScrollBar2 : partVertScrollBar1);
        }

        /// <summary>
        /// Translates the frame's active pane, given as SheetTabItem.ViewPos, into the
        /// DocumentTabItem.ViewPos used by the pane dictionaries. A value outside the four listed
        /// cases yields LeftBottom.
        /// </summary>
        private DocumentTabItem.ViewPos GetActivePane()
        {
            DocumentTabItem.ViewPos viewPos = DocumentTabItem.ViewPos.LeftBottom;
            switch (FrameProxy.GetActiveViewPane())
            {
                case SheetTabItem.ViewPos.LeftTop:
                    viewPos = DocumentTabItem.ViewPos.LeftTop;
                    break;
                case SheetTabItem.ViewPos.RightTop:
                    viewPos = DocumentTabItem.ViewPos.RightTop;
                    break;
                case SheetTabItem.ViewPos.LeftBottom:
                    viewPos = DocumentTabItem.ViewPos.LeftBottom;
                    break;
                case SheetTabItem.ViewPos.RightBottom:
                    viewPos = DocumentTabItem.ViewPos.RightBottom;
                    break;
            }
            return viewPos;
        }

        /// <summary>
        /// Finds the scroll bar that serves one pane. A bar of 1 means vertical: top-row panes use
        /// the upper bar and bottom-row panes the lower one. Any other bar value means horizontal,
        /// which only the bottom-row panes own, LeftBottom on the left bar and RightBottom on the
        /// right. Top-row panes get null for horizontal, because each horizontal bar is shared by a
        /// whole column.
        /// </summary>
        private ScrollBarImpl _GetScrollBar(DocumentTabItem.ViewPos viewPos, int bar)
        {
            if (bar == 1)
            {
                if (viewPos == DocumentTabItem.ViewPos.RightTop || viewPos == DocumentTabItem.ViewPos.LeftTop)
                {
                    return GetVertScrollBar(0);
                }
                else if (viewPos == DocumentTabItem.ViewPos.RightBottom || viewPos == DocumentTabItem.ViewPos.LeftBottom)
                {
                    return GetVertScrollBar(1);
                }
            }
            else
            {
                if (viewPos == DocumentTabItem.ViewPos.LeftBottom)
                {
                    return GetHorizScrollBar(0);
                }
                else if (viewPos == DocumentTabItem.ViewPos.RightBottom)
                {
                    return GetHorizScrollBar(1);
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the bar's current minimum, maximum, viewport and value into scInfo as truncated
        /// ints. It returns false and leaves scInfo untouched when the pane and bar pair has no
        /// scroll bar.
        /// </summary>
        public bool GetScrollInfo(DocumentTabItem.ViewPos viewPos, int bar, HclAppModule.ScrollInfo scInfo)
        {
            ScrollBarImpl bi = _GetScrollBar(viewPos, bar);
            if (bi != null)
            {
                var sbi = ScrollBarImpl.GetScrollBarInfo(bi);
                scInfo.nMin = (int)sbi.Minimum;
                scInfo.nMax = (int)sbi.Maximum;
                scInfo.nPage = (int)sbi.ViewportSize;
                scInfo.nPos = (int)sbi.Value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies scroll data from the engine to the pane's bar. Pane and bar pairs without a bar
        /// are skipped without notice.
        /// </summary>
        public void SetScrollInfo(DocumentTabItem.ViewPos viewPos, int bar, HclAppModule.ScrollInfo scInfo)
        {
            ScrollBarImpl bi = _GetScrollBar(viewPos, bar);
            if (bi != null)
            {
                var sbi = new Talretec.Controls.Widgets.ScrollBarInfo();
                sbi.Minimum = (double)scInfo.nMin;
                // WPF bars treat Maximum as the largest Value, so the last page is subtracted:
                // nMin 0, nMax 100 and nPage 20 give Maximum 80 with a viewport of 20. A page of 1
                // keeps nMax as the maximum.
                sbi.Maximum = (double)(scInfo.nPage == 1 ? scInfo.nMax : scInfo.nMax - scInfo.nPage);
                sbi.ViewportSize = (double)scInfo.nPage;
                sbi.Value = (double)scInfo.nPos;
                ScrollBarImpl.SetScrollBarInfo(bi, sbi);
            }
        }

        /// <summary>
        /// Sets the text of the shared scroll tooltip and asks OpenScrollToopTip to open it when it
        /// is closed. No placement target is passed, so the tooltip keeps the placement from the
        /// last scroll bar press.
        /// </summary>
        public void SetScrollTooltip(string tooltip)
        {
            this.ScrollBarToolTip = tooltip;
            if (!this.scrollToolTip.IsOpen)
            {
                OpenScrollToopTip(true, null, false, 0);
            }
        }
        #endregion PublicFunction

        #region PublicProperties

        private Engine Engine { get; set; }

        private HclFrame Frame { get; set; }

        /// <summary>
        /// Alias of DocProxy, passed as the owner in the drag data of a tab drag.
        /// </summary>
        private HclDocProxy OwneDocProxy { get { return DocProxy; } }

        /// <summary>
        /// Both proxies are read through Frame on every access, so they become null once Dispose
        /// clears Frame.
        /// </summary>
        private HclFrameProxy FrameProxy
        {
            get
            {
                if (Frame == null)
                {
                    return null;
                }

                return Frame.FrameProxy;
            }
        }

        private HclDocProxy DocProxy
        {
            get
            {
                if (Frame == null)
                {
                    return null;
                }

                return Frame.DocProxy;
            }
        }

        /// <summary>
        /// Set by the delay timer after a tab has been held for 200 ms, and cleared on mouse-up or
        /// after a drag. A tab drag starts only while it is true.
        /// </summary>
        private bool IsValidCopyMove { get; set; }

        /// <summary>
        /// Host acting as the main pane: HclView in normal view and HclPageLayoutView in page
        /// layout view. The split and merge code moves this host between positions rather than
        /// recreating it.
        /// </summary>
        public HclViewHost MainView { get; set; }

        public HclViewHost HclView { get; set; }

        /// <summary>
        /// Created on the first SetPageLayoutView call.
        /// </summary>
        public HclViewHost HclPageLayoutView { get; set; }

        /// <summary>
        /// Scans the tabs for the first one marked IsActivated, so it reflects the tabs as last
        /// updated rather than the document. It returns -1 when there are no tabs or none is
        /// active.
        /// </summary>
        public int ActiveTabIndex
        {
            get
            {
                if (Items == null || Items.Count == 0)
                {
                    return -1;
                }

                for (int i = 0; i < Items.Count; i++)
                {
                    if ((Items[i] as HclSheetTabItem).IsActivated)
                    {
                        return i;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// Rebuilds the shared list in ascending index order on each read. A caller holding an
        /// earlier result sees its contents replaced, and the list handed to SheetTabDragData is
        /// this same instance.
        /// </summary>
        public List<int> SelectedTabIndexes
        {
            get
            {
                selectedTabIndexes.Clear();

                if (Items == null)
                {
                    return selectedTabIndexes;
                }

                for (int i = 0; i < Items.Count; i++)
                {
                    if ((Items[i] as HclSheetTabItem).IsSelected)
                    {
                        selectedTabIndexes.Add(i);
                    }
                }
                return selectedTabIndexes;
            }
        }

        /// <summary>
        /// Split state is taken from the splitter visibility that SplitGridRow and SplitGridColumn
        /// set, not from which panes exist. UpdatePane compares the two.
        /// </summary>
        public bool IsRowSplitted { get { return (partRowSplitter != null) && (partRowSplitter.Visibility == Visibility.Visible); } }
        public bool IsColumnSplitted { get { return (partColumnSplitter != null) && (partColumnSplitter.Visibility == Visibility.Visible); } }

        /// <summary>
        /// Space left for the panes: the main grid minus the vertical scroll bar column and minus
        /// the bottom tab and scroll row. A 1000 by 700 grid with an 18 wide bar column and a 20
        /// high row gives 982 by 680. It reads the template parts without checks, so the template
        /// must be applied.
        /// </summary>
        public Size ViewAreaSize
        {
            get
            {
                viewAreaSize.Width = (partMainGrid.ActualWidth - partVertScrollRowDef.ActualWidth);
                viewAreaSize.Height = (partMainGrid.ActualHeight - partTabRowDef.ActualHeight);

                return viewAreaSize;
            }
        }

        /// <summary>
        /// A value of true means the active sheet is right-to-left, and it is combined with the
        /// frame's direction. A right-to-left sheet gives RightToLeft in a left-to-right frame and
        /// LeftToRight in a right-to-left frame. A left-to-right sheet takes the frame's own
        /// direction.
        /// </summary>
        public bool SwitchDirection
        {
            set
            {
                if (value)
                {
                    this.FlowDirection = Engine.FrameSite.IsRtlLayout ? FlowDirection.LeftToRight : FlowDirection.RightToLeft;
                }
                else
                {
                    this.FlowDirection = Engine.FrameSite.IsRtlLayout ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
                }
            }
        }

        public bool IsRTL
        {
            get
            {
                if (this.FlowDirection == FlowDirection.RightToLeft)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public string ScrollBarToolTip
        {
            set
            {
                if (scrollToolTip != null)
                {
                    scrollToolTip.Content = value;
                }
            }
        }

        /// <summary>
        /// Setting it to false suppresses only the focus request of the next Loaded event, because
        /// the Loaded handler sets it back to true.
        /// </summary>
        public bool FocusOnLoaded
        {
            set
            {
                this.isFocusOnLoaded = value;
            }
        }
        #endregion PublicProperties

        #region Constructor
        /// <summary>
        /// Makes the control look up its default style by its own type, so its template, with the
        /// PART_ names read in OnApplyTemplate, comes from the theme.
        /// </summary>
        static HclSheetTabView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HclSheetTabView), new FrameworkPropertyMetadata(typeof(HclSheetTabView)));
        }

        /// <summary>
        /// Creates the normal-view main host at LeftBottom before the template exists. The host
        /// reaches the grid later through the SetView call in the Loaded handler.
        /// </summary>
        public HclSheetTabView(HclFrame frame)
        {
            Engine = HclApp.ControlEngine;
            this.Frame = frame;

            HclView = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.LeftBottom);
            this.MainView = HclView;
            selectedTabIndexes = new List<int>();
            sheetSplitInfo = new Dictionary<int, SplitRecoverOffset>();

            // Cursor files are optional, and each one is loaded only when it exists. The path is
            // joined by plain concatenation, so the skin cursor path is expected to end with a
            // separator.
            String cursorPath = Engine.PathManager.SkinCursorPath;

            String filePath = cursorPath + "copydoc.cur";
            if (File.Exists(filePath))
            {
                copyDocCursor = new Cursor(filePath);
            }
            filePath = cursorPath + "copydocs.cur";
            if (File.Exists(filePath))
            {
                copyDocsCursor = new Cursor(filePath);
            }
            filePath = cursorPath + "movedoc.cur";
            if (File.Exists(filePath))
            {
                moveDocCursor = new Cursor(filePath);
            }
            filePath = cursorPath + "movedocs.cur";
            if (File.Exists(filePath))
            {
                moveDocsCursor = new Cursor(filePath);
            }
            filePath = cursorPath + "prohibited.cur";
            if (File.Exists(filePath))
            {
                prohibitedCursor = new Cursor(filePath);
            }

            // Both timers raise Elapsed on a thread-pool thread. Their handlers only set
            // IsValidCopyMove and stop the timer.
            dragScrollingTimer = new System.Timers.Timer(300);
            dragScrollingTimer.Elapsed += new ElapsedEventHandler(dragScrollingTimer_Elapsed);

            delayScrollingTimer = new System.Timers.Timer(200);
            delayScrollingTimer.Elapsed += new ElapsedEventHandler(delayScrollingTimer_Elapsed);

            this.Loaded += new RoutedEventHandler(HclSheetTabView_Loaded);
            this.SizeChanged += new SizeChangedEventHandler(HclSheetTabView_SizeChanged);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Releases resources once; any later call returns at the disposed check.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// With disposing true it disposes each HclViewHost in both pane dictionaries and each view
        /// scroll, and detaches handlers from the template parts, tabs, timers and the control
        /// itself. It disposes the cursors, timers and drag adorner, then drops Frame, Engine and
        /// MainView, after which DocProxy and FrameProxy return null.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }
            if (disposing)
            {
                // Dispose Managed Resources.
                foreach (KeyValuePair<DocumentTabItem.ViewPos, FrameworkElement> item in nativeViews)
                {
                    if (item.Value as HclViewHost != null)
                    {
                        (item.Value as HclViewHost).Dispose();
                    }
                }
                nativeViews.Clear();

                foreach (KeyValuePair<DocumentTabItem.ViewPos, FrameworkElement> item in HclPageLayoutViews)
                {
                    if (item.Value as HclViewHost != null)
                    {
                        (item.Value as HclViewHost).Dispose();
                    }
                }
                HclPageLayoutViews.Clear();

                foreach (KeyValuePair<DocumentTabItem.ViewPos, HclViewScroll> item in viewScrolls)
                {
                    if (item.Value != null)
                    {
                        item.Value.Dispose();
                    }
                }
                viewScrolls.Clear();

                if (partMainGrid != null)
                {
                    partMainGrid.KeyDown -= new KeyEventHandler(partMainGrid_KeyDown);
                    partMainGrid = null;
                }
                if (partSheetTabGrid != null) { partSheetTabGrid = null; }
                if (partTopRowDef != null) { partTopRowDef = null; }
                if (partBottomRowDef != null) { partBottomRowDef = null; }
                if (partTabRowDef != null) { partTabRowDef = null; }
                if (partLeftColumnDef != null) { partLeftColumnDef = null; }
                if (partRightColumnDef != null) { partRightColumnDef = null; }
                if (partVertScrollRowDef != null) { partVertScrollRowDef = null; }
                if (partLeftTabAndScrollBarArea != null) { partLeftTabAndScrollBarArea = null; }
                if (partTabAreaColDef != null) { partTabAreaColDef = null; }
                if (partNaviButtonBorder != null) { partNaviButtonBorder = null; }

                if (partTabScrollViewer != null)
                {
                    partTabScrollViewer.ScrollChanged -= new ScrollChangedEventHandler(partTabScrollViewer_ScrollChanged);
                    partTabScrollViewer.SizeChanged -= new SizeChangedEventHandler(partTabScrollViewer_SizeChanged);
                    partTabScrollViewer = null;
                }
                if (partTabHolderOutPanel != null) { partTabHolderOutPanel = null; }

                // Goto menu children are handled by the two kinds UpdateGotoSubMenu adds: Buttons
                // wired to gotoMenuItem_Clicked, or a WidgetMenuItem holding the List wired to
                // gotoList_Commanding.
                if (partGoto != null)
                {
                    partGoto.SubmenuOpened -= new RoutedEventHandler(partGoto_SubmenuOpened);
                    if (partGoto.Children != null)
                    {
                        foreach (object obj in partGoto.Children)
                        {
                            if (obj is Button)
                            {
                                (obj as Button).Commanding -= new EventHandler(gotoMenuItem_Clicked);
                                (obj as Button).Dispose();
                            }
                            else if (obj is WidgetMenuItem)
                            {
                                WidgetMenuItem widgetMenuItem = obj as WidgetMenuItem;
                                if (widgetMenuItem.Widget is List)
                                {
                                    (widgetMenuItem.Widget as List).Commanding -= new EventHandler(gotoList_Commanding);
                                }
                            }
                        }
                        partGoto.Clear();
                    }
                    if (partGoto.Image != null)
                    {
                        partGoto.Image.Dispose();
                        partGoto.Image = null;
                    }
                    partGoto = null;
                }

                if (partFirst != null)
                {
                    partFirst.Click -= new RoutedEventHandler(partFirst_Click);
                    partFirst = null;
                }

                if (partPrev != null)
                {
                    partPrev.Click -= new RoutedEventHandler(partPrev_Click);
                    partPrev = null;
                }

                if (partNext != null)
                {
                    partNext.Click -= new RoutedEventHandler(partNext_Click);
                    partNext = null;
                }

                if (partLast != null)
                {
                    partLast.Click -= new RoutedEventHandler(partLast_Click);
                    partLast = null;
                }

                if (partAdd != null)
                {
                    partAdd.Click -= new RoutedEventHandler(partAddSheet_Click);
                    partAdd = null;
                }

                if (partHorizScrollBar1 != null)
                {
                    partHorizScrollBar1.Scroll -= new ScrollEventHandler(partHorizScrollBar1_Scroll);
                    partHorizScrollBar1.NextButtonClicked -= new EventHandler(partHorizScrollBar1_NextButtonClicked);
                    partHorizScrollBar1.PreviewMouseLeftButtonDown -= partHorzScrollBar_PreviewMouseLeftButtonDown;
                    partHorizScrollBar1.PreviewMouseLeftButtonUp -= partHorzScrollBar_PreviewMouseLeftButtonUp;
                    partHorizScrollBar1 = null;
                }

                if (partHorizScrollBar2 != null)
                {
                    partHorizScrollBar2.Scroll -= new ScrollEventHandler(partHorizScrollBar2_Scroll);
                    partHorizScrollBar2.NextButtonClicked -= new EventHandler(partHorizScrollBar2_NextButtonClicked);
                    partHorizScrollBar2.PreviewMouseLeftButtonDown -= partHorzScrollBar_PreviewMouseLeftButtonDown;
                    partHorizScrollBar2.PreviewMouseLeftButtonUp -= partHorzScrollBar_PreviewMouseLeftButtonUp;
                    partHorizScrollBar2 = null;
                }

                if (partVertScrollBar1 != null)
                {
                    partVertScrollBar1.Scroll -= new ScrollEventHandler(partVertScrollBar1_Scroll);
                    partVertScrollBar1.NextButtonClicked -= new EventHandler(partVertScrollBar1_NextButtonClicked);
                    partVertScrollBar1.PreviewMouseLeftButtonDown -= partVertScrollBar_PreviewMouseLeftButtonDown;
                    partVertScrollBar1.PreviewMouseLeftButtonUp -= partVertScrollBar_PreviewMouseLeftButtonUp;
                    partVertScrollBar1 = null;
                }

                if (partVertScrollBar2 != null)
                {
                    partVertScrollBar2.Scroll -= new ScrollEventHandler(partVertScrollBar2_Scroll);
                    partVertScrollBar2.NextButtonClicked -= new EventHandler(partVertScrollBar2_NextButtonClicked);
                    partVertScrollBar2.PreviewMouseLeftButtonDown -= partVertScrollBar_PreviewMouseLeftButtonDown;
                    partVertScrollBar2.PreviewMouseLeftButtonUp -= partVertScrollBar_PreviewMouseLeftButtonUp;
                    partVertScrollBar2 = null;
                }

                if (partHorizScrollBar1ColDef != null) { partHorizScrollBar1ColDef = null; }
                if (partSheetTabGirdSplitter != null) { partSheetTabGirdSplitter = null; }
                if (partHorizScrollBar1Border != null) { partHorizScrollBar1Border = null; }
                if (partHorizScrollBar2Border != null) { partHorizScrollBar2Border = null; }

                if (partRowSplitter != null)
                {
                    partRowSplitter.MouseDoubleClick -= new MouseButtonEventHandler(partRowSplitter_MouseDoubleClick);
                    partRowSplitter.DragDelta -= new DragDeltaEventHandler(partViewSplitter_DragDelta);
                    partRowSplitter.DragCompleted -= new DragCompletedEventHandler(partViewSplitter_DragCompleted);
                    partRowSplitter = null;
                }

                if (partColumnSplitter != null)
                {
                    partColumnSplitter.MouseDoubleClick -= new MouseButtonEventHandler(partColumnSplitter_MouseDoubleClick);
                    partColumnSplitter.DragDelta -= new DragDeltaEventHandler(partViewSplitter_DragDelta);
                    partColumnSplitter.DragCompleted -= new DragCompletedEventHandler(partViewSplitter_DragCompleted);
                    partColumnSplitter = null;
                }

                if (partCrossSplitter != null)
                {
                    partCrossSplitter.MouseDoubleClick -= new MouseButtonEventHandler(partCrossSplitter_MouseDoubleClick);
                    partCrossSplitter.DragDelta -= new DragDeltaEventHandler(partCrossSplitter_DragDelta);
                    partCrossSplitter.DragCompleted -= new DragCompletedEventHandler(partCrossSplitter_DragCompleted);
                    partCrossSplitter = null;
                }

                if (partTabAreaSplitter != null)
                {
                    partTabAreaSplitter.DragCompleted -= new DragCompletedEventHandler(partTabAreaSplitter_DragCompleted);
                    partTabAreaSplitter = null;
                }

                if (partHorizScrollSplitter != null)
                {
                    partHorizScrollSplitter.DragDelta -= new DragDeltaEventHandler(partScrollSplitter_DragDelta);
                    partHorizScrollSplitter.DragCompleted -= new DragCompletedEventHandler(partScrollSplitter_DragCompleted);
                    partHorizScrollSplitter.MouseDoubleClick -= new MouseButtonEventHandler(partHorizScrollSplitter_MouseDoubleClick);
                    partHorizScrollSplitter = null;
                }

                if (partVertScrollSplitter != null)
                {
                    partVertScrollSplitter.DragDelta -= new DragDeltaEventHandler(partScrollSplitter_DragDelta);
                    partVertScrollSplitter.DragCompleted -= new DragCompletedEventHandler(partScrollSplitter_DragCompleted);
                    partVertScrollSplitter.MouseDoubleClick -= new MouseButtonEventHandler(partVertScrollSplitter_MouseDoubleClick);
                    partVertScrollSplitter = null;
                }

                if (partHorizScrollSplitterColDef != null) { partHorizScrollSplitterColDef = null; }
                if (partRowSplitPreviewLine != null) { partRowSplitPreviewLine = null; }
                if (partColumnSplitPreviewLine != null) { partColumnSplitPreviewLine = null; }

                if (partOverlappedImage != null) { partOverlappedImage = null; }
                if (nativeViews != null) { nativeViews = null; }
                if (selectedTabIndexes != null)
                {
                    selectedTabIndexes.Clear();
                    selectedTabIndexes = null;
                }

                if (sheetSplitInfo != null)
                {
                    sheetSplitInfo.Clear();
                    sheetSplitInfo = null;
                }

                if (rowSplitPreviewLineTT != null) { rowSplitPreviewLineTT = null; }
                if (colSplitPreviewLineTT != null) { colSplitPreviewLineTT = null; }
                if (scrollToolTip != null) { scrollToolTip = null; }

                if (dragScrollingTimer != null)
                {
                    dragScrollingTimer.Elapsed -= new ElapsedEventHandler(dragScrollingTimer_Elapsed);
                    dragScrollingTimer.Dispose();
                    dragScrollingTimer = null;
                }
                if (delayScrollingTimer != null)
                {
                    delayScrollingTimer.Elapsed -= new ElapsedEventHandler(delayScrollingTimer_Elapsed);
                    delayScrollingTimer.Dispose();
                    delayScrollingTimer = null;
                }
                if (partMainGrid != null && partMainGrid.Children.Count > 0)
                {
                    partMainGrid.Children.Clear();
                }
                if (viewHost != null) { viewHost = null; }

                this.Loaded -= new RoutedEventHandler(HclSheetTabView_Loaded);
                this.SizeChanged -= new SizeChangedEventHandler(HclSheetTabView_SizeChanged);

                // Tabs are unhooked the same way RemoveTab does it before the collection is
                // cleared.
                if (this.Items != null)
                {
                    foreach (HclSheetTabItem item in this.Items)
                    {
                        item.MouseDown -= new MouseButtonEventHandler(TabHolder_MouseDown);
                        item.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(TabHolder_PreviewMouseLeftButtonDown);
                        item.PreviewMouseMove -= new MouseEventHandler(TabHolder_PreviewMouseMove);
                        item.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(TabHolder_PreviewMouseLeftButtonUp);
                        item.DragEnter -= new DragEventHandler(TabHolder_DragEnter);
                    }
                    this.Items.Clear();
                }

                if (copyDocCursor != null)
                {
                    copyDocCursor.Dispose();
                    copyDocCursor = null;
                }
                if (copyDocsCursor != null)
                {
                    copyDocsCursor.Dispose();
                    copyDocsCursor = null;
                }
                if (moveDocCursor != null)
                {
                    moveDocCursor.Dispose();
                    moveDocCursor = null;
                }
                if (moveDocsCursor != null)
                {
                    moveDocsCursor.Dispose();
                    moveDocsCursor = null;
                }
                if (dragFeedbackAdorner != null)
                {
                    dragFeedbackAdorner.Dispose();
                    dragFeedbackAdorner = null;
                }
                if (prohibitedCursor != null)
                {
                    prohibitedCursor.Dispose();
                    prohibitedCursor = null;
                }

                // Clearing Frame makes DocProxy and FrameProxy null, so later UpdateSheetTab calls
                // return at once.
                this.Frame = null;

                this.Engine = null;

                this.MainView = null;

            }
            // Dispose Unmanaged Resources.
            disposed = true;
        }

        /// <summary>
        /// Looks up each PART_ element, hooks its events and sets localized tooltips. Most parts
        /// are optional one by one. The closing tooltip placements and the viewer-mode hiding of
        /// the add button expect the add, goto and navigation parts to be present.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            partMainGrid = this.Template.FindName("PART_MainGrid", this) as Grid;
            if (partMainGrid != null)
            {
                partMainGrid.KeyDown += new KeyEventHandler(partMainGrid_KeyDown);

                // Adds the pane host that SetGrid parked before the grid existed.
                if (viewHost != null)
                {
                    partMainGrid.Children.Add(viewHost);
                    viewHost = null;
                }
            }
            partSheetTabGrid = this.Template.FindName("PART_SheetTabControl", this) as Grid;

            partTopRowDef = this.Template.FindName("PART_TopViewRowDef", this) as RowDefinition;
            partVertScrollRowDef = this.Template.FindName("PART_VertScrollColDef", this) as ColumnDefinition;
            partBottomRowDef = this.Template.FindName("PART_BottomViewRowDef", this) as RowDefinition;
            partTabRowDef = this.Template.FindName("PART_HorizScrollRowDef", this) as RowDefinition;
            partLeftColumnDef = this.Template.FindName("PART_LeftViewColDef", this) as ColumnDefinition;
            partRightColumnDef = this.Template.FindName("PART_RightViewColDef", this) as ColumnDefinition;
            partLeftTabAndScrollBarArea = this.Template.FindName("PART_LeftTabAndScrollBarArea", this) as Border;
            partTabAreaColDef = this.Template.FindName("PART_TabArea_ColDef", this) as ColumnDefinition;
            partNaviButtonBorder = this.Template.FindName("PART_NaviButtonBorder", this) as Border;

            partHorizScrollBar1 = this.Template.FindName("PART_HorizScrollBar1", this) as ScrollBarImpl;
            if (partHorizScrollBar1 != null)
            {
                partHorizScrollBar1.Scroll += new ScrollEventHandler(partHorizScrollBar1_Scroll);
                partHorizScrollBar1.NextButtonClicked += new EventHandler(partHorizScrollBar1_NextButtonClicked);
                partHorizScrollBar1.PreviewMouseLeftButtonDown += partHorzScrollBar_PreviewMouseLeftButtonDown;
                partHorizScrollBar1.PreviewMouseLeftButtonUp += partHorzScrollBar_PreviewMouseLeftButtonUp;
            }

            partHorizScrollBar2 = this.Template.FindName("PART_HorizScrollBar2", this) as ScrollBarImpl;
            if (partHorizScrollBar2 != null)
            {
                partHorizScrollBar2.Scroll += new ScrollEventHandler(partHorizScrollBar2_Scroll);
                partHorizScrollBar2.NextButtonClicked += new EventHandler(partHorizScrollBar2_NextButtonClicked);
                partHorizScrollBar2.PreviewMouseLeftButtonDown += partHorzScrollBar_PreviewMouseLeftButtonDown;
                partHorizScrollBar2.PreviewMouseLeftButtonUp += partHorzScrollBar_PreviewMouseLeftButtonUp;
            }

            partVertScrollBar1 = this.Template.FindName("PART_VertScrollBar1", this) as ScrollBarImpl;
            if (partVertScrollBar1 != null)
            {
                partVertScrollBar1.Scroll += new ScrollEventHandler(partVertScrollBar1_Scroll);
                partVertScrollBar1.NextButtonClicked += new EventHandler(partVertScrollBar1_NextButtonClicked);
                partVertScrollBar1.PreviewMouseLeftButtonDown += partVertScrollBar_PreviewMouseLeftButtonDown;
                partVertScrollBar1.PreviewMouseLeftButtonUp += partVertScrollBar_PreviewMouseLeftButtonUp;
            }

            partVertScrollBar2 = this.Template.FindName("PART_VertScrollBar2", this) as ScrollBarImpl;
            if (partVertScrollBar2 != null)
            {
                partVertScrollBar2.Scroll += new ScrollEventHandler(partVertScrollBar2_Scroll);
                partVertScrollBar2.NextButtonClicked += new EventHandler(partVertScrollBar2_NextButtonClicked);
                partVertScrollBar2.PreviewMouseLeftButtonDown += partVertScrollBar_PreviewMouseLeftButtonDown;
                partVertScrollBar2.PreviewMouseLeftButtonUp += partVertScrollBar_PreviewMouseLeftButtonUp;
            }

            partHorizScrollBar1ColDef = this.Template.FindName("PART_HorizScrollBar1_ColDef", this) as ColumnDefinition;
            partSheetTabGirdSplitter = this.Template.FindName("PART_SheetTabGridSpliter", this) as ColumnDefinition;
            partHorizScrollBar1Border = this.Template.FindName("PART_HorizScrollBar1Border", this) as Border;
            partHorizScrollBar2Border = this.Template.FindName("PART_HorizScrollBar2Border", this) as Border;

            partRowSplitPreviewLine = this.Template.FindName("PART_RowSplitPreviewLine", this) as Border;
            if (partRowSplitPreviewLine != null)
            {
                // Preview lines move through translate transforms that ShowPreviewLine updates.
                // The cross-splitter drop later reads the same transforms to decide the split.
                rowSplitPreviewLineTT = new TranslateTransform();
                partRowSplitPreviewLine.RenderTransform = rowSplitPreviewLineTT;
            }
            partColumnSplitPreviewLine = this.Template.FindName("PART_ColumnSplitPreviewLine", this) as Border;
            if (partColumnSplitPreviewLine != null)
            {
                colSplitPreviewLineTT = new TranslateTransform();
                partColumnSplitPreviewLine.RenderTransform = colSplitPreviewLineTT;
            }

            partRowSplitter = this.Template.FindName("PART_RowSplitter", this) as GridSplitter;
            if (partRowSplitter != null)
            {
                partRowSplitter.MouseDoubleClick += new MouseButtonEventHandler(partRowSplitter_MouseDoubleClick);
                partRowSplitter.DragDelta += new DragDeltaEventHandler(partViewSplitter_DragDelta);
                partRowSplitter.DragCompleted += new DragCompletedEventHandler(partViewSplitter_DragCompleted);
                partRowSplitter.ToolTip = Engine.StringManager.GetString("IDS_VerticalSplitter");
            }

            partColumnSplitter = this.Template.FindName("PART_ColumnSplitter", this) as GridSplitter;
            if (partColumnSplitter != null)
            {
                partColumnSplitter.MouseDoubleClick += new MouseButtonEventHandler(partColumnSplitter_MouseDoubleClick);
                partColumnSplitter.DragDelta += new DragDeltaEventHandler(partViewSplitter_DragDelta);
                partColumnSplitter.DragCompleted += new DragCompletedEventHandler(partViewSplitter_DragCompleted);
                partColumnSplitter.ToolTip = Engine.StringManager.GetString("IDS_HorizonSplitter");
            }

            partCrossSplitter = this.Template.FindName("PART_CrossSplitter", this) as GridSplitter;
            if (partCrossSplitter != null)
            {
                partCrossSplitter.MouseDoubleClick += new MouseButtonEventHandler(partCrossSplitter_MouseDoubleClick);
                partCrossSplitter.DragDelta += new DragDeltaEventHandler(partCrossSplitter_DragDelta);
                partCrossSplitter.DragCompleted += new DragCompletedEventHandler(partCrossSplitter_DragCompleted);
            }

            partHorizScrollSplitter = this.Template.FindName("PART_HorizScrollSplitter", this) as GridSplitter;
            if (partHorizScrollSplitter != null)
            {
                partHorizScrollSplitter.ToolTip = Engine.StringManager.GetString("IDS_HorizonSplitter");
                partHorizScrollSplitter.DragDelta += new DragDeltaEventHandler(partScrollSplitter_DragDelta);
                partHorizScrollSplitter.DragCompleted += new DragCompletedEventHandler(partScrollSplitter_DragCompleted);
                partHorizScrollSplitter.MouseDoubleClick += new MouseButtonEventHandler(partHorizScrollSplitter_MouseDoubleClick);
            }
            partHorizScrollSplitterColDef = this.Template.FindName("PART_HorizScrollSplitter_ColDef", this) as ColumnDefinition;
            partVertScrollSplitter = this.Template.FindName("PART_VertScrollSplitter", this) as GridSplitter;
            if (partVertScrollSplitter != null)
            {
                partVertScrollSplitter.ToolTip = Engine.StringManager.GetString("IDS_VerticalSplitter");
                partVertScrollSplitter.DragDelta += new DragDeltaEventHandler(partScrollSplitter_DragDelta);
                partVertScrollSplitter.DragCompleted += new DragCompletedEventHandler(partScrollSplitter_DragCompleted);
                partVertScrollSplitter.MouseDoubleClick += new MouseButtonEventHandler(partVertScrollSplitter_MouseDoubleClick);
            }
            partTabAreaSplitter = this.Template.FindName("PART_TabAreaSplitter", this) as GridSplitter;
            if (partTabAreaSplitter != null)
            {
                partTabAreaSplitter.DragCompleted += new DragCompletedEventHandler(partTabAreaSplitter_DragCompleted);
            }

            partTabScrollViewer = this.Template.FindName("PART_TabScrollViewer", this) as ScrollViewer;
            if (partTabScrollViewer != null)
            {
                partTabScrollViewer.ScrollChanged += new ScrollChangedEventHandler(partTabScrollViewer_ScrollChanged);
                partTabScrollViewer.SizeChanged += new SizeChangedEventHandler(partTabScrollViewer_SizeChanged);
            }

            // The goto button is built as a framework Button widget, and its native element is
            // inserted into the template's ButtonMenuImpl. The menu is filled now and rebuilt on
            // every open.
            ButtonMenuImpl gotoParent = this.Template.FindName("PART_Goto", this) as ButtonMenuImpl;
            if (gotoParent != null)
            {
                partGoto = Button.Create(Engine);
                partGoto.ToolTip = Engine.StringManager.GetString("IDS_SheetList");
                partGoto.ContainerType = ContainerType.ButtonMenu;
                partGoto.Image = Engine.ImageManager.GetImage("sheet_all_c");

                partGoto.SubmenuOpened += new RoutedEventHandler(partGoto_SubmenuOpened);

                FrameworkElement NativeImpl = partGoto.GetNativeImpl() as FrameworkElement;
                gotoParent.Items.Add(NativeImpl);
                UpdateGotoSubMenu();
            }

            partFirst = this.Template.FindName("PART_First", this) as DocumentTabButtonImpl;
            if (partFirst != null)
            {
                partFirst.ToolTip = Engine.StringManager.GetString("IDS_FirstSheet");
                partFirst.Click += new RoutedEventHandler(partFirst_Click);
            }

            partPrev = this.Template.FindName("PART_Prev", this) as DocumentTabButtonImpl;
            if (partPrev != null)
            {
                partPrev.ToolTip = Engine.StringManager.GetString("IDS_PreviousSheet");
                partPrev.Click += new RoutedEventHandler(partPrev_Click);
            }

            partNext = this.Template.FindName("PART_Next", this) as DocumentTabButtonImpl;
            if (partNext != null)
            {
                partNext.ToolTip = Engine.StringManager.GetString("IDS_NextSheet");
                partNext.Click += new RoutedEventHandler(partNext_Click);
            }

            partLast = this.Template.FindName("PART_Last", this) as DocumentTabButtonImpl;
            if (partLast != null)
            {
                partLast.ToolTip = Engine.StringManager.GetString("IDS_LastSheet");
                partLast.Click += new RoutedEventHandler(partLast_Click);
            }

            partAdd = this.Template.FindName("PART_Add", this) as System.Windows.Controls.Button;
            if (partAdd != null)
            {
                // When the action check fails, the button is disabled and gets neither a tooltip
                // nor a click handler.
                if (!HclDRMManagerProxy.Instance.CheckActionEnable(53769/*SSMID_EX_SHEET_INSERT*/))
                {
                    partAdd.IsEnabled = false;
                }
                else
                {
                    partAdd.IsEnabled = true;
                    partAdd.ToolTip = Engine.StringManager.GetString("IDS_InsertSheet");
                    partAdd.Click += new RoutedEventHandler(partAddSheet_Click);
                }
            }

            // In viewer mode the add button is collapsed whatever the action check returned.
            if (HclApp.Instance.IsViewer())
            {
                partAdd.Visibility = Visibility.Collapsed;
            }

            partTabHolderOutPanel = this.Template.FindName("PART_TabHolderOutPanel", this) as StackPanel;
            if (partTabHolderOutPanel != null)
            {
                // The drag feedback adorner is created only when the tab panel already has an
                // adorner layer at this point. StartDrag, EndDrag and the drag overrides expect it
                // to exist.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(partTabHolderOutPanel);
                if (layer != null)
                {
                    dragFeedbackAdorner = new TabDragFeedbackAdorner(Engine, partTabHolderOutPanel);
                    layer.Add(dragFeedbackAdorner);
                }
            }

            partOverlappedImage = this.Template.FindName("PART_OverlappedImage", this) as Image;

            // Navigation tooltips open above their buttons, because the buttons sit in the bottom
            // band of the control.
            ToolTipService.SetPlacement(partAdd, PlacementMode.Top);
            ToolTipService.SetPlacement(partGoto.GetNativeImpl() as FrameworkElement, PlacementMode.Top);
            ToolTipService.SetPlacement(partFirst, PlacementMode.Top);
            ToolTipService.SetPlacement(partPrev, PlacementMode.Top);
            ToolTipService.SetPlacement(partNext, PlacementMode.Top);
            ToolTipService.SetPlacement(partLast, PlacementMode.Top);
        }

        #endregion Methods

        #region EventHandler

        #region SheetTabView, SheetTabHolder Events

        /// <summary>
        /// Installs MainView at LeftBottom when that position is empty in the current view mode. It
        /// then requests focus for the main view unless FocusOnLoaded was set to false.
        /// </summary>
        private void HclSheetTabView_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.MainView != null)
            {
                if (GetView(DocumentTabItem.ViewPos.LeftBottom) == null)
                {
                    SetView(DocumentTabItem.ViewPos.LeftBottom, MainView);
                }

                if (isFocusOnLoaded)
                {
                    OnRequestFocusEditView();
                }
                // Reset so that suppressing focus lasts for a single Loaded event.
                isFocusOnLoaded = true;
            }
        }

        /// <summary>
        /// Keeps splits consistent when the control resizes. When shrinking collapses the right or
        /// bottom pane to zero, the split offset is remembered for the active sheet and the split
        /// is merged. When growing gives a remembered split enough room again, the split is
        /// restored.
        /// </summary>
        private void HclSheetTabView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (partLeftColumnDef == null || partRightColumnDef == null)
            {
                return;
            }

            // Width and height are judged separately, and an unchanged size counts as not
            // increased.
            bool isWidthIncreased = e.NewSize.Width > e.PreviousSize.Width ? true : false;
            if (IsColumnSplitted)
            {
                if (!isWidthIncreased && partRightColumnDef.ActualWidth <= 0)
                {
                    // The remembered offset is the full view width less the splitter, so the
                    // column split comes back near the right edge once space allows. An 800 wide
                    // area and a 5 wide splitter store 795.
                    SetSplitInfoAt(ActiveTabIndex, (int)(ViewAreaSize.Width - partColumnSplitter.ActualWidth), Orientation.Vertical);
                    MergeColumn();
                }
            }
            else
            {
                int splitInfo = GetSplitInfoAt(ActiveTabIndex, Orientation.Vertical);
                // A stored offset is replayed once the left column is wider than it. Adding 1
                // means a stored 1 becomes 2, so it never reaches SplitGridColumn as the merge
                // value.
                if (isWidthIncreased && splitInfo > 0 && splitInfo < partLeftColumnDef.ActualWidth)
                {
                    SplitColumn(splitInfo + 1);
                }
            }
            bool isHeightIncreased = e.NewSize.Height > e.PreviousSize.Height ? true : false;
            if (IsRowSplitted)
            {
                if (!isHeightIncreased && partBottomRowDef.ActualHeight <= 0)
                {
                    // Row counterpart of the column case above: the stored offset is the full
                    // height less the row splitter.
                    SetSplitInfoAt(ActiveTabIndex, (int)(ViewAreaSize.Height - partRowSplitter.ActualHeight), Orientation.Horizontal);
                    MergeRow();
                }
            }
            else
            {
                int splitInfo = GetSplitInfoAt(ActiveTabIndex, Orientation.Horizontal);
                // A remembered row offset is restored only once it is smaller than the bottom
                // row's current height.
                if (isHeightIncreased && splitInfo > 0 && splitInfo < partBottomRowDef.ActualHeight)
                {
                    SplitRow(splitInfo + 1);
                }
            }
        }
        #endregion SheetTabView, SheetTabHolder Events

        #region Splitter Events
        /// <summary>
        /// Escape cancels whichever of the row, column or scroll splitters is being dragged. The
        /// key is compared through GetRealKey.
        /// </summary>
        private void partMainGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (partVertScrollSplitter.IsDragging &&
                    e.GetRealKey() == Key.Escape)
            {
                partVertScrollSplitter.CancelDrag();
            }
            if (partHorizScrollSplitter.IsDragging &&
                    e.GetRealKey() == Key.Escape)
            {
                partHorizScrollSplitter.CancelDrag();
            }
            if (partColumnSplitter.IsDragging &&
                e.GetRealKey() == Key.Escape)
            {
                partColumnSplitter.CancelDrag();
            }
            if (partRowSplitter.IsDragging &&
                e.GetRealKey() == Key.Escape)
            {
                partRowSplitter.CancelDrag();
            }

        }
        /// <summary>
        /// A left double-click on a splitter merges its split and marks the event handled.
        /// </summary>
        private void partRowSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                MergeRow();
                e.Handled = true;
            }
        }

        private void partColumnSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                MergeColumn();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Double-clicking the cross splitter merges the rows first and then the columns.
        /// </summary>
        private void partCrossSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                MergeRow();
                MergeColumn();
                e.Handled = true;
            }
        }

        /// <summary>
        /// After the tab area splitter moves, the new widths are turned into a ratio and stored in
        /// the document.
        /// </summary>
        private void partTabAreaSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            this.SetChangedHorizScorllBarRatio();
        }

        /// <summary>
        /// The panes are replaced by a captured image for the whole drag and restored when it
        /// completes.
        /// </summary>
        private void partViewSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            EnableNativeViews(false);
        }

        /// <summary>
        /// EnableNativeViews(true) runs first, even for a cancelled drag. A left column narrower
        /// than SplittingSnapSize, or ending within it of the right edge, merges. Otherwise the
        /// width set by the drag is committed. In an 800 wide area a left width of 790 gives 810
        /// &gt; 800 and merges, while 400 splits at 400.
        /// </summary>
        private void partViewSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            EnableNativeViews(true);
            if (!e.Canceled)
            {
                if (sender == partColumnSplitter)
                {
                    if (partLeftColumnDef.Width.Value < SplittingSnapSize ||
                        partLeftColumnDef.Width.Value + SplittingSnapSize > ViewAreaSize.Width)
                    {
                        MergeColumn();
                    }
                    else
                    {
                        SplitColumn(partLeftColumnDef.Width.Value);
                    }
                }
                if (sender == partRowSplitter)
                {
                    if (partTopRowDef.Height.Value < SplittingSnapSize ||
                        partTopRowDef.Height.Value + SplittingSnapSize > ViewAreaSize.Height)
                    {
                        MergeRow();
                    }
                    else
                    {
                        SplitRow(partTopRowDef.Height.Value);
                    }
                }
            }
        }

        /// <summary>
        /// The cross splitter does not resize tracks while dragging; it only moves both preview
        /// lines.
        /// </summary>
        private void partCrossSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            this.ShowPreviewLine(true, e.HorizontalChange, e.VerticalChange);
        }

        /// <summary>
        /// Commits the split from the preview transforms. A row offset Y below 20, or within 20 of
        /// the bottom, merges the rows. Column X is negative and measured from the right edge, so
        /// its absolute value is the right pane's width: in an 800 wide area an X of -300 splits
        /// the columns at 500.
        /// </summary>
        private void partCrossSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            this.ShowPreviewLine(false, e.HorizontalChange, e.VerticalChange);

            if (rowSplitPreviewLineTT.Y < SplittingSnapSize ||
                 rowSplitPreviewLineTT.Y + SplittingSnapSize > ViewAreaSize.Height)
            {
                MergeRow();
            }
            else
            {
                SplitRow(rowSplitPreviewLineTT.Y);
            }
            // Column merge applies when the right pane would be under 20 wide or would leave less
            // than 20 for the left pane.
            if (Math.Abs(colSplitPreviewLineTT.X) < SplittingSnapSize ||
                Math.Abs(colSplitPreviewLineTT.X) + SplittingSnapSize > ViewAreaSize.Width)
            {
                MergeColumn();
            }
            else
            {
                SplitColumn(this.ViewAreaSize.Width - Math.Abs(colSplitPreviewLineTT.X));
            }
        }

        /// <summary>
        /// Scroll splitters only move preview lines while dragging; the split is created when the
        /// drag completes.
        /// </summary>
        private void partScrollSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ShowPreviewLine(true, e.HorizontalChange, e.VerticalChange);
        }

        private void partScrollSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            ShowPreviewLine(false, e.HorizontalChange, e.VerticalChange);

            if (e.Canceled)
            {
                return;
            }

            // The horizontal scroll splitter's change is measured from the right edge, so the
            // remaining width becomes the left column. An 800 wide area and a change of -300 give
            // diff 500, which passes both snap checks and splits at 500. Drops inside either snap
            // band are ignored rather than merged.
            if (sender == partHorizScrollSplitter)
            {
                double diff = ViewAreaSize.Width - Math.Abs(e.HorizontalChange);
                if (diff > SplittingSnapSize)
                {
                    if (diff + SplittingSnapSize < ViewAreaSize.Width)
                    {
                        SplitColumn(diff);
                    }
                }
            }

            // The downward change of the vertical scroll splitter becomes the top pane height
            // directly. In a 600 high area a change of 200 splits at 200, while 10 or 590 are
            // ignored.
            if (sender == partVertScrollSplitter && e.VerticalChange > SplittingSnapSize)
            {
                if (e.VerticalChange + SplittingSnapSize < ViewAreaSize.Height)
                {
                    SplitRow(e.VerticalChange);
                }
            }
        }

        /// <summary>
        /// A press on a scroll bar opens the shared tooltip beside it, and the release closes it.
        /// Vertical bars pass true for placement on the left, horizontal bars false for placement
        /// above.
        /// </summary>
        private void partVertScrollBar_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OpenScrollToopTip(true, sender as ScrollBarImpl, true, e.GetPosition(sender as IInputElement).Y);
        }

        private void partVertScrollBar_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenScrollToopTip(false, sender as ScrollBarImpl, true, e.GetPosition(sender as IInputElement).Y);
        }

        private void partHorzScrollBar_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OpenScrollToopTip(true, sender as ScrollBarImpl, false, e.GetPosition(sender as IInputElement).Y);
        }

        private void partHorzScrollBar_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenScrollToopTip(false, sender as ScrollBarImpl, false, e.GetPosition(sender as IInputElement).Y);
        }
        #endregion Splitter Events

        #region Timer Events
        /// <summary>
        /// Marks the tab press as long enough to start a drag, then stops so it fires once per
        /// press.
        /// </summary>
        private void delayScrollingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            IsValidCopyMove = true;
            delayScrollingTimer.Stop();
        }

        /// <summary>
        /// Stopping the timer allows the next automatic scroll step in OnDragOver.
        /// </summary>
        private void dragScrollingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            dragScrollingTimer.Stop();
        }
        #endregion Timer Events

        #region ScrollBar Events
        /// <summary>
        /// A click on the next arrow is forwarded only when the bar already sits at its Maximum.
        /// This way the panes still get a line-down request after the bar itself can no longer
        /// move. The three other next-button handlers follow the same rule.
        /// </summary>
        private void partHorizScrollBar1_NextButtonClicked(object sender, EventArgs e)
        {
            if ((sender as ScrollBar).Maximum == (sender as ScrollBar).Value)
            {
                OnHorizScrollBar1NextButtonClicked();
            }
        }

        private void partHorizScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            OnHorizScrollBar1Scrolling(e);
        }

        private void partHorizScrollBar2_NextButtonClicked(object sender, EventArgs e)
        {
            if ((sender as ScrollBar).Maximum == (sender as ScrollBar).Value)
            {
                OnHorizScrollBar2NextButtonClicked();
            }
        }

        private void partHorizScrollBar2_Scroll(object sender, ScrollEventArgs e)
        {
            OnHorizScrollBar2Scrolling(e);
        }

        private void partVertScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            OnVertScrollBar1Scrolling(e);
        }

        private void partVertScrollBar1_NextButtonClicked(object sender, EventArgs e)
        {
            if ((sender as ScrollBar).Maximum == (sender as ScrollBar).Value)
            {
                OnVertScrollBar1NextButtonClicked();
            }
        }

        private void partVertScrollBar2_Scroll(object sender, ScrollEventArgs e)
        {
            OnVertScrollBar2Scrolling(e);
        }

        private void partVertScrollBar2_NextButtonClicked(object sender, EventArgs e)
        {
            if ((sender as ScrollBar).Maximum == (sender as ScrollBar).Value)
            {
                OnVertScrollBar2NextButtonClicked();
            }
        }
        #endregion ScrollBar Events

        #region GotoMenuItemEvents
        /// <summary>
        /// The menu is rebuilt on every open, so names, visibility and the checked item match the
        /// current tabs.
        /// </summary>
        private void partGoto_SubmenuOpened(object sender, EventArgs e)
        {
            if (Items == null || partGoto == null || partGoto.Children == null)
            {
                return;
            }
            UpdateGotoSubMenu();
        }
        #endregion GotoMenuItemEvents

        #region Scroll Splitter Event
        /// <summary>
        /// When no column split exists and half the width exceeds SplittingSnapSize, the columns
        /// are split in half. The event is marked handled either way, and the vertical scroll
        /// splitter below does the same for rows.
        /// </summary>
        private void partHorizScrollSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!IsColumnSplitted)
            {
                double width = ViewAreaSize.Width / 2d;
                if (width > SplittingSnapSize)
                {
                    SplitColumn(width);
                }
            }
            e.Handled = true;
        }

        private void partVertScrollSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!IsRowSplitted)
            {
                double height = this.ViewAreaSize.Height / 2d;
                if (height > SplittingSnapSize)
                {
                    SplitRow(height);
                }
            }
            e.Handled = true;
        }
        #endregion Scroll Splitter Event

        #region EventTrigger

        /// <summary>
        /// Asks the document the tabs were dragged from to copy or move its selected sheets into
        /// this view's document at the drop index. The target document is passed as a native
        /// pointer, so it can differ from the source. Nothing happens while no target index was
        /// found.
        /// </summary>
        private void OnSheetDrop(SheetTabDragData dragData)
        {
            if (DocProxy != null && dragData.DropTargetIndex >= 0)
            {
                dragData.OwnerDocProxy.CopySelectedSheets(
                    this.DocProxy.GetNativePointer(),
                    dragData.DropTargetIndex,
                    dragData.Action == SheetTabDragData.ActionType.Move);
            }
        }

        private void OnRequestFocusEditView()
        {
            this.Frame.SetFocusMainView();
        }

        /// <summary>
        /// 선택된 시트가 변경되었음을 알린다.
        /// </summary>
        private void OnActiveTabChanged(int active, bool clearSelection)
        {
            // Only an actual change of the document's active sheet triggers the switch, the smart
            // tag refresh and the caption update. Clicking the tab that is already active does
            // nothing here.
            if (DocProxy != null)
            {
                if (this.DocProxy.GetActiveSheet() != active)
                {
                    this.DocProxy.SetActiveSheet(active, clearSelection, 3);
                    this.DocProxy.UpdateSmartTag(active);
                    this.Frame.UpdateCaption();
                }
            }
        }

        /// <summary>
        /// Changes one sheet's selection in the document only; callers refresh the tabs afterwards
        /// with UpdateSheetTab.
        /// </summary>
        private void OnSelectedTabChanged(int idx, bool isSelect)
        {
            if (DocProxy != null)
            {
                this.DocProxy.SetSelectedSheet(idx, isSelect);
                this.Frame.UpdateCaption();
            }
        }

        /// <summary>
        /// A protected book shows the locked-book error instead of opening the rename dialog. The
        /// rename action receives the frame's marker.
        /// </summary>
        private void OnTabDoubleClicked(int tabIndex)
        {
            if (DocProxy.GetEnableBookProtection())
            {
                Engine.Framework.ErrorMessageUsingKey("SSERROR_LOCKED_BOOK");
                return;
            }
            HclApp.ActorManager.Run("RenameSheetDlg", FrameProxy.GetMarker());
        }

        /// <summary>
        /// Adds the tab to the document's selection before opening the sheet tab context menu.
        /// </summary>
        private void OnTabContextMenu(int tabIndex)
        {
            if (DocProxy != null)
            {
                this.DocProxy.SetSelectedSheet(tabIndex, true);
            }

            HclApp.ContextMenuManager.Open(15/*WCID_SHEETTAB*/);
        }

        /// <summary>
        /// Appends one sheet after the last one. It does nothing while a range-picking dialog runs
        /// or a cell is being edited.
        /// </summary>
        private void OnAddSheetClicked()
        {
            if (DocProxy == null)
            {
                return;
            }
            if (FrameProxy != null)
            {
                if (FrameProxy.GetRunningPickRangeDialog(true) || FrameProxy.IsEditingCell())
                {
                    return;
                }
            }

            this.DocProxy.InsertSheets(this.DocProxy.GetSheets(), 1, true);
        }

        /// <summary>
        /// Maps WPF scroll event kinds to the engine's scroll command codes. A kind without a match
        /// yields -1, which is passed on unchanged.
        /// </summary>
        private int ConvertScrollCommandType(ScrollEventType eventType)
        {
            switch (eventType)
            {
                case ScrollEventType.EndScroll:
                    return (int)HCL_SCROLL_COMMAND.SB_ENDSCROLL;
                case ScrollEventType.First:
                    return (int)HCL_SCROLL_COMMAND.SB_TOP;
                case ScrollEventType.LargeDecrement:
                    return (int)HCL_SCROLL_COMMAND.SB_PAGEUP;
                case ScrollEventType.LargeIncrement:
                    return (int)HCL_SCROLL_COMMAND.SB_PAGEDOWN;
                case ScrollEventType.SmallDecrement:
                    return (int)HCL_SCROLL_COMMAND.SB_LINEUP;
                case ScrollEventType.SmallIncrement:
                    return (int)HCL_SCROLL_COMMAND.SB_LINEDOWN;
                case ScrollEventType.ThumbPosition:
                    return (int)HCL_SCROLL_COMMAND.SB_THUMBPOSITION;
                case ScrollEventType.ThumbTrack:
                    return (int)HCL_SCROLL_COMMAND.SB_THUMBTRACK;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Sends the command only to a pane that exists at that position in the current view mode
        /// and is an HclViewHost.
        /// </summary>
        private void OnScrollVIew(DocumentTabItem.ViewPos view, bool vertical, int ScrollCommandType, int pos)
        {
            HclViewHost viewHost = GetView(view) as HclViewHost;
            if (viewHost != null)
            {
                viewHost.OnScroll(vertical, ScrollCommandType, pos);
            }
        }

        /// <summary>
        /// The upper vertical bar scrolls both top-row panes together. The lower vertical bar does
        /// the same for the bottom row, and the left and right horizontal bars for the left and
        /// right columns, which keeps panes that share a bar aligned.
        /// </summary>
        private void OnVertScrollBar1Scrolling(ScrollEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            int pos = (int)e.NewValue;
            int ScrollCommandType = ConvertScrollCommandType(e.ScrollEventType);
            OnScrollVIew(DocumentTabItem.ViewPos.LeftTop, true, ScrollCommandType, pos);
            OnScrollVIew(DocumentTabItem.ViewPos.RightTop, true, ScrollCommandType, pos);
        }

        private void OnVertScrollBar2Scrolling(ScrollEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            int pos = (int)e.NewValue;
            int ScrollCommandType = ConvertScrollCommandType(e.ScrollEventType);
            OnScrollVIew(DocumentTabItem.ViewPos.LeftBottom, true, ScrollCommandType, pos);
            OnScrollVIew(DocumentTabItem.ViewPos.RightBottom, true, ScrollCommandType, pos);
        }

        private void OnHorizScrollBar1Scrolling(ScrollEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            int pos = (int)e.NewValue;
            int ScrollCommandType = ConvertScrollCommandType(e.ScrollEventType);
            OnScrollVIew(DocumentTabItem.ViewPos.LeftTop, false, ScrollCommandType, pos);
            OnScrollVIew(DocumentTabItem.ViewPos.LeftBottom, false, ScrollCommandType, pos);
        }

        private void OnHorizScrollBar2Scrolling(ScrollEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            int pos = (int)e.NewValue;
            int ScrollCommandType = ConvertScrollCommandType(e.ScrollEventType);
            OnScrollVIew(DocumentTabItem.ViewPos.RightTop, false, ScrollCommandType, pos);
            OnScrollVIew(DocumentTabItem.ViewPos.RightBottom, false, ScrollCommandType, pos);
        }

        /// <summary>
        /// Synthesized line-down event for the next-button case; the panes receive -1 as the
        /// position.
        /// </summary>
        private void OnVertScrollBar1NextButtonClicked()
        {
            ScrollEventArgs scrollEventArg = new ScrollEventArgs(ScrollEventType.SmallIncrement, -1);
            scrollEventArg.Source = GetVertScrollBar(0);
            OnVertScrollBar1Scrolling(scrollEventArg);
        }

        private void OnVertScrollBar2NextButtonClicked()
        {
            ScrollEventArgs scrollEventArg = new ScrollEventArgs(ScrollEventType.SmallIncrement, -1);
            scrollEventArg.Source = GetVertScrollBar(1);
            OnVertScrollBar2Scrolling(scrollEventArg);
        }

        private void OnHorizScrollBar1NextButtonClicked()
        {
            ScrollEventArgs scrollEventArg = new ScrollEventArgs(ScrollEventType.SmallIncrement, -1);
            scrollEventArg.Source = GetHorizScrollBar(0);
            OnHorizScrollBar1Scrolling(scrollEventArg);
        }

        private void OnHorizScrollBar2NextButtonClicked()
        {
            ScrollEventArgs scrollEventArg = new ScrollEventArgs(ScrollEventType.SmallIncrement, -1);
            scrollEventArg.Source = GetHorizScrollBar(1);
            OnHorizScrollBar2Scrolling(scrollEventArg);
        }
        #endregion EventTrigger

        /// <summary>
        /// Turns the tab area width and the left horizontal bar width into star weights that sum to
        /// 1000 and stores the tab share in the document. Weights 150 and 450 give a total of 600,
        /// so the result is 250 and 750. The bar weight is 1000 minus the tab weight, so rounding
        /// never changes the sum.
        /// </summary>
        private void SetChangedHorizScorllBarRatio()
        {
            if (partHorizScrollBar1ColDef != null && partTabAreaColDef != null)
            {
                double tabAreaWidth = partTabAreaColDef.Width.Value;
                double horzScrollWidth = partHorizScrollBar1ColDef.Width.Value;
                double totalWidth = tabAreaWidth + horzScrollWidth;
                int tabAreaWidthInPercent = (int)((1000 * tabAreaWidth) / totalWidth);
                int horzScrollWidthInPercent = 1000 - (int)((1000 * tabAreaWidth) / totalWidth);

                partTabAreaColDef.Width = new GridLength(tabAreaWidthInPercent, GridUnitType.Star);
                partHorizScrollBar1ColDef.Width = new GridLength(horzScrollWidthInPercent, GridUnitType.Star);
                DocProxy.SetSheetTabRatio(tabAreaWidthInPercent);
            }
        }

        #region DnD
        /// <summary>
        /// Tells the frame site to refuse drops and turn native views off for the duration of the
        /// drag. It also shows the insertion marker and clears any previous target.
        /// </summary>
        private void StartDrag()
        {
            this.Engine.FrameSite.AllowDrop(false);
            this.Engine.FrameSite.EnableNativeViews(false);
            this.dragFeedbackAdorner.Enable = true;
            this.dropTargetIndex = -1;
        }

        /// <summary>
        /// Undoes StartDrag once DoDragDrop has returned.
        /// </summary>
        private void EndDrag()
        {
            this.Engine.FrameSite.AllowDrop(true);
            this.Engine.FrameSite.EnableNativeViews(true);
            this.dragFeedbackAdorner.Enable = false;
            this.dropTargetIndex = -1;
        }

        /// <summary>
        /// Marks the start of a possible drag before the MouseDown handler runs.
        /// </summary>
        private void TabHolder_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = true;
        }

        /// <summary>
        /// Starts a tab drag when the press has lasted past the delay timer, the pointer moves with
        /// the left button still down, and the event did not come from a button inside the tab. On
        /// a protected book the drag still runs but allows no effect, which OnGiveFeedback shows
        /// with the prohibited cursor.
        /// </summary>
        private void TabHolder_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            HclSheetTabItem tabHolder = e.Source as HclSheetTabItem;
            if (!IsValidCopyMove || tabHolder == null ||
                (e.OriginalSource != null && e.OriginalSource is System.Windows.Controls.Button))
            {
                return;
            }

            DragDropEffects effects = DragDropEffects.All;
            if (isMouseDown)
            {
                if (Mouse.PrimaryDevice.LeftButton == MouseButtonState.Pressed)
                {
                    if (DocProxy.GetEnableBookProtection())
                    {
                        effects = DragDropEffects.None;
                    }

                    this.StartDrag();

                    // DoDragDrop runs a modal loop and returns only after a drop or cancel; the
                    // feedback, query and drag-over overrides run during it. Afterwards
                    // IsValidCopyMove is cleared, so a new press and delay are needed.
                    DragDrop.DoDragDrop(tabHolder, new SheetTabDragData(this.OwneDocProxy, this.SelectedTabIndexes), effects);

                    this.EndDrag();
                    IsValidCopyMove = false;
                }
            }
        }

        /// <summary>
        /// A release before the delay elapses stops the timer, so the press never becomes a drag.
        /// </summary>
        private void TabHolder_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (delayScrollingTimer.Enabled)
            {
                delayScrollingTimer.Stop();
            }
            IsValidCopyMove = false;
            isMouseDown = false;
        }

        /// <summary>
        /// While some other payload, not sheet tabs, is dragged over a tab with the left button and
        /// Alt held, the hovered tab becomes the active sheet with the selection cleared, and the
        /// strip is refreshed.
        /// </summary>
        private void TabHolder_DragEnter(object sender, DragEventArgs e)
        {
            DragDropKeyStates key = DragDropKeyStates.LeftMouseButton | DragDropKeyStates.AltKey;
            if ((e.KeyStates & key) == key
                && !e.Data.GetDataPresent(typeof(SheetTabDragData)))
            {
                HclSheetTabItem tabItem = e.Source as HclSheetTabItem;
                this.OnActiveTabChanged(tabItem.TabIndex, true);
                this.UpdateSheetTab();
            }
        }

        /// <summary>
        /// Chooses the drag cursor: prohibited when no effect is allowed, copy with Ctrl and move
        /// without it. Each has a single and a multiple form, depending on how many tabs are
        /// selected. A cursor whose file was missing is passed as null.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);
            if (e.Effects == DragDropEffects.None)
            {
                e.UseDefaultCursors = false;
                Mouse.SetCursor(prohibitedCursor);
            }
            else if (KeyUtil.IsCtrlPressed)
            {
                if (SelectedTabIndexes.Count > 1)
                {
                    Mouse.SetCursor(this.copyDocsCursor);
                }
                else
                {
                    Mouse.SetCursor(this.copyDocCursor);
                }
            }
            else
            {
                if (SelectedTabIndexes.Count > 1)
                {
                    Mouse.SetCursor(this.moveDocsCursor);
                }
                else
                {
                    Mouse.SetCursor(this.moveDocCursor);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Escape cancels the drag and clears the press state, so the next move does not restart
        /// it.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            base.OnQueryContinueDrag(e);
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                isMouseDown = false;
            }
        }

        /// <summary>
        /// Auto-scrolls the strip when the pointer is level with the tabs but past either end of
        /// the scroll viewer, one tab step per dragScrollingTimer period.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            Point cursor = e.GetPosition(this.partTabScrollViewer);
            /// auto scroll
            if ((0 <= cursor.Y) &&
                cursor.Y <= partTabHolderOutPanel.ActualHeight &&
                false == dragScrollingTimer.Enabled)
            {
                if (cursor.X < 0)
                {
                    ScrollToPrevSheet();
                    dragScrollingTimer.Start();
                }
                else if (cursor.X > partTabScrollViewer.ActualWidth)
                {
                    ScrollToNextSheet();
                    dragScrollingTimer.Start();
                }
            }

            // Finds the first tab whose horizontal span contains the pointer; only X is compared.
            // Past the last tab's right edge, the target becomes the position after it. With 4
            // tabs that is index 4, and the adorner draws its marker on the right side of the last
            // tab.
            FrameworkElement tabFounded = null;
            bool isNeedRightSpaceGuard = false;

            foreach (HclSheetTabItem tab in Items)
            {
                cursor = e.GetPosition(tab);
                if ((0 <= cursor.X) &&
                    cursor.X <= tab.ActualWidth)
                {
                    tabFounded = tab;
                    break;
                }
                else if (Items.IndexOf(tab) == Items.Count - 1 &&
                    tab.ActualWidth < cursor.X)
                {
                    tabFounded = tab;
                    isNeedRightSpaceGuard = true;
                }
            }
            if (tabFounded != null)
            {
                dragFeedbackAdorner.Update(tabFounded, isNeedRightSpaceGuard);
                dropTargetIndex = isNeedRightSpaceGuard ? Items.IndexOf(tabFounded) + 1 : Items.IndexOf(tabFounded);
            }
        }

        /// <summary>
        /// Leaving the control hides the insertion marker, but dropTargetIndex keeps its last value
        /// until EndDrag.
        /// </summary>
        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
            this.dragFeedbackAdorner.Enable = false;
            this.dragFeedbackAdorner.InvalidateVisual();
        }

        /// <summary>
        /// Only sheet tab payloads are handled. Ctrl at drop time makes the operation a copy,
        /// otherwise a move, and the index last computed in OnDragOver is the destination.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            if (e.Data.GetDataPresent(typeof(SheetTabDragData)))
            {
                SheetTabDragData dragData = (SheetTabDragData)e.Data.GetData(typeof(SheetTabDragData));

                if (KeyUtil.IsCtrlPressed)
                {
                    dragData.Action = SheetTabDragData.ActionType.Copy;
                }
                else
                {
                    dragData.Action = SheetTabDragData.ActionType.Move;
                }

                dragData.DropTargetIndex = this.dropTargetIndex;
                this.OnSheetDrop(dragData);

                this.dragFeedbackAdorner.Enable = false;
                this.dragFeedbackAdorner.InvalidateVisual();
            }
        }
        #endregion DnD

        #region Splitter
        /// <summary>
        /// Width, Offset의 값의 특수성.
        /// 0 => Collapse
        /// 1 => full size
        /// -1 => Not Assigned
        /// </summary>
        private void SplitGridRow(ref int offset)
        {
            // A real offset gives the top row that many pixels and the bottom row a star weight of
            // the remaining height. The ref parameter lets callers see the default chosen for a
            // negative input. In a 600 high area -1 becomes 300, so the rows are 300 px and 300*.
            // Showing the row splitter hides the vertical scroll splitter.
            GridUnitType unitType = GridUnitType.Star;

            if (offset == 0 || offset == 1)
            {
                // 수평 분할을 없앤다.
                MergeGridRow();
            }
            else
            {
                if (offset < 0)
                { // 디폴트인 경우 Grid 를 반반씩 보여준다.
                    offset = (int)(ViewAreaSize.Height / 2.0);
                }
                partRowSplitter.Visibility = Visibility.Visible;
                partVertScrollSplitter.Visibility = Visibility.Collapsed;
                unitType = GridUnitType.Pixel;
            }
            partTopRowDef.Height = new GridLength(offset, unitType);
            partBottomRowDef.Height = new GridLength(ViewAreaSize.Height - offset, GridUnitType.Star);
        }

        /// <summary>
        /// Same rules as SplitGridRow, applied to the left column. In an 800 wide area -1 becomes
        /// 400, so the columns are 400 px and 400*. Showing the column splitter hides the
        /// horizontal scroll splitter.
        /// </summary>
        private void SplitGridColumn(ref int offset)
        {
            GridUnitType unitType = GridUnitType.Star;

            if (offset == 0 || offset == 1)
            {
                // 수직 분할을 없앤다.
                MergeGridColumn();
            }
            else
            {
                if (offset < 0)
                { // 디폴트인 경우 Grid 를 반반씩 보여준다.
                    offset = (int)(this.ViewAreaSize.Width / 2d);
                }
                partColumnSplitter.Visibility = Visibility.Visible;
                partHorizScrollSplitter.Visibility = Visibility.Collapsed;
                unitType = GridUnitType.Pixel;
            }
            this.partLeftColumnDef.Width = new GridLength(offset, unitType);
            this.partRightColumnDef.Width = new GridLength(this.ViewAreaSize.Width - offset, GridUnitType.Star);
        }

        /// <summary>
        /// Hides the row splitter, shows the vertical scroll splitter again and hands the height to
        /// the bottom row. It only changes the grid; SplitRow is what notifies the frame.
        /// </summary>
        private void MergeGridRow()
        {
            partRowSplitter.Visibility = Visibility.Collapsed;
            partVertScrollSplitter.Visibility = Visibility.Visible;
            partTopRowDef.Height = new GridLength(0, GridUnitType.Star);
            partBottomRowDef.Height = new GridLength(this.ViewAreaSize.Height, GridUnitType.Star);
        }

        /// <summary>
        /// Column counterpart of MergeGridRow, handing the width to the left column.
        /// </summary>
        private void MergeGridColumn()
        {
            this.partColumnSplitter.Visibility = Visibility.Collapsed;
            this.partHorizScrollSplitter.Visibility = Visibility.Visible;
            this.partLeftColumnDef.Width = new GridLength(this.ViewAreaSize.Width, GridUnitType.Star);
            this.partRightColumnDef.Width = new GridLength(0, GridUnitType.Star);
        }

        /// <summary>
        /// Applies a row split of offset pixels to the grid, or merges for 0 or 1, and notifies the
        /// frame. A successful split also clears the remembered offset for the active sheet,
        /// because the split is now in place. A merge leaves remembered offsets alone. Any fraction
        /// of offset is dropped.
        /// </summary>
        public void SplitRow(double offset)
        {
            if (partTopRowDef == null || partBottomRowDef == null)
            {
                return;
            }

            int horzOffset = (int)offset;
            SplitGridRow(ref horzOffset);

            if (FrameProxy != null)
            {
                if (IsRowSplitted)
                {
                    FrameProxy.OnSplitHorz(horzOffset);
                    SetSplitInfoAt(DocProxy.GetActiveSheet(), -1, Orientation.Horizontal);
                }
                else
                {
                    FrameProxy.OnMergeHorz();
                }
            }
        }

        /// <summary>
        /// Column counterpart of SplitRow: the frame gets OnSplitVert with the final pixel offset,
        /// or OnMergeVert.
        /// </summary>
        public void SplitColumn(double offset)
        {
            if (partLeftColumnDef == null || partRightColumnDef == null)
            {
                return;
            }

            int pos = (int)offset;
            SplitGridColumn(ref pos);

            if (FrameProxy != null)
            {
                if (IsColumnSplitted)
                {
                    this.FrameProxy.OnSplitVert(pos);
                    SetSplitInfoAt(DocProxy.GetActiveSheet(), -1, Orientation.Vertical);
                }
                else
                {
                    this.FrameProxy.OnMergeVert();
                }
            }
        }

        /// <summary>
        /// Merges through SplitRow(0) so the frame is notified. MergeColumn passes 1, which
        /// SplitGridColumn treats the same way.
        /// </summary>
        public void MergeRow()
        {
            if (IsRowSplitted)
            {
                this.SplitRow(0);
            }
        }

        public void MergeColumn()
        {
            if (IsColumnSplitted)
            {
                this.SplitColumn(1);
            }
        }
        #endregion Splitter

        /// <summary>
        /// Height of the control above the bottom tab and scroll-bar band.
        /// </summary>
        public double ViewPanesHeight
        {
            get
            {
                return this.ActualHeight - partLeftTabAndScrollBarArea.ActualHeight;
            }
        }

        /// <summary>
        /// Stores an offset to restore for the active sheet. RecoverSplitState and the size-change
        /// handler apply it once there is room.
        /// </summary>
        public void NeedsRecoverSplitHorz(long height)
        {
            this.SetSplitInfoAt(DocProxy.GetActiveSheet(), (int)height, Orientation.Horizontal);
        }

        public void NeedsRecoverSplitVert(long width)
        {
            this.SetSplitInfoAt(DocProxy.GetActiveSheet(), (int)width, Orientation.Vertical);
        }

        /// <summary>
        /// Sets the grid tracks straight from frame coordinates without calling back into the
        /// frame, then creates or removes panes to match. A value of 0 or one beyond the area
        /// merges that direction. A negative value gets the half-size default from SplitGridColumn
        /// or SplitGridRow.
        /// </summary>
        public void SetSplitPos(int x, int y)
        {
            if (x == 0 || x > this.ViewAreaSize.Width)
            {
                MergeGridColumn();
            }
            else
            {
                SplitGridColumn(ref x);
            }

            if (y == 0 || y > this.ViewAreaSize.Height)
            {
                MergeGridRow();
            }
            else
            {
                SplitGridRow(ref y);
            }

            UpdatePane();
        }

        /// <summary>
        /// Adds the top-row panes for a new row split. Both top panes are created when the columns
        /// are already split, which is shown by a RightBottom pane; otherwise only LeftTop.
        /// </summary>
        public void SplitRowView()
        {
            if (GetView(DocumentTabItem.ViewPos.RightBottom) != null)
            {
                CreatePane(DocumentTabItem.ViewPos.LeftTop);
                CreatePane(DocumentTabItem.ViewPos.RightTop);
            }
            else
            {
                CreatePane(DocumentTabItem.ViewPos.LeftTop);
            }
        }

        /// <summary>
        /// Adds the left-column panes for a new column split while keeping the existing hosts on
        /// the right. MainView moves to RightBottom, and when the rows are split the old LeftTop
        /// host moves to RightTop.
        /// </summary>
        public void SplitColumnView()
        {
            if (GetView(DocumentTabItem.ViewPos.LeftTop) != null)
            {
                // The old LeftTop host is captured before CreatePane removes it from its position,
                // so it can be reinstalled at RightTop.
                HclViewHost leftbottomViewHost = GetView(DocumentTabItem.ViewPos.LeftTop) as HclViewHost;
                CreatePane(DocumentTabItem.ViewPos.LeftTop);
                CreatePane(DocumentTabItem.ViewPos.LeftBottom);
                SetView(DocumentTabItem.ViewPos.RightTop, leftbottomViewHost);
                SetView(DocumentTabItem.ViewPos.RightBottom, MainView);
            }
            else
            {
                CreatePane(DocumentTabItem.ViewPos.LeftBottom);
                SetView(DocumentTabItem.ViewPos.RightBottom, MainView);
            }
        }

        /// <summary>
        /// Removes the top-row panes: both of them with a column split, else only LeftTop.
        /// </summary>
        public void MergeRowView()
        {
            if (GetView(DocumentTabItem.ViewPos.RightBottom) != null)
            {
                RemoveView(DocumentTabItem.ViewPos.LeftTop);
                RemoveView(DocumentTabItem.ViewPos.RightTop);
            }
            else
            {
                RemoveView(DocumentTabItem.ViewPos.LeftTop);
            }
        }

        /// <summary>
        /// Reverse of SplitColumnView: the right-column hosts survive and move left. With the rows
        /// split, the RightTop host is saved, every position is removed, then the saved host goes
        /// to LeftTop and MainView to LeftBottom.
        /// </summary>
        public void MergeColumnView()
        {
            if (GetView(DocumentTabItem.ViewPos.LeftTop) != null)
            {
                HclViewHost rightbottom = GetView(DocumentTabItem.ViewPos.RightTop) as HclViewHost;
                // Casts 0 through 3 to ViewPos, so it covers whichever positions those values
                // name.
                for (int i = 0; i < 4; i++)
                {
                    if (GetView((DocumentTabItem.ViewPos)i) is HclViewHost)
                    {
                        RemoveView((DocumentTabItem.ViewPos)i);
                    }
                }
                SetView(DocumentTabItem.ViewPos.LeftTop, rightbottom);
                SetView(DocumentTabItem.ViewPos.LeftBottom, MainView);
            }
            else
            {
                RemoveView(DocumentTabItem.ViewPos.LeftBottom);
                RemoveView(DocumentTabItem.ViewPos.RightBottom);
                SetView(DocumentTabItem.ViewPos.LeftBottom, MainView);
            }
        }

        /// <summary>
        /// Replaces any host at the position with a new one bound to the frame proxy. The old host
        /// is taken off the grid but not disposed.
        /// </summary>
        private void CreatePane(DocumentTabItem.ViewPos pos)
        {
            if (GetView(pos) != null)
            {
                RemoveView(pos);
            }

            HclViewHost viewHost = new HclViewHost(FrameProxy, pos);
            SetView(pos, viewHost);
        }

        /// <summary>
        /// Reconciles the panes with the splitter state. The locals, which shadow the properties of
        /// the same name, tell whether LeftTop and RightBottom panes exist. The this-qualified
        /// properties tell whether the splitters are visible, and a mismatch creates or removes the
        /// panes for that direction.
        /// </summary>
        public void UpdatePane()
        {
            bool IsRowSplitted = GetView(DocumentTabItem.ViewPos.LeftTop) != null ? true : false;
            bool IsColumnSplitted = GetView(DocumentTabItem.ViewPos.RightBottom) != null ? true : false;

            if (this.IsRowSplitted != IsRowSplitted)
            {
                if (this.IsRowSplitted)
                {
                    SplitRowView();
                }
                else
                {
                    MergeRowView();
                }
            }
            if (this.IsColumnSplitted != IsColumnSplitted)
            {
                if (this.IsColumnSplitted)
                {
                    SplitColumnView();
                }
                else
                {
                    MergeColumnView();
                }
            }
        }
        #endregion Methods

        #region GotoMenuItems

        /// <summary>
        /// The button Id is the sheet index written by UpdateGotoSubMenu.
        /// </summary>
        private void gotoMenuItem_Clicked(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            GotoFromPopup(int.Parse(button.Id));
        }

        /// <summary>
        /// The list position differs from the sheet index when sheets are hidden, so the index is
        /// read from the item's Tag.
        /// </summary>
        private void gotoList_Commanding(object sender, EventArgs e)
        {
            List list = sender as List;
            if (list == null)
            {
                return;
            }
            GotoFromPopup((int)((list.GetItemAt(list.SelectedIndex) as Data).Tag));
        }

        /// <summary>
        /// Activates the chosen sheet with the selection cleared and closes the menu. Nothing
        /// happens when the helper proxy says the active sheet cannot change now.
        /// </summary>
        private void GotoFromPopup(int index)
        {
            if (!HclUtilProxy.IsChangeActiveSheet())
            {
                return;
            }

            GetTabAt(index);
            OnActiveTabChanged(index, true);
            partGoto.IsSubmenuOpen = false;
        }
        #endregion

        #region SheetNavigationEvents

        /// <summary>
        /// Handles presses on a tab. Each allowed press starts the drag delay unless it is already
        /// running, and resets the drag permission. Right-click activates the tab and, outside
        /// viewer mode, opens the context menu.
        /// </summary>
        private void TabHolder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!HclUtilProxy.IsChangeActiveSheet())
            {
                return;
            }

            if (!delayScrollingTimer.Enabled)
            {
                IsValidCopyMove = false;
                delayScrollingTimer.Start();
            }

            HclSheetTabItem selected = sender as HclSheetTabItem;
            int newIndex = Items.IndexOf(sender);

            if (newIndex < 0 || newIndex > Items.Count - 1)
            {
                return;
            }

            // A plain left double-click outside viewer mode opens the rename dialog and ends
            // handling, so no activation follows.
            if (e.LeftButton == MouseButtonState.Pressed
                && e.ClickCount == 2 && !HclApp.Instance.IsViewer()
                && Keyboard.Modifiers == ModifierKeys.None)
            {
                OnTabDoubleClicked(ActiveTabIndex);
                e.Handled = true;
                return;
            }

            // The modifiers must match exactly: Ctrl alone toggles the selection of an inactive
            // tab, and Shift alone selects a range. Any other combination, none included,
            // activates the tab.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    if (!selected.IsActivated)
                    {
                        OnSelectedTabChanged(newIndex, !selected.IsSelected);
                        this.UpdateSheetTab();
                    }
                }
                else if (Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    int start = ActiveTabIndex;
                    int end = newIndex;
                    // Swaps start and end with three XORs so that start is the smaller one. An
                    // active tab 5 and a clicked tab 2 give the range 2 to 5, and each tab outside
                    // it is deselected.
                    if (start > end)
                    {
                        end ^= start;
                        start ^= end;
                        end ^= start;
                    }
                    for (int i = 0; i < Items.Count; i++)
                    {
                        OnSelectedTabChanged(i, i >= start && i <= end);
                    }
                    this.UpdateSheetTab();
                }
                else
                {
                    // UnselectOthers decides whether activating drops the current multi-selection;
                    // the strip then scrolls to show the tab.
                    OnActiveTabChanged(newIndex, UnselectOthers(selected));
                    ScrollToActivatedTab(newIndex);
                }
            }
            if (e.RightButton == MouseButtonState.Pressed)
            {
                OnActiveTabChanged(newIndex, UnselectOthers(selected, true));
                if (!HclApp.Instance.IsViewer())
                {
                    OnTabContextMenu(newIndex);
                }
            }
        }

        /// <summary>
        /// Returns true when activating clickedItem should clear other selections; needClear is
        /// true only when every tab is selected. A left click clears when all tabs are selected or
        /// the clicked one is not, so clicking inside a partial group keeps it. A right click
        /// clears only for an unselected tab. With A and B of A, B, C selected, left-clicking B
        /// keeps them and C clears.
        /// </summary>
        private bool UnselectOthers(HclSheetTabItem clickedItem, bool isRightClicked = false)
        {
            bool needClear = true;
            foreach (HclSheetTabItem tab in Items)
            {
                if (tab.IsSelected == false)
                {
                    needClear = false;
                    break;
                }
            }

            bool clear = false;

            if (isRightClicked && !clickedItem.IsSelected)
            {
                clear = true;
            }

            if (!isRightClicked)
            {
                if (needClear)
                {
                    clear = true;
                }
                else if (!clickedItem.IsSelected)
                {
                    clear = true;
                }
            }
            return clear;
        }
        /// <summary>
        /// Disables first and previous at the left end and next and last at the right end, then
        /// records the offset for later restores.
        /// </summary>
        private void partTabScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (partTabScrollViewer == null ||
                partFirst == null || partPrev == null || partNext == null || partLast == null)
            {
                return;
            }

            if (this.partTabScrollViewer.HorizontalOffset == 0)
            {
                partFirst.IsEnabled = false;
                partPrev.IsEnabled = false;
            }
            else
            {
                partFirst.IsEnabled = true;
                partPrev.IsEnabled = true;
            }

            if (partTabScrollViewer.ScrollableWidth <= partTabScrollViewer.HorizontalOffset)
            {
                partLast.IsEnabled = false;
                partNext.IsEnabled = false;
            }
            else
            {
                partLast.IsEnabled = true;
                partNext.IsEnabled = true;
            }

            lastHorizOffset = partTabScrollViewer.HorizontalOffset;
        }

        /// <summary>
        /// Reapplies the last recorded offset after the viewer resizes.
        /// </summary>
        private void partTabScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            partTabScrollViewer.ScrollToHorizontalOffset(lastHorizOffset);
        }

        /// <summary>
        /// First and last jump to the strip ends; previous and next step one tab at a time.
        /// </summary>
        private void partFirst_Click(object sender, RoutedEventArgs e)
        {
            partTabScrollViewer.ScrollToLeftEnd();
        }

        private void partPrev_Click(object sender, RoutedEventArgs e)
        {
            ScrollToPrevSheet();
        }

        private void partNext_Click(object sender, RoutedEventArgs e)
        {
            ScrollToNextSheet();
        }

        private void partLast_Click(object sender, RoutedEventArgs e)
        {
            partTabScrollViewer.ScrollToRightEnd();
        }

        private void partAddSheet_Click(object sender, RoutedEventArgs e)
        {
            if (!HclUtilProxy.IsChangeActiveSheet())
            {
                return;
            }

            if (!DocProxy.GetEnableBookProtection()
                && HclDRMManagerProxy.Instance.CheckActionExecute(53769/*SSMID_EX_SHEET_INSERT*/))
            {
                OnAddSheetClicked();
            }
        }
        #endregion SheetNavigationEvents

        #region TabOperation

        /// <summary>
        /// Scrolls the strip so the tab at active keeps a 15 pixel margin from either edge, taking
        /// its position as the sum of the earlier tabs' ActualWidth. With tabs 100 wide, active 3,
        /// offset 0 and viewport 350, the tab spans 300 to 400. Since 400 reaches past 335, the
        /// offset becomes 400 + 15 - 350 = 65. A value of -1, or no scroll viewer, does nothing.
        /// </summary>
        public void ScrollToActivatedTab(int active)
        {
            if (active == -1 || partTabScrollViewer == null)
            {
                return;
            }

            //indexed tab의 x offset     
            double tabOffset = 0;
            double tabWidth = (Items[active] as HclSheetTabItem).ActualWidth;

            for (int i = 0; i < active; i++)
            {
                tabOffset = tabOffset + (Items[i] as HclSheetTabItem).ActualWidth;
            }

            double viewOffset = partTabScrollViewer.HorizontalOffset;
            double viewPortSize = partTabScrollViewer.HorizontalOffset + partTabScrollViewer.ViewportWidth;
            double tabSize = tabOffset + (Items[active] as HclSheetTabItem).ActualWidth;

            // A zero-width tab, for example one not yet measured, leaves no position to aim at, so
            // the strip goes to its right end.
            if (tabOffset == tabSize)
            {
                partTabScrollViewer.ScrollToRightEnd();
            }

            if (tabOffset <= (viewOffset + 15) || (tabSize) >= (viewPortSize - 15))
            {
                if (tabOffset <= viewOffset + 15)
                {
                    partTabScrollViewer.ScrollToHorizontalOffset(tabOffset - 15);
                }
                else if (tabSize >= viewPortSize - 15 && (active + 1) != Items.Count)
                {
                    partTabScrollViewer.ScrollToHorizontalOffset(tabSize + 15 - partTabScrollViewer.ViewportWidth);
                }
            }

            if (active + 1 == Items.Count)
            {
                partTabScrollViewer.ScrollToRightEnd();
            }

            // Records the offset read before scrolling; ScrollChanged overwrites it with the new
            // one once the scroll is applied.
            lastHorizOffset = viewOffset;
        }

        /// <summary>
        /// Returns the tab whose span contains the current offset by comparing consecutive tab
        /// start offsets; an offset past every start falls to the last tab. With tabs 100 wide and
        /// offset 250 the answer is 2.
        /// </summary>
        private int GetViewingTabIndex()
        {
            double tabOffset = 0;
            double offset = partTabScrollViewer.HorizontalOffset;

            for (int tabIndex = 0; tabIndex < Items.Count - 1; tabIndex++)
            {
                double start = GetTabHorizontalOffset(tabIndex);
                tabOffset = GetTabHorizontalOffset(tabIndex + 1);

                if (start <= offset && offset < tabOffset)
                {
                    return tabIndex;
                }
            }
            return Items.Count - 1;
        }

        /// <summary>
        /// Left edge of a tab in strip coordinates, found by summing the widths of the tabs before
        /// it. Out-of-range indexes are clamped, so callers may pass -1 or Count, and a strip with
        /// one tab or none returns 0.
        /// </summary>
        private double GetTabHorizontalOffset(int tabIndex)
        {
            if (Items.Count <= 1)
            {
                return 0;
            }

            if (tabIndex < 0)
            {
                tabIndex = 0;
            }
            else if (tabIndex > Items.Count - 1)
            {
                tabIndex = Items.Count - 1;
            }

            double offset = 0;
            HclSheetTabItem tab = null;
            for (int i = 0; i < tabIndex; i++)
            {
                tab = GetTabAt(i);
                if (tab != null)
                {
                    offset += tab.ActualWidth;
                }
            }
            return offset;
        }

        /// <summary>
        /// Previous and next step by whole tabs from the tab in view: from offset 250 with 100-wide
        /// tabs, previous goes to 100 and next to 300. A single tab leaves nothing to step to.
        /// </summary>
        private void ScrollToPrevSheet()
        {
            if (Items.Count < 2)
            {
                return;
            }
            partTabScrollViewer.ScrollToHorizontalOffset(GetTabHorizontalOffset(GetViewingTabIndex() - 1));
        }

        private void ScrollToNextSheet()
        {
            if (Items.Count < 2)
            {
                return;
            }
            partTabScrollViewer.ScrollToHorizontalOffset(GetTabHorizontalOffset(GetViewingTabIndex() + 1));
        }

        private HclSheetTabItem GetTabAt(int index)
        {
            return Items.GetItemAt(index) as HclSheetTabItem;
        }

        /// <summary>
        /// Returns -1 when nothing is stored for the sheet.
        /// </summary>
        private int GetSplitInfoAt(int index, Orientation orientation)
        {
            SplitRecoverOffset targetOffset = new SplitRecoverOffset(-1, -1);
            if (sheetSplitInfo.TryGetValue(index, out targetOffset))
            {
                return orientation == Orientation.Horizontal ?
                               targetOffset.Horizontal : targetOffset.Vertical;
            }

            return -1;
        }

        /// <summary>
        /// Updates one direction for a sheet. An existing entry whose two directions both become -1
        /// is removed. A new entry is added even when offset is -1, with the other direction set to
        /// -1. Setting sheet 2 horizontal to 150 creates {150, -1}, and setting it back to -1
        /// removes the entry.
        /// </summary>
        private void SetSplitInfoAt(int index, int offset, Orientation orientation)
        {
            if (sheetSplitInfo.ContainsKey(index))
            {
                if (orientation == Orientation.Horizontal)
                {
                    sheetSplitInfo[index].Horizontal = offset;
                }
                else
                {
                    sheetSplitInfo[index].Vertical = offset;
                }

                if (sheetSplitInfo[index].Horizontal == -1 && sheetSplitInfo[index].Vertical == -1)
                {
                    sheetSplitInfo.Remove(index);
                }
            }
            else
            {
                SplitRecoverOffset newOffset = orientation == Orientation.Horizontal ?
                    new SplitRecoverOffset(offset, -1) : new SplitRecoverOffset(-1, offset);
                sheetSplitInfo.Add(index, newOffset);
            }
        }

        /// <summary>
        /// Creates a tab given its position as index, hooks all tab mouse and drag handlers,
        /// appends it, and restores the strip offset so that appending does not scroll the strip.
        /// </summary>
        private HclSheetTabItem AddTab(string caption)
        {
            HclSheetTabItem item = new HclSheetTabItem(Items.Count, caption);
            item.MouseDown += new MouseButtonEventHandler(TabHolder_MouseDown);
            item.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(TabHolder_PreviewMouseLeftButtonDown);
            item.PreviewMouseMove += new MouseEventHandler(TabHolder_PreviewMouseMove);
            item.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(TabHolder_PreviewMouseLeftButtonUp);
            item.DragEnter += new DragEventHandler(TabHolder_DragEnter);
            Items.Insert(Items.Count, item);

            if (partTabScrollViewer != null)
            {
                partTabScrollViewer.ScrollToHorizontalOffset(lastHorizOffset);
            }
            return item;
        }

        /// <summary>
        /// Unhooks the handlers AddTab attached before removing the tab, so the removed tab no
        /// longer calls back into this view.
        /// </summary>
        private void RemoveTab(int index)
        {
            HclSheetTabItem item = Items.GetItemAt(index) as HclSheetTabItem;
            item.MouseDown -= new MouseButtonEventHandler(TabHolder_MouseDown);
            item.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(TabHolder_PreviewMouseLeftButtonDown);
            item.PreviewMouseMove -= new MouseEventHandler(TabHolder_PreviewMouseMove);
            item.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(TabHolder_PreviewMouseLeftButtonUp);
            item.DragEnter -= new DragEventHandler(TabHolder_DragEnter);
            Items.RemoveAt(index);
        }

        /// <summary>
        /// Switches the grid back to the normal-view hosts. The page layout hosts leave the grid,
        /// then the normal hosts are either rebuilt for the frame's current split status or
        /// re-added as they were, and HclView becomes MainView.
        /// </summary>
        public void SetHclView()
        {
            foreach (KeyValuePair<DocumentTabItem.ViewPos, FrameworkElement> item in HclPageLayoutViews)
            {
                HclViewHost hclViewHost = item.Value as HclViewHost;
                this.partMainGrid.Children.Remove(hclViewHost);
            }

            if (FrameProxy.IsNeedRelocationView())
            {
                RelocationViewHost(false);
            }
            else
            {
                ReplaceViewHost(false);
            }
            this.MainView = HclView;
        }

        /// <summary>
        /// Page layout counterpart of SetHclView. The first call creates HclPageLayoutView, at
        /// RightBottom when the split status includes a vertical split (VERT or ALL) and at
        /// LeftBottom otherwise, then lays out the panes from the split status.
        /// </summary>
        public void SetPageLayoutView()
        {
            int splitStatus = FrameProxy.GetSplitStatus();

            foreach (KeyValuePair<DocumentTabItem.ViewPos, FrameworkElement> item in nativeViews)
            {
                HclViewHost hclViewHost = item.Value as HclViewHost;
                this.partMainGrid.Children.Remove(hclViewHost);
            }

            if (HclPageLayoutView == null)
            {
                var viewPos = DocumentTabItem.ViewPos.LeftBottom;
                if (splitStatus == (int)HCL_SPLIT_VIEW_INFO.SPLIT_VIEW_VERT || splitStatus == (int)HCL_SPLIT_VIEW_INFO.SPLIT_VIEW_ALL)
                {
                    viewPos = DocumentTabItem.ViewPos.RightBottom;
                }

                HclPageLayoutView = new HclViewHost(FrameProxy, viewPos);
                RelocationViewHost(true);
            }
            else
            {
                if (FrameProxy.IsNeedRelocationView())
                {
                    RelocationViewHost(true);
                }
                else
                {
                    ReplaceViewHost(true);
                }
            }
            this.MainView = HclPageLayoutView;
        }

        /// <summary>
        /// Rebuilds one pane set from FrameProxy.GetSplitStatus, reusing hosts where the old set
        /// had a matching position and creating new ones elsewhere. It fills the set named by its
        /// argument through SetView's IsPLView flag, not the set of the document's current mode. A
        /// status outside the four handled values leaves the set empty.
        /// </summary>
        private void RelocationViewHost(bool bSetPLViewHost)
        {
            var PLViewHost = bSetPLViewHost ? HclPageLayoutView : HclView;
            var views = bSetPLViewHost ? HclPageLayoutViews : nativeViews;
            HclViewHost leftTop = null;
            HclViewHost rightTop = null;
            HclViewHost leftBottom = null;
            HclViewHost rightBottom = null;

            switch (FrameProxy.GetSplitStatus())
            {
                case (int)HCL_SPLIT_VIEW_INFO.SPLIT_VIEW_NONE:
                    leftBottom = PLViewHost;
                    break;

                // After a column split, the old RightTop host moves to LeftTop; the main host
                // takes LeftBottom.
                case (int)HCL_SPLIT_VIEW_INFO.SPLIT_VIEW_HORZ:
                    if (views.ContainsKey(DocumentTabItem.ViewPos.RightBottom))
                    {
                        leftTop = GetView(views, DocumentTabItem.ViewPos.RightTop) as HclViewHost;
                        leftBottom = PLViewHost;
                    }
                    else
                    {
                        leftTop = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.LeftTop);
                        leftBottom = PLViewHost;
                    }
                    break;

                // A set that already had a column split keeps both of its bottom hosts. Otherwise
                // a new left host is made and the main host goes right.
                case (int)HCL_SPLIT_VIEW_INFO.SPLIT_VIEW_VERT:
                    if (views.ContainsKey(DocumentTabItem.ViewPos.RightBottom))
                    {
                        leftBottom = GetView(views, DocumentTabItem.ViewPos.LeftBottom) as HclViewHost;
                        rightBottom = GetView(views, DocumentTabItem.ViewPos.RightBottom) as HclViewHost;
                    }
                    else
                    {
                        leftBottom = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.LeftBottom);
                        rightBottom = PLViewHost;
                    }
                    break;

                // The main host takes RightBottom. The old LeftBottom is kept when there was a
                // column split, and the old LeftTop moves to RightTop when only the rows were
                // split. Each other position gets a new host.
                case (int)HCL_SPLIT_VIEW_INFO.SPLIT_VIEW_ALL:
                    if (GetView(views, DocumentTabItem.ViewPos.RightBottom) != null)
                    {
                        leftTop = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.LeftTop);
                        rightTop = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.RightTop);
                        leftBottom = GetView(views, DocumentTabItem.ViewPos.LeftBottom) as HclViewHost;
                        rightBottom = PLViewHost;
                    }
                    else if (GetView(views, DocumentTabItem.ViewPos.LeftTop) != null)
                    {
                        leftTop = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.LeftTop);
                        leftBottom = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.LeftBottom);
                        rightTop = GetView(views, DocumentTabItem.ViewPos.LeftTop) as HclViewHost;
                        rightBottom = PLViewHost;
                    }
                    else
                    {
                        leftTop = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.LeftTop);
                        leftBottom = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.LeftBottom);
                        rightTop = new HclViewHost(FrameProxy, DocumentTabItem.ViewPos.RightTop);
                        rightBottom = PLViewHost;
                    }
                    break;
            }

            // Only the dictionary is cleared here; the callers have already taken the old hosts
            // off the grid.
            views.Clear();

            if (leftTop != null)
            {
                SetView(DocumentTabItem.ViewPos.LeftTop, leftTop, bSetPLViewHost);
            }
            if (leftBottom != null)
            {
                SetView(DocumentTabItem.ViewPos.LeftBottom, leftBottom, bSetPLViewHost);
            }
            if (rightTop != null)
            {
                SetView(DocumentTabItem.ViewPos.RightTop, rightTop, bSetPLViewHost);
            }
            if (rightBottom != null)
            {
                SetView(DocumentTabItem.ViewPos.RightBottom, rightBottom, bSetPLViewHost);
            }
        }

        /// <summary>
        /// Puts the hosts already recorded for one mode back on the grid at their positions,
        /// without changing the split layout.
        /// </summary>
        private void ReplaceViewHost(bool bSetPLViewHost)
        {
            if (bSetPLViewHost)
            {
                foreach (KeyValuePair<DocumentTabItem.ViewPos, FrameworkElement> item in HclPageLayoutViews)
                {
                    HclViewHost hclViewHost = item.Value as HclViewHost;
                    SetView(item.Key, hclViewHost, bSetPLViewHost);
                }
            }
            else
            {
                foreach (KeyValuePair<DocumentTabItem.ViewPos, FrameworkElement> item in nativeViews)
                {
                    HclViewHost viewHost = item.Value as HclViewHost;
                    SetView(item.Key, viewHost, bSetPLViewHost);
                }
            }
        }

        /// <summary>
        /// Places a host in the grid, records it in the current view mode's dictionary if that
        /// position is free there, and attaches the position's shared HclViewScroll. Two-argument
        /// calls resolve to this overload, because C# prefers a candidate that needs no default
        /// parameter. An occupied position keeps its existing dictionary entry; CreatePane removes
        /// the old host first.
        /// </summary>
        public void SetView(DocumentTabItem.ViewPos viewPos, HclViewHost view)
        {
            this.SetGrid(viewPos, view);

            if (DocProxy.IsPageLayoutViewMode())
            {
                if (!HclPageLayoutViews.ContainsKey(viewPos))
                {
                    HclPageLayoutViews.Add(viewPos, view);
                }
            }
            else
            {
                if (!nativeViews.ContainsKey(viewPos))
                {
                    nativeViews.Add(viewPos, view);
                }
            }

            view.SetViewScroll(GetViewScroll(viewPos));
            view.SetViewPos(viewPos);
        }

        /// <summary>
        /// Same as the overload above, except that IsPLView picks the dictionary instead of the
        /// document mode. The relocation code uses it while filling a set that may belong to the
        /// other mode.
        /// </summary>
        public void SetView(DocumentTabItem.ViewPos viewPos, HclViewHost view, bool IsPLView = false)
        {
            this.SetGrid(viewPos, view);

            if (IsPLView)
            {
                if (!HclPageLayoutViews.ContainsKey(viewPos))
                {
                    HclPageLayoutViews.Add(viewPos, view);
                }
            }
            else
            {
                if (!nativeViews.ContainsKey(viewPos))
                {
                    nativeViews.Add(viewPos, view);
                }
            }

            view.SetViewScroll(GetViewScroll(viewPos));
            view.SetViewPos(viewPos);
        }

        /// <summary>
        /// Puts the host in row and column 0 for left or top and 2 for right or bottom. It detaches
        /// the host from whatever parent holds it, then adds it to the main grid, or parks it in
        /// viewHost when the template is not applied yet.
        /// </summary>
        private void SetGrid(DocumentTabItem.ViewPos viewPos, HclViewHost view)
        {
            int row = -1;
            int column = -1;

            switch (viewPos)
            {
                case DocumentTabItem.ViewPos.LeftTop:
                    row = 0;
                    column = 0;
                    break;
                case DocumentTabItem.ViewPos.RightTop:
                    row = 0;
                    column = 2;
                    break;
                case DocumentTabItem.ViewPos.LeftBottom:
                    row = 2;
                    column = 0;
                    break;
                case DocumentTabItem.ViewPos.RightBottom:
                    row = 2;
                    column = 2;
                    break;
            }

            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);

            // Detaching comes first because a WPF element can have only one visual parent, and a
            // host moved between positions is still a child of the grid.
            DependencyObject parent = VisualTreeHelper.GetParent(view);

            if (parent is Panel)
            {
                (parent as Panel).Children.Remove(view);
            }
            else if (parent is ContentControl)
            {
                (parent as ContentControl).Content = null;
            }
            else if (parent is Decorator)
            {
                (parent as Decorator).Child = null;
            }

            if (partMainGrid != null)
            {
                partMainGrid.Children.Add(view);
            }
            else
            {
                viewHost = view;
            }
        }

        /// <summary>
        /// Looks up the host at a position in the current view mode's set, or returns null when
        /// there is none.
        /// </summary>
        public FrameworkElement GetView(DocumentTabItem.ViewPos viewPos)
        {
            FrameworkElement view = null;
            if (DocProxy.IsPageLayoutViewMode())
            {
                HclPageLayoutViews.TryGetValue(viewPos, out view);
            }
            else
            {
                nativeViews.TryGetValue(viewPos, out view);
            }

            return view;
        }

        public FrameworkElement GetView(Dictionary<DocumentTabItem.ViewPos, FrameworkElement> views, DocumentTabItem.ViewPos viewPos)
        {
            FrameworkElement view = null;
            views.TryGetValue(viewPos, out view);

            return view;
        }

        /// <summary>
        /// Takes the host off the grid and out of the current mode's set without disposing it.
        /// Absent positions are ignored.
        /// </summary>
        public void RemoveView(DocumentTabItem.ViewPos viewPos)
        {
            Dictionary<DocumentTabItem.ViewPos, FrameworkElement> views = DocProxy.IsPageLayoutViewMode() ? HclPageLayoutViews : nativeViews;
            if (!views.ContainsKey(viewPos))
            {
                return;
            }
            partMainGrid.Children.Remove(views[viewPos]);
            views.Remove(viewPos);
        }

        /// <summary>
        /// Creates the position's scroll adapter on first use and reuses it afterwards, so moving
        /// hosts keep working with the same one.
        /// </summary>
        public HclViewScroll GetViewScroll(DocumentTabItem.ViewPos viewPos)
        {
            HclViewScroll viewScroll = null;
            viewScrolls.TryGetValue(viewPos, out viewScroll);

            if (viewScroll == null)
            {
                viewScroll = new HclViewScroll(this, viewPos);
                viewScrolls.Add(viewPos, viewScroll);
            }
            return viewScroll;
        }

        /// <summary>
        /// A value of false hides each pane of the current mode and shows a screen capture of the
        /// pane area in their place; true reverses it. The state flag makes repeated calls with the
        /// same value do nothing.
        /// </summary>
        public void EnableNativeViews(bool enable)
        {
            Dictionary<DocumentTabItem.ViewPos, FrameworkElement> views = DocProxy.IsPageLayoutViewMode() ? HclPageLayoutViews : nativeViews;
            if (!enable && isEnableNativeViews)
            {
                foreach (FrameworkElement sheetView in views.Values)
                {
                    sheetView.Visibility = Visibility.Hidden;
                }
                this.partOverlappedImage.Source = this.CaptureMainGrid();
                this.partOverlappedImage.Visibility = Visibility.Visible;
                isEnableNativeViews = false;
            }
            else if (enable && !isEnableNativeViews)
            {
                partOverlappedImage.Visibility = Visibility.Hidden;
                foreach (FrameworkElement sheetView in views.Values)
                {
                    sheetView.Visibility = Visibility.Visible;
                }
                isEnableNativeViews = true;
            }
        }

        /// <summary>
        /// Copies the screen rectangle covering the pane area, the main grid width by ViewAreaSize
        /// height converted to device pixels, into a BitmapSource. It returns null before the
        /// template is applied.
        /// </summary>
        private BitmapSource CaptureMainGrid()
        {
            if (partMainGrid == null || partTabRowDef == null)
            {
                return null;
            }

            Rect realArea = CoordinateUtil.DipRectToPixelRect(new Rect(0, 0, this.partMainGrid.ActualWidth, ViewAreaSize.Height));

            using (System.Drawing.Bitmap captureBitmap = new System.Drawing.Bitmap((int)realArea.Width, (int)realArea.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (System.Drawing.Graphics captureGraphics = System.Drawing.Graphics.FromImage(captureBitmap))
                {
                    // In right-to-left layout PointToScreen(0, 0) gives the grid's right edge, so
                    // the width is subtracted to start the copy at the left.
                    Point captureOffset = partMainGrid.PointToScreen(new Point(0, 0));
                    if (this.partMainGrid.FlowDirection == FlowDirection.RightToLeft)
                    {
                        captureOffset.X = captureOffset.X - partMainGrid.ActualWidth;
                    }
                    captureGraphics.CopyFromScreen((int)captureOffset.X, (int)captureOffset.Y, 0, 0, captureBitmap.Size);
                    IntPtr hBitmap = captureBitmap.GetHbitmap();
                    BitmapSource retVal = Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                                                                                IntPtr.Zero,
                                                                                Int32Rect.Empty,
                                                                                BitmapSizeOptions.FromEmptyOptions());
                    // The GDI bitmap handle returned by GetHbitmap is released once the
                    // BitmapSource has been created from it.
                    NativeMethods.DeleteObject(hBitmap);
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Lays out the bottom band from enableTabArea and visibleHorizScrollBar. With either
        /// shown, the row sizes to its content and the tab area keeps its last measured width as
        /// star weight. The tab area spans three columns when the bar is hidden, and its splitter
        /// appears only when both are shown. A hidden bar collapses both bar borders; with neither
        /// shown the row height becomes 0*.
        /// </summary>
        private void UpdateVisibleTabAreaAndHorizScrollBar()
        {
            if (partTabAreaColDef.ActualWidth > 0)
            {
                tabAreaWidth = partTabAreaColDef.ActualWidth;
            }
            if (enableTabArea || visibleHorizScrollBar)
            {
                if (enableTabArea)
                {
                    partSheetTabGrid.Visibility = Visibility.Visible;
                    partTabAreaColDef.Width = new GridLength(tabAreaWidth, GridUnitType.Star);
                }
                else
                {
                    partSheetTabGrid.Visibility = Visibility.Collapsed;
                    partTabAreaColDef.Width = new GridLength(0, GridUnitType.Star);
                }

                if (enableTabArea && !visibleHorizScrollBar)
                {
                    partLeftTabAndScrollBarArea.SetValue(Grid.ColumnSpanProperty, 3);
                }
                else
                {
                    partLeftTabAndScrollBarArea.SetValue(Grid.ColumnSpanProperty, 1);
                }

                if (enableTabArea && visibleHorizScrollBar)
                {
                    partTabAreaSplitter.Visibility = Visibility.Visible;
                }
                else
                {
                    partTabAreaSplitter.Visibility = Visibility.Collapsed;
                }

                if (visibleHorizScrollBar)
                {
                    partHorizScrollBar1Border.Visibility = Visibility.Visible;
                    this.ApplyHorizScrollBarRatio();
                    partHorizScrollSplitterColDef.Width = new GridLength(0, GridUnitType.Star);
                    partHorizScrollBar2Border.Visibility = Visibility.Visible;
                }
                else
                {
                    partHorizScrollBar1Border.Visibility = Visibility.Collapsed;
                    partHorizScrollBar1ColDef.Width = new GridLength(0, GridUnitType.Auto);
                    partHorizScrollSplitterColDef.Width = new GridLength(1, GridUnitType.Auto);
                    partHorizScrollBar2Border.Visibility = Visibility.Collapsed;
                }
                partTabRowDef.Height = new GridLength(1, GridUnitType.Auto);
            }
            else
            {
                partTabRowDef.Height = new GridLength(0, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Reads the tab area share, in parts of 1000, from the document and splits the two columns
        /// by it. A value outside 0 to 1000 is replaced by 500 and written back. A share of 300
        /// gives weights of 300* and 700*.
        /// </summary>
        private void ApplyHorizScrollBarRatio()
        {
            if (DocProxy != null && partTabAreaColDef != null && partHorizScrollBar1ColDef != null)
            {
                int tabAreaWidthInPercent = DocProxy.GetSheetTabRatio();
                int totalWidth = 1000;

                if (tabAreaWidthInPercent < 0 || tabAreaWidthInPercent > totalWidth)
                {
                    tabAreaWidthInPercent = totalWidth / 2;
                    DocProxy.SetSheetTabRatio(tabAreaWidthInPercent);
                }

                partTabAreaColDef.Width = new GridLength(tabAreaWidthInPercent, GridUnitType.Star);
                partHorizScrollBar1ColDef.Width = new GridLength(totalWidth - tabAreaWidthInPercent, GridUnitType.Star);

            }
        }

        /// <summary>
        /// The vertical bar column sizes to its content when shown and gets a 0* width when hidden.
        /// </summary>
        private void UpdateVisibleVertScrollBar()
        {
            if (partVertScrollRowDef != null)
            {
                if (visibleVertScrollBar)
                {
                    partVertScrollRowDef.Width = new GridLength(1, GridUnitType.Auto);
                }
                else
                {
                    partVertScrollRowDef.Width = new GridLength(0, GridUnitType.Star);
                }
            }
        }

        /// <summary>
        /// With isShow true, hides the panes behind a capture and positions the preview lines for
        /// whichever scroll or cross splitter is dragging. The column line's X is the change minus
        /// the right column width, clamped to between -width and 0; the row line's Y is the top row
        /// height plus the change, clamped to 0 through height. An 800 wide area, a 0 wide right
        /// column and a change of -300 give an X of -300.
        /// </summary>
        private void ShowPreviewLine(bool isShow, double horizOffset, double vertOffset)
        {
            if (isShow)
            {
                EnableNativeViews(false);

                double colOffset = horizOffset - partRightColumnDef.ActualWidth;
                double rowOffset = partTopRowDef.ActualHeight + vertOffset;

                if (colOffset > 0)
                {
                    colOffset = 0;
                }
                else if (colOffset < -ViewAreaSize.Width)
                {
                    colOffset = -ViewAreaSize.Width;
                }

                if (rowOffset < 0)
                {
                    rowOffset = 0;
                }
                else if (rowOffset > ViewAreaSize.Height)
                {
                    rowOffset = ViewAreaSize.Height;
                }

                if (partVertScrollSplitter.IsDragging)
                {
                    rowSplitPreviewLineTT.Y = rowOffset;
                    partRowSplitPreviewLine.Visibility = Visibility.Visible;
                }
                else if (partHorizScrollSplitter.IsDragging)
                {
                    colSplitPreviewLineTT.X = colOffset;
                    partColumnSplitPreviewLine.Visibility = Visibility.Visible;
                }
                else if (partCrossSplitter.IsDragging)
                {
                    colSplitPreviewLineTT.X = colOffset;
                    rowSplitPreviewLineTT.Y = rowOffset;
                    partColumnSplitPreviewLine.Visibility = Visibility.Visible;
                    partRowSplitPreviewLine.Visibility = Visibility.Visible;
                }
            }
            else
            {
                partRowSplitPreviewLine.Visibility = Visibility.Collapsed;
                partColumnSplitPreviewLine.Visibility = Visibility.Collapsed;
                EnableNativeViews(true);
            }
        }

        /// <summary>
        /// Opens or closes the shared scroll tooltip. With a target, the tooltip is placed against
        /// the bar's track, left of vertical bars and above horizontal ones. Its offset is bound to
        /// the track's decrease button, so it moves with the thumb. Closing also clears the text.
        /// </summary>
        private void OpenScrollToopTip(bool isOpen, ScrollBarImpl target, bool vert, double offset)
        {
            if (scrollToolTip == null)
            {
                return;
            }

            if (isOpen)
            {
                if (target != null)
                {
                    this.scrollToolTip.PlacementTarget = target.Track;

                    if (vert)
                    {
                        scrollToolTip.Placement = PlacementMode.Left;
                    }
                    else
                    {
                        scrollToolTip.Placement = PlacementMode.Top;
                    }

                    /// 실제 해당 스크롤바가 쓰인 Border 컨트롤의 높이나 너비값을 직접적으로 바인딩한다.
                    var verticalOffsetBinding = new Binding()
                    {
                        Source = target.Track.DecreaseRepeatButton,
                        Mode = BindingMode.OneWay
                    };

                    if (vert)
                    {
                        /// 수직형 스크롤바는 Height값이 증가하면 위치가 변결되므로
                        /// 실제 해당 Height를 측정해서 뷰 간격으로 사용한다.
                        verticalOffsetBinding.Path = new PropertyPath("ActualHeight");
                        scrollToolTip.SetBinding(System.Windows.Controls.ToolTip.VerticalOffsetProperty, verticalOffsetBinding);
                    }
                    else
                    {
                        /// 수평형 스크롤바는 Width값이 증가하면 위치가 변결되므로
                        /// 실제 해당 Width를 측정해서 뷰 간격으로 사용한다.
                        verticalOffsetBinding.Path = new PropertyPath("ActualWidth");
                        scrollToolTip.SetBinding(System.Windows.Controls.ToolTip.HorizontalOffsetProperty, verticalOffsetBinding);
                    }
                }

                if (string.IsNullOrEmpty(this.scrollToolTip.Content as string))
                {
                    this.scrollToolTip.IsOpen = true;
                }
            }
            else
            {
                this.scrollToolTip.Content = null;
                this.scrollToolTip.IsOpen = false;
            }

        }

        /// <summary>
        /// Refills the goto menu with visible sheets only. From 15 tabs on, hidden ones counted, it
        /// builds one scrollable single-column list whose items hold the sheet index in Tag. Below
        /// 15 it builds one checkable button per sheet with the index as Id. With sheets 0 to 3 and
        /// sheet 1 hidden, the list positions 0, 1 and 2 are tagged 0, 2 and 3.
        /// </summary>
        private void UpdateGotoSubMenu()
        {
            if (Items == null || partGoto == null)
            {
                return;
            }

            this.partGoto.Clear();

            if (Items.Count >= 15)
            {
                DataSource dataSource = new DataSource(Engine);
                int activeIndex = 0;

                for (int i = 0; i < Items.Count; i++)
                {
                    HclSheetTabItem tabItem = GetTabAt(i);
                    if (tabItem != null && DocProxy.IsVisibleSheet(i))
                    {
                        Data data = new Data(tabItem.Caption);
                        data.Tag = i;
                        dataSource.Add(data);
                        if (tabItem.IsActivated)
                        {
                            // The list position, not the sheet index, is kept, because hidden
                            // sheets are skipped in the list.
                            activeIndex = dataSource.Count - 1;
                        }
                    }
                }

                List list = List.Create(Engine);
                list.IsFixColCount = true;
                list.ColCount = 1;
                list.Height = -2;
                list.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                list.IsForcedVirtual = true;
                list.Style = ListItemStyle.TextOnly;
                list.ItemsSource = dataSource;
                list.ToolTipVisibility = false;
                list.ContainerType = ContainerType.ButtonMenu;
                list.SelectedIndex = activeIndex;
                list.Commanding += gotoList_Commanding;
                this.partGoto.Width = -1;
                this.partGoto.Add(list);
            }
            else
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    HclSheetTabItem tabItem = GetTabAt(i);
                    if (tabItem != null && DocProxy.IsVisibleSheet(i))
                    {
                        Button item = Button.Create(Engine);
                        item.Caption = tabItem.Caption;
                        item.Parent = this.partGoto;
                        item.Id = i.ToString();
                        if (item.Id == ActiveTabIndex.ToString())
                        {
                            item.IsChecked = true;
                        }
                        else
                        {
                            item.IsChecked = false;
                        }
                        item.ContainerType = ContainerType.ButtonMenu2;
                        item.IsSupportMnemonic = false;
                        item.Commanding += gotoMenuItem_Clicked;
                        this.partGoto.Add(item);
                    }
                }

                this.partGoto.SubmenuResizeType = ResizeType.Horizontal;
                this.partGoto.SetPopupPlacementMode(PlacementMode.AbsolutePoint);
            }
            this.partGoto.IsClearedForMeasure = true;
            this.partGoto.ResetMeasure();
        }

        /// <summary>
        /// Stacks the tabs so each visible tab draws above the one to its right and the active tab
        /// is above all of them. With 4 visible tabs and tab 2 active, the z values are 4, 3, 5 and
        /// 1.
        /// </summary>
        private void UpdateVisibleSheetTabOverlay()
        {
            int first = Items.Count;
            int last = first + 1;
            foreach (HclSheetTabItem item in Items)
            {
                if (item.Visibility == Visibility.Visible)
                {
                    item.ZIndex = first;
                    first--;
                }

                if (item.IsActivated)
                {
                    item.ZIndex = last;
                }
            }
        }

        /// <summary>
        /// Re-applies a remembered split for the active sheet when that direction is not split now
        /// and the offset fits: rows are checked against the bottom row height, columns against the
        /// left column width. A successful SplitRow or SplitColumn then clears the remembered
        /// value.
        /// </summary>
        private void RecoverSplitState()
        {
            int horzOffset = GetSplitInfoAt(DocProxy.GetActiveSheet(), Orientation.Horizontal);
            int vertOffset = GetSplitInfoAt(DocProxy.GetActiveSheet(), Orientation.Vertical);

            if (!IsRowSplitted && horzOffset > -1 && horzOffset <= partBottomRowDef.ActualHeight)
            {
                this.SplitRow(horzOffset);
            }
            if (!IsColumnSplitted && vertOffset > -1 && vertOffset <= partLeftColumnDef.ActualWidth)
            {
                this.SplitColumn(vertOffset);
            }
        }

        /// <summary>
        /// Hides both scroll splitters while the document reports IsWindowFixed, and shows them
        /// otherwise.
        /// </summary>
        private void UpdateScrollSplitter()
        {
            if (DocProxy != null && partHorizScrollSplitter != null && partVertScrollSplitter != null)
            {
                if (DocProxy.IsWindowFixed())
                {
                    partHorizScrollSplitter.Visibility = Visibility.Collapsed;
                    partVertScrollSplitter.Visibility = Visibility.Collapsed;
                }
                else
                {
                    partHorizScrollSplitter.Visibility = Visibility.Visible;
                    partVertScrollSplitter.Visibility = Visibility.Visible;
                }
            }
        }
        #endregion TabOperation
    }
}
