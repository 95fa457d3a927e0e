/*
 * Keeps every top-level FrameWindow the engine creates: each frame is built through the UX XML
 * loader, stored under a counter-based id, and also kept in a list ordered by activation, so the
 * last entry is always the most recently activated frame. Frame events feed back into that state:
 * activation makes a frame current and moves it to the list's end, and closing removes it and
 * makes the new last entry current. Init supplies the loader, path, context-menu and dialog
 * managers that CreateFrame, the font setter and the RTL setter dereference, so it has to run
 * after construction and before them. Skin, culture and UX XML changes re-initialise engine-wide
 * managers and then reload every open frame. Window helpers tile, cascade, enable and disable
 * frames and walk the Win32 z-order to find modal system dialogs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using System.Runtime.InteropServices;
using Talretec.Controls.Native;
using System.Reflection;
using System.Diagnostics;
using Talretec.Util;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Input;
using System.Threading;

namespace Talretec.Frame
{
    public sealed class FrameManager : IFrameManagerSite, IDisposable
    {
        /// <summary>
        /// Counter read and post-incremented by GetNewFrameId, so ids run "0", "1", "2" and so on.
        /// Nothing resets it, so an id is not handed out twice by one manager.
        /// </summary>
        private int frameId;

        // 현재 활성화된 프레임
        private FrameWindow currentFrame;

        // Frame 종류
        private Dictionary<string, FrameWindow> frames;

        // 단축키 정의
        private ShortCutManager shortCutManager;

        /// <summary>
        /// Created lazily on the first RegisterEventHandler call. Keys compare by value, so a
        /// second registration of the same (view id, event name) pair makes Dictionary.Add throw.
        /// Handlers are bound to views only when CheckViewEventHandler runs.
        /// </summary>
        private Dictionary<Tuple<string /* id */, string /* eventName */>, ViewEventHandler> eventHandlerMap;

        private FontFamily currentFontFamily;
        private PathManager pathManager;

        private Talretec.Frame.Loader.UxXmlLoader uxXmlLoader;

        private ContextMenuManager contextMenuManager;
        private DlgManager dlgManager;

        /// <summary>
        /// Activation order of the live frames: frame_Activated moves a frame to the end,
        /// frame_Closed makes the last remaining entry current, and tiling fills cells starting
        /// from the last entry.
        /// </summary>
        private List<FrameWindow> sortedFrames;

        /// <summary>
        /// Static, so it is shared by every FrameManager instance. It is a FIFO of window handles
        /// whose close request arrived while another close was still being sent inside
        /// frame_NotifyClose; each completed close posts WM_CLOSE to the oldest entry and removes
        /// it.
        /// </summary>
        private static List<IntPtr> frameWindowHandles = new List<IntPtr>();
        /// <summary>
        /// Static flag that is true only while the dispatcher callback in frame_NotifyClose is
        /// inside its SendMessage call.
        /// </summary>
        private static bool isQueryClose = false;
        /// <summary>
        /// 이 값이 true일때는 Dispatcher를 거치지 않고 바로 닫도록 하여
        /// 빠른 처리가 가능하도록 함
        /// </summary>
        public bool isAsyncAllClose = false;

        /// <summary>
        /// WM_CLOSE is the standard close message. The two DS_ values are dialog style bits tested
        /// against GWL_STYLE in the system dialog searches.
        /// </summary>
        private const uint WM_CLOSE = 0x0010;
        private const int DS_MODALFRAME = 0x0080;
        private const int DS_SETFOREGROUND = 0x0200;

        #region PostMessage

        /// <summary>
        /// PostMessage queues the message and returns at once; SendMessage below blocks until the
        /// target window has processed it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

        #endregion

        public Dictionary<string, FrameWindow> Frames
        {
            get { return frames; }
        }

        private FrameEngine FrameEngine { get; set; }

        /// <summary>
        /// Supplied by Init. Skin, culture, UX XML and RTL changes copy their new values into it,
        /// and the IsRtlLayout getter prefers its stored value over the culture.
        /// </summary>
        private ThemeInfo ThemeInfo { get; set; } // For hnctheme

        public IDictionary<ShortCutMode, ShortCutMap> ShortCutMaps
        {
            get { return shortCutManager.ShortCutMaps; }
        }

        /// <summary>
        /// 확장기능 매니저 (FrameEngine의 것).
        /// </summary>
        public Talretec.Foundation.UI.Addin.AddinManager AddinManager
        {
            get { return FrameEngine.AddinManager; }
        }

        /// <summary>
        /// Set once by the first frame_Loaded and never cleared, so jump-list registration,
        /// FirstFrameLoaded and the reset warning run at most once per manager.
        /// </summary>
        private bool isFirstFrameLoaded;
        public event EventHandler FirstFrameLoaded;

        /// <summary>
        /// Only the collections and the shortcut manager are created here; the loader and the other
        /// managers arrive later through Init.
        /// </summary>
        public FrameManager(FrameEngine frameEngine)
        {
            this.FrameEngine = frameEngine;

            frames = new Dictionary<string, FrameWindow>();
            sortedFrames = new List<FrameWindow>();

            shortCutManager = new ShortCutManager();
        }

        #region IDisposable 멤버

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A second call returns at the first check. Handlers are removed from each frame before it
        /// is disposed, so events that frame raises afterwards no longer reach this manager. After
        /// disposal frames is null; GetCount then reports 0 and FindSystemDialogHandle returns
        /// IntPtr.Zero.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (frames != null)
                {
                    foreach (FrameWindow frame in frames.Values)
                    {
                        UnregisterEvent(frame);

                        frame.Dispose();
                    }
                    frames = null;
                }

                sortedFrames = null;
                eventHandlerMap = null;
                shortCutManager = null;
                uxXmlLoader = null;
                pathManager = null;

                contextMenuManager = null;
                dlgManager = null;
            }

            disposed = true;
        }

        #endregion

        private void UnregisterEvent(FrameWindow frame)
        {
            if (frame != null)
            {
                frame.Loaded -= frame_Loaded;
                frame.StateChanged -= frame_StateChanged;
                frame.Closed -= frame_Closed;
                frame.Activated -= frame_Activated;
                frame.NotifyClose -= frame_NotifyClose;
            }

            // Clears every FirstFrameLoaded subscriber, even when frame is null, so Dispose leaves
            // the event without handlers.
            this.FirstFrameLoaded = null;
        }

        /// <summary>
        /// A null assignment is ignored, so once set the property is never cleared; when the last
        /// frame closes it keeps referring to that frame. Each assignment also makes the frame's
        /// native window the application's MainWindow; if the native object is not a Window, the
        /// as-cast gives null and MainWindow is set to null.
        /// </summary>
        public FrameWindow CurrentFrame
        {
            get { return currentFrame; }
            set
            {
                if (value == null)
                {
                    return;
                }

                currentFrame = value;
                Application.Current.MainWindow = currentFrame.GetNativeImpl() as Window;
            }
        }

        /// <summary>
        /// While false, the next frame activation is not redirected to an enabled window (a window
        /// list turns it off before it closes and activates the chosen frame); that activation
        /// turns it back on.
        /// </summary>
        public bool IsEnabledAutoActivate { get; set; } = true;

        /// <summary>
        /// The value is always stored, but it is pushed to frames, the context menu manager and the
        /// dialog manager only when at least one frame exists. CreateFrame applies the stored value
        /// to each new frame, so a font set before any frame exists still takes effect.
        /// </summary>
        public FontFamily CurrentFontFamily
        {
            get { return currentFontFamily; }

            set
            {
                currentFontFamily = value;

                if (frames == null || frames.Count == 0)
                {
                    return;
                }

                foreach (FrameWindow frame in frames.Values)
                {
                    frame.SetFontFamily(currentFontFamily);
                }

                contextMenuManager.SetFontFamily(currentFontFamily);
                dlgManager.SetFontFamily(currentFontFamily);
            }
        }

        /// <summary>
        /// The workspace is updated with flag -1 only when the current frame's WorkspaceManager
        /// finds the id and the result is a WorkspaceItem; otherwise nothing happens.
        /// </summary>
        public void UpdateWorkspace(string id)
        {
            if (CurrentFrame != null && CurrentFrame.WorkspaceManager != null)
            {
                WorkspaceItem workspace = CurrentFrame.WorkspaceManager.Find(id, false) as WorkspaceItem;

                if (workspace != null)
                {
                    workspace.Update(-1);
                }
            }
        }

        /// <summary>
        /// Forwards to the current frame with the chosen priority and does nothing when there is no
        /// current frame.
        /// </summary>
        public void Update(int flag,
            Talretec.Controls.Views.FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Loaded)
        {
            if (CurrentFrame == null)
            {
                return;
            }

            CurrentFrame.UpdateUsingPriority(flag, updatePriority);
        }

        public string GetFirstShortCutString(string commandName)
        {
            if (CurrentFrame != null)
            {
                return CurrentFrame.GetFirstShortCutString(commandName);
            }

            return null;
        }

        /// <summary>
        /// 서비스 모드: 확장기능의 ServiceToolBox를 웹뷰와 함께 현재 프레임의 도구 상자 영역에 띄운다.
        /// ServiceToolBox에 Url이 있으면 웹뷰가 그 주소를 연다.
        /// </summary>
        /// <param name="addinId">확장기능 아이디</param>
        /// <param name="serviceToolBoxId">ServiceToolBox 아이디</param>
        /// <param name="view">도구 상자에 넣을 웹뷰</param>
        /// <returns>성공여부</returns>
        public bool RunServiceMode(string addinId, string serviceToolBoxId, ITalretecFrameWebView view)
        {
            // The view has to be a FrameworkElement as well, because it is attached to a control
            // host. The tool box is built and the URL loaded only on the first call for a tool box
            // id; later calls just show the existing one. The result is true when Show returns a
            // non-null element.
            FrameworkElement viewElement = view as FrameworkElement;
            if (CurrentFrame == null || CurrentFrame.ToolBoxPanel == null || viewElement == null)
            {
                return false;
            }

            if (CurrentFrame.ToolBoxPanel.IsExist(serviceToolBoxId) == false)
            {
                string url = null;
                // CreateToolBox fills url through the ref parameter; a null or empty result means
                // the web view is not told to load anything.
                Talretec.Controls.Widgets.ToolBox toolBox = AddinManager.CreateToolBox(addinId, serviceToolBoxId, ref url);
                if (toolBox == null)
                {
                    return false;
                }

                Talretec.Controls.Widgets.CustomControlHost host = Talretec.Controls.Widgets.CustomControlHost.Create(FrameEngine.ControlEngine);
                host.Attach(viewElement);
                toolBox.Add(host);
                CurrentFrame.ToolBoxPanel.Add(toolBox);

                if (string.IsNullOrEmpty(url) == false)
                {
                    view.LoadUrl(url);
                }
            }

            return CurrentFrame.ToolBoxPanel.Show(serviceToolBoxId) != null;
        }

        /// <summary>
        /// 커멘드에 지정된 모든 단축키 문자열.
        /// </summary>
        public IList<string> GetShortcutStrings(string commandName)
        {
            return shortCutManager.GetShortCutStrings(commandName);
        }

        public event EventHandler AllFrameClosed;

        /// <summary>
        /// 프레임이 만들어진 뒤 발생한다 (sender: FrameWindow).
        /// </summary>
        public event EventHandler FrameCreated;

        /// <summary>
        /// 프레임이 닫힐 때, 정리되기 전에 발생한다 (sender: FrameWindow).
        /// </summary>
        public event EventHandler FrameClosed;

        public event EventHandler SkinChanged;

        public event EventHandler CultureChanged;
        
        public event EventHandler UxXmlChanged;

        /// <summary>
        /// A null or empty skin name keeps the current skin and skips all re-initialisation, yet
        /// SkinChanged is still raised, always with a null sender. The new name is set on the path
        /// manager before the image and skin managers are re-initialised, so they run with it
        /// already in place.
        /// </summary>
        public void ChangeSkin(string skinName)
        {
            // skin은 없을 수 있고 기본 skin을 사용할 경우.
            if (!string.IsNullOrEmpty(skinName))
            {
                FrameEngine.ControlEngine.PathManager.SkinName = skinName;
                FrameEngine.ControlEngine.ImageManager.Init();
                this.ThemeInfo.SkinName = skinName;

                FrameEngine.ControlEngine.SkinManager.Init(false);
                FrameEngine.ControlEngine.SkinManager.InitInternal();
            }

            if (SkinChanged != null)
            {
                SkinChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns early when the name equals PathManager.CultureName by ordinal, case-sensitive
        /// comparison, so "en-US" and "en-us" count as different. GetCultureInfo throws for an
        /// unknown name after PathManager.CultureName has already been changed.
        /// </summary>
        public void ChangeCulture(string cultureName)
        {
            if (FrameEngine.ControlEngine.PathManager.CultureName == cultureName)
            {
                return;
            }

            FrameEngine.ControlEngine.PathManager.CultureName = cultureName;
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo(cultureName);
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(cultureName);
            
            // The string, image, context menu, smart tag, command and data source managers are all
            // re-initialised before the frame loop, so each frame's LoadFrame runs after them.
            FrameEngine.ControlEngine.StringManager.Init();
            FrameEngine.ControlEngine.ImageManager.Init();
            FrameEngine.ControlEngine.ContextMenuManager.Init();
            FrameEngine.ControlEngine.SmartTagManager.Init(null);

            FrameEngine.CommandManager.Init();
            FrameEngine.DataSourceManager.Init();

            // Each frame is fully reloaded from the UX XML, has its workspaces adjusted by
            // framework options, gets its last menu tab reselected, and then re-raises Loaded
            // before its selected tab id is cleared and it is updated with flag -1.
            foreach (FrameWindow frame in Frames.Values)
            {
                FrameEngine.UxXmlLoader.LoadFrame(frame, true);

                InitWorkspace(frame);

                frame.SelectMenuTab(frame.LastMenuTabId, true, true);
                frame.HideMenuTabsExcludeNormal();
                frame.OccurLoadedEvent();
                frame.SelectedMenuTabId = null;
                frame.OccurUpdateMenuTabEvent();
                frame.Update(-1);
            }

            FrameEngine.ControlEngine.SkinManager.Init(false);
            
            // IsRtlCulture - Culture를 기준으로 UI 방향 전환
            if (PathManager.IsRtlCulture(cultureName))
            {
                IsRtlLayout = true;
            }
            else
            {
                IsRtlLayout = false;
            }

            ThemeInfo.CultureName = cultureName; // For hnctheme

            if (CultureChanged != null)
            {
                CultureChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A current frame is required, because it is dereferenced on the first line. isReload is
        /// true only when the name differs from PathManager.UxXmlName; with the same name, frames
        /// are reloaded with isReload false and their workspaces are neither saved nor reset.
        /// </summary>
        public void ChangeUxXml(string uxXmlName, bool restoreWorkspace = false)
        {
            string tab = CurrentFrame.SelectedMenuTabId;

            // 기존 UxXmlName과 변경된 UxXmlName이 같을 때에는 UI 초기화를 하지 않아야 함.
            bool isReload = false;
            if (FrameEngine.ControlEngine.PathManager.UxXmlName != uxXmlName)
            {
                isReload = true;
            }

            FrameEngine.ControlEngine.PathManager.UxXmlName = uxXmlName;

            ChangeCulture(FrameEngine.ControlEngine.PathManager.CultureName);

            FrameEngine.DataSourceManager.Init();
            FrameEngine.CommandManager.Init();

            // The shortcut manager is re-initialised against the control engine after the command
            // manager, before the frames reload.
            shortCutManager.Init(FrameEngine.ControlEngine);

            FrameEngine.ControlEngine.ImageManager.Init();
            FrameEngine.ControlEngine.ContextMenuManager.Init();
            FrameEngine.ControlEngine.SmartTagManager.Init(null);

            // First phase: every frame is flagged IsChangingUxXml, its open workspace ids are
            // saved (only when restoring and the name changed), and it is reloaded, rearranged and
            // made to re-raise Loaded. The flag is cleared only in the second loop, after
            // UxXmlChanged has been raised.
            foreach (FrameWindow frame in
                FrameEngine.FrameManager.Frames.Values)
            {
                frame.IsChangingUxXml = true;

                if (restoreWorkspace == true)
                {
                    if (isReload == true)
                    {
                        frame.WorkspaceManager.SaveOpeningWorkspacesId();
                    }
                }

                FrameEngine.UxXmlLoader.LoadFrame(frame, isReload);

                // Main parts are rearranged for the frame's current full-screen state right after
                // the reload.
                frame.ArrangeMainParts(frame.IsFullScreen, false);

                frame.HideMenuTabsExcludeNormal();

                frame.OccurLoadedEvent();

                // The hide is repeated after the Loaded handlers have run.
                frame.HideMenuTabsExcludeNormal();

                frame.SelectedMenuTabId = null;
                frame.LastMenuTabId = null;

                // Tab selection is reset: both the selected and the last menu tab ids are cleared
                // and the first tool box tab is selected.
                frame.SelectFirstToolBoxTab();

                if (isReload == true)
                {
                    InitWorkspace(frame);
                }
            }

            FrameEngine.ControlEngine.SkinManager.Init(false);
            
            ThemeInfo.UxXmlName = uxXmlName; // For hnctheme

            if (UxXmlChanged != null)
            {
                UxXmlChanged(null, EventArgs.Empty);
            }

            // Second phase: saved workspaces are reopened only after UxXmlChanged listeners have
            // run, and only under the same restore-and-changed condition used when they were
            // saved.
            foreach (FrameWindow frame in FrameEngine.FrameManager.Frames.Values)
            {
                if (restoreWorkspace == true)
                {
                    if (isReload == true)
                    {
                        frame.WorkspaceManager.OpenSavedWorkspace();
                    }
                }

                frame.IsChangingUxXml = false;
            }
        }

        /// <summary>
        /// The getter returns ThemeInfo.IsRtlLayout when it has a value and otherwise derives the
        /// direction from the culture held by the PathManager given to Init. The setter updates
        /// every frame, the context menu and dialog managers, and ThemeInfo, so after any
        /// assignment the getter returns the stored value.
        /// </summary>
        public bool IsRtlLayout
        {
            get
            {
                if (ThemeInfo != null && ThemeInfo.IsRtlLayout != null)
                {
                    return ThemeInfo.IsRtlLayout.Value;
                }

                return PathManager.IsRtlCulture(pathManager.CultureName);
            }

            set
            {
                if (frames != null)
                {
                    foreach (FrameWindow frame in frames.Values)
                    {
                        frame.UseRtlLayout(value);
                    }
                }

                contextMenuManager.UseRtlLayout(value);
                dlgManager.UseRtlLayout(value);
                ThemeInfo.IsRtlLayout = value; // For hnctheme
            }
        }

        /// <summary>
        /// This property and the ones after it store nothing here; each reads and writes the
        /// matching RecentManager setting of the control engine.
        /// </summary>
        public bool IsBallonTip
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsBallonTip; }
            set { FrameEngine.ControlEngine.RecentManager.IsBallonTip = value; }
        }

        public bool IsShowToastTip
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsShowToastTip; }
            set { FrameEngine.ControlEngine.RecentManager.IsShowToastTip = value; }
        }

        public bool IsShowRecentFileList
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsShowRecentFileList; }
            set { FrameEngine.ControlEngine.RecentManager.IsShowRecentFileList = value; }
        }

        public bool UseOtherAppRecentFileList
        {
            get { return FrameEngine.ControlEngine.RecentManager.UseOtherAppRecentFileList; }
            set { FrameEngine.ControlEngine.RecentManager.UseOtherAppRecentFileList = value; }
        }

        public bool UseTempFileRecentFileList
        {
            get { return FrameEngine.ControlEngine.RecentManager.UseTempFileRecentFileList; }
            set { FrameEngine.ControlEngine.RecentManager.UseTempFileRecentFileList = value; }
        }

        public bool IsFontNamePreview
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsFontNamePreview; }
            set { FrameEngine.ControlEngine.RecentManager.IsFontNamePreview = value; }
        }

        public bool IsCategoryFontNameCombo
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsCategoryFontNameCombo; }
            set { FrameEngine.ControlEngine.RecentManager.IsCategoryFontNameCombo = value; }
        }

        public bool HasRecentFontName
        {
            get { return FrameEngine.ControlEngine.RecentManager.HasRecentFontName; }
            set { FrameEngine.ControlEngine.RecentManager.HasRecentFontName = value; }
        }

        public int MaxRecentFileCount
        {
            get { return FrameEngine.ControlEngine.RecentManager.MaxRecentFileCount; }
            set { FrameEngine.ControlEngine.RecentManager.MaxRecentFileCount = value; }
        }

        public int MaxRecentFontCount
        {
            get { return FrameEngine.ControlEngine.RecentManager.MaxRecentFontCount; }
            set { FrameEngine.ControlEngine.RecentManager.MaxRecentFontCount = value; }
        }

        public bool IsNotifyUnLicenseFont
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsNotifyUnLicenseFont; }
            set { FrameEngine.ControlEngine.RecentManager.IsNotifyUnLicenseFont = value; }
        }

        /// <summary>
        /// type 0 tiles column by column and 1 row by row; any other value leaves every frame where
        /// it is. With exactly two frames the type is swapped, so asking for 0 gives two
        /// side-by-side columns and asking for 1 gives two stacked rows.
        /// </summary>
        public void WindowAlignTile(int type)
        {
            const int VERTICAL = 0;
            const int HORIZONTAL = 1;

            if (sortedFrames.Count == 2)
            {
                if (type == VERTICAL)
                {
                    type = HORIZONTAL;
                }
                else if (type == HORIZONTAL)
                {
                    type = VERTICAL;
                }
            }

            // The area comes from CoordinateUtil.GetWorkingRect for the least recently activated
            // frame's window; with no frames it is the primary monitor work area and nothing is
            // moved.
            Rect workRect = sortedFrames.Count != 0 ? CoordinateUtil.GetWorkingRect((Window) sortedFrames[0].GetNativeImpl()) : SystemParameters.WorkArea;
            double start, end, width, height;
            int rowCount = 0, columnCount = 0, offset = 0, overCount = 0;
            int count = sortedFrames.Count;

            switch (type)
            {
                case VERTICAL:
                {
                    // Rows take the integer square root of the count and one column is added when
                    // rows*(rows+1) is still short. offset is the number of leading columns that
                    // hold only rowCount frames; the rest hold one extra. Example: 7 frames gives
                    // rowCount 2, columnCount 3, offset 2, so columns hold 2, 2 and 3 frames. With
                    // 5: rowCount 2, columnCount 2, offset 1, so 2 then 3.
                    columnCount = rowCount = (int) Math.Sqrt(count);
                    if (rowCount*(rowCount + 1) < count)
                    {
                        columnCount = rowCount + 1;
                    }
                    else
                    {
                        columnCount = rowCount;
                    }
                    offset = columnCount - (count - (rowCount * columnCount));
                    break;
                }
                case HORIZONTAL:
                {
                    // Mirror of the column case. Example: 5 frames gives columnCount 2, rowCount
                    // 2, offset 1, so row 0 has 2 cells and row 1 has 3; on a 1200-wide area the
                    // row-1 cells are 400 wide.
                    rowCount = columnCount = (int)Math.Sqrt(count);
                    if (columnCount * (columnCount + 1) < count)
                    {
                        rowCount = columnCount + 1;
                    }
                    else
                    {
                        rowCount = columnCount;
                    }
                    offset = rowCount - (count - (rowCount * columnCount));
                    break;
                }
            }

            // Cells are filled from the last sortedFrames entry backwards, so the most recently
            // activated frame gets the first cell at the top left.
            int index = sortedFrames.Count - 1;
            width = workRect.Width;
            height = workRect.Height;

            switch (type)
            {
                case HORIZONTAL:
                    // 일반적으로 히스토리 Window 창의 순서를 반대로 한다.
                    for (int row = 0; row < rowCount; row++)
                    {
                        start = (height * row) / rowCount;
                        end = (height * (row + 1)) / rowCount;

                        if (row >= offset)
                        {
                            overCount = 1;
                        }
                        else
                        {
                            overCount = 0;
                        }

                        // Each cell edge is computed separately and the size is the difference of
                        // two edges, so neighbouring cells meet exactly despite fractional
                        // division.
                        for (int column = 0; column < columnCount + overCount; column++)
                        {
                            // 모든 OS에서 Left, Top 값이 정확하게 계산 되도록 함
                            double left = workRect.Width * column / (columnCount + overCount);
                            double nextLeft = workRect.Width * (column + 1) / (columnCount + overCount);
                            double top = workRect.Height * row / rowCount;
                            double nextTop = workRect.Height * (row + 1) / rowCount;

                            if (index < 0)
                            {
                                return;
                            }

                            FrameWindow frame = sortedFrames[index];
                            // A lone frame is maximised; with several frames any maximised one is
                            // restored to Normal so its bounds can be set.
                            if (sortedFrames.Count == 1)
                            {
                                ((Window) frame.GetNativeImpl()).WindowState = WindowState.Maximized;
                            }
                            else if (frame.GetWindowState() == WindowState.Maximized)
                            {
                                ((Window) frame.GetNativeImpl()).WindowState = WindowState.Normal;
                            }

                            // A minimised frame is neither moved nor resized but still uses up its
                            // cell, because index is decremented for it too.
                            if (frame.GetWindowState() != WindowState.Minimized)
                            {
                                frame.Left = workRect.Left + left;
                                frame.Width = nextLeft - left;
                                frame.Top = workRect.Top + top;
                                frame.Height = nextTop - top;
                            }

                            index--;
                        }
                    }
                    break;

                case VERTICAL:
                    // Same filling as the row case, except the leading columns up to offset hold
                    // rowCount frames and later ones hold rowCount+1, with heights divided
                    // accordingly.
                    for (int column = 0; column < columnCount; column++)
                    {
                        start = (width * column) / columnCount;
                        end = (width * (column + 1)) / columnCount;

                        if (column >= offset)
                        {
                            overCount = 1;
                        }
                        else
                        {
                            overCount = 0;
                        }

                        for (int row = 0; row < rowCount + overCount; row++)
                        {
                            // 모든 OS에서 Left, Top 값이 정확하게 계산 되도록 함
                            double left = workRect.Width * column / columnCount;
                            double nextLeft = workRect.Width * (column + 1) / columnCount;
                            double top = workRect.Height * row / (rowCount + overCount);
                            double nextTop = workRect.Height * (row + 1) / (rowCount + overCount);

                            if (index < 0)
                            {
                                return;
                            }

                            FrameWindow frame = sortedFrames[index];
                            if (sortedFrames.Count == 1)
                            {
                                ((Window)frame.GetNativeImpl()).WindowState = WindowState.Maximized;
                            }
                            else if (frame.GetWindowState() == WindowState.Maximized)
                            {
                                ((Window)frame.GetNativeImpl()).WindowState = WindowState.Normal;
                            }

                            if (frame.GetWindowState() != WindowState.Minimized)
                            {
                                frame.Left = workRect.Left + left;
                                frame.Width = nextLeft - left;
                                frame.Top = workRect.Top + top;
                                frame.Height = nextTop - top;
                            }

                            index--;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Every non-minimised frame gets three quarters of the work area and is stepped down-right
        /// by the title bar height plus 10. Example: on 1600x900 with a 30-pixel title bar, frames
        /// are 1200x675 at tops 0, 40, ..., 200; the next top 240 would reach 915, past 900, so the
        /// position wraps back to the top left.
        /// </summary>
        public void WindowAlignCascade()
        {
            Rect workRect = sortedFrames.Count != 0 ? CoordinateUtil.GetWorkingRect((Window) sortedFrames[0].GetNativeImpl()) : SystemParameters.WorkArea;

            // The current frame's title bar supplies the step, so a current frame must exist.
            double offset = FrameEngine.FrameManager.CurrentFrame.TitleBar.GetNativeImpl().ActualHeight + 10;

            double width = workRect.Width*3/4;
            double height = workRect.Height*3/4;

            double left = workRect.X;
            double top = workRect.Y;

            // A copy is iterated because Activate can raise Activated, whose handler removes and
            // re-adds frames in sortedFrames, and changing a list during foreach throws. Frames
            // are activated from least to most recently activated, which keeps their relative
            // order.
            List<FrameWindow> frameList = new List<FrameWindow>();

            foreach (FrameWindow frame in sortedFrames)
            {
                frameList.Add(frame);
            }

            foreach (FrameWindow frame in frameList)
            {
                if (frame.GetWindowState() == WindowState.Maximized)
                {
                    ((Window) frame.GetNativeImpl()).WindowState = WindowState.Normal;
                }

                if (frame.GetWindowState() != WindowState.Minimized)
                {
                    frame.Left = left;
                    frame.Width = width;
                    frame.Top = top;
                    frame.Height = height;

                    frame.Activate();

                    left = left + offset;
                    top = top + offset;

                    if (left + width > workRect.Right || top + height > workRect.Bottom)
                    {
                        left = workRect.Left;
                        top = workRect.Top;
                    }
                }
            }
        }

        /// <summary>
        /// Minimises every frame through its native window, regardless of its current state.
        /// </summary>
        public void WindowMinimizeAll()
        {
            foreach (FrameWindow frame in FrameEngine.FrameManager.Frames.Values)
            {
                ((Window) frame.GetNativeImpl()).WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Returns the manager's own dictionary rather than a copy, so callers see later additions
        /// and removals.
        /// </summary>
        public Dictionary<string, FrameWindow> GetFrames()
        {
            return frames;
        }

        // 지정한 Frame 을 잡는다
        public bool Activate(string targetId)
        {
            FrameWindow targetFrame = null;
            return frames.TryGetValue(targetId, out targetFrame) && targetFrame.Activate();
        }

        // FrameWindow 가 SubModalFrame 일때만 모든 프레임들 중에서 활성화 해준다.
        public bool ActivateSubModalFrame()
        {
            foreach (Window window in Application.Current.Windows)
            {
                if (window is FrameWindowImpl && (window as FrameWindowImpl).IsSubModalFrame)
                {
                    window.Activate();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the live activation-ordered list; the last entry is the most recently activated
        /// frame.
        /// </summary>
        public List<FrameWindow> GetSortedFrames()
        {
            return sortedFrames;
        }

        /// <summary>
        /// When auto-activation is off, this call only turns it back on and returns false, so one
        /// activation goes unredirected. Otherwise, if the frame's window is disabled, focus moves
        /// to an owned modal system dialog if one is found, else to the first enabled and visible
        /// application window. True means focus was redirected.
        /// </summary>
        public bool ActivateEnabledWindow(FrameWindow frameWindow)
        {
            if (IsEnabledAutoActivate == false)
            {
                IsEnabledAutoActivate = true;
                return false;
            }

            // The native implementation has to be a FrameWindowImpl; any other type makes the cast
            // throw.
            IntPtr handle = new WindowInteropHelper((FrameWindowImpl)frameWindow.GetNativeImpl()).Handle;

            if (!NativeMethods.IsWindowEnabled(handle))
            {
                IntPtr systemDialogHandle = FindSystemDialogHandle();

                if (systemDialogHandle != IntPtr.Zero)
                {
                    NativeMethods.SetForegroundWindow(systemDialogHandle);
                    return true;
                }

                foreach (Window window in Application.Current.Windows)
                {
                    IntPtr ownerHandle = new WindowInteropHelper(window).Handle;

                    if (NativeMethods.IsWindowEnabled(ownerHandle) && NativeMethods.IsWindowVisible(ownerHandle))
                    {
                        window.Activate();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 시스템이 제공한 InfoBox, MsgBox, FolderBrowseDialog 처럼 User32.dll 을 사용하는 다이얼로그에 사용
        /// </summary>
        /// <returns></returns>
        public IntPtr FindSystemDialogHandle()
        {
            // For each application window, the z-order is walked upwards while the window directly
            // above is owned by that application window; the first such owned window whose style
            // has DS_MODALFRAME or DS_SETFOREGROUND is returned. zOrderNext holds the owner, not a
            // following window.
            if (Frames == null)
            {
                return IntPtr.Zero;
            }

            foreach (Window window in Application.Current.Windows)
            {
                IntPtr handle = new WindowInteropHelper(window).Handle;
                // GW_HWNDPREV gives the window above in z-order and GW_OWNER gives a window's
                // owner; if any of the three handles is zero the window is skipped.
                IntPtr zOrderPrev = NativeMethods.GetWindow(handle, (uint) NativeMethods.GetWindowFlags.GW_HWNDPREV);
                IntPtr zOrderNext = NativeMethods.GetWindow(zOrderPrev, (uint) NativeMethods.GetWindowFlags.GW_OWNER);

                if (handle == IntPtr.Zero || zOrderPrev == IntPtr.Zero || zOrderNext == IntPtr.Zero)
                {
                    continue;
                }

                int style = NativeMethods.GetWindowLong(zOrderPrev, NativeMethods.GWL_STYLE);

                // The loop ends as soon as the window above is not owned by this application
                // window, including when there is no window above.
                while (zOrderNext == handle)
                {
                    if ((style & DS_MODALFRAME) != 0 || (style & DS_SETFOREGROUND) != 0)
                    {
                        return zOrderPrev;
                    }

                    zOrderPrev = NativeMethods.GetWindow(zOrderPrev, (uint) NativeMethods.GetWindowFlags.GW_HWNDPREV);
                    zOrderNext = NativeMethods.GetWindow(zOrderPrev, (uint) NativeMethods.GetWindowFlags.GW_OWNER);
                    style = NativeMethods.GetWindowLong(zOrderPrev, NativeMethods.GWL_STYLE);
                }
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Same owner-chain walk as FindSystemDialogHandle, limited to one frame; IntPtr.Zero means
        /// no owned modal dialog sits directly above it.
        /// </summary>
        public IntPtr GetSystemDialogHandle(FrameWindow frameWindow)
        {
            if (frameWindow == null)
            {
                return IntPtr.Zero;
            }

            IntPtr handle = new WindowInteropHelper((FrameWindowImpl)frameWindow.GetNativeImpl()).Handle;
            IntPtr zOrderPrev = NativeMethods.GetWindow(handle, (uint)NativeMethods.GetWindowFlags.GW_HWNDPREV);
            IntPtr zOrderNext = NativeMethods.GetWindow(zOrderPrev, (uint)NativeMethods.GetWindowFlags.GW_OWNER);

            if (handle == IntPtr.Zero || zOrderPrev == IntPtr.Zero || zOrderNext == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }

            int style = NativeMethods.GetWindowLong(zOrderPrev, NativeMethods.GWL_STYLE);

            while (zOrderNext == handle)
            {
                if ((style & DS_MODALFRAME) != 0 || (style & DS_SETFOREGROUND) != 0)
                {
                    return zOrderPrev;
                }

                zOrderPrev = NativeMethods.GetWindow(zOrderPrev, (uint)NativeMethods.GetWindowFlags.GW_HWNDPREV);
                zOrderNext = NativeMethods.GetWindow(zOrderPrev, (uint)NativeMethods.GetWindowFlags.GW_OWNER);
                style = NativeMethods.GetWindowLong(zOrderPrev, NativeMethods.GWL_STYLE);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns the first enabled window in Application.Current.Windows order, whatever its
        /// type, or null when none is enabled.
        /// </summary>
        public Window FindEnableWindow()
        {
            foreach (Window window in Application.Current.Windows)
            {
                IntPtr handle = new WindowInteropHelper(window).Handle;

                if (NativeMethods.IsWindowEnabled(handle))
                {
                    return window;
                }
            }

            return null;
        }

        /// <summary>
        /// Disables every frame except the current one; with no current frame, all frames are
        /// disabled.
        /// </summary>
        public void DisableAllFrames()
        {
            foreach (FrameWindow frame in Frames.Values)
            {
                if (FrameEngine.FrameManager.CurrentFrame == null || FrameEngine.FrameManager.CurrentFrame != frame)
                {
                    IntPtr handle = new WindowInteropHelper((FrameWindowImpl)frame.GetNativeImpl()).Handle;
                    NativeMethods.EnableWindow(handle, false);
                }
            }
        }

        /// <summary>
        /// Frames are re-enabled only when the first enabled window is a frame; if it is a dialog,
        /// that dialog is activated and the frames stay disabled, and with no enabled window
        /// nothing happens.
        /// </summary>
        public void EnableAllFrames()
        {
            Window enableWindow = FindEnableWindow();

            if (enableWindow != null && enableWindow is FrameWindowImpl)
            {
                foreach (FrameWindow frame in Frames.Values)
                {
                    IntPtr handle = new WindowInteropHelper((FrameWindowImpl)frame.GetNativeImpl()).Handle;
                    NativeMethods.EnableWindow(handle, true);
                }

                if (FrameEngine.FrameManager.CurrentFrame != null)
                {
                    FrameEngine.FrameManager.CurrentFrame.Activate();
                }
            }
            else if (enableWindow != null && enableWindow is DialogImpl)
            {
                enableWindow.Activate();
            }
        }

        #region IFrameManagerSite

        /// <summary>
        /// The interface sees the same dictionary instance as the public Frames property.
        /// </summary>
        IDictionary<string, FrameWindow> IFrameManagerSite.Frames
        {
            get { return Frames; }
        }

        #endregion

        /// <summary>
        /// First-load work runs once per manager. Jump-list registration is queued at SystemIdle
        /// priority on the frame's dispatcher and only if RecentManager has not already flagged it.
        /// Every load then records the frame's window state, saves its position, updates it, and
        /// applies add-in overrides when the add-in root folder exists.
        /// </summary>
        private void frame_Loaded(object sender, EventArgs e)
        {
            FrameWindow frame = sender as FrameWindow;
            if (isFirstFrameLoaded == false)
            {
                isFirstFrameLoaded = true;

                if (FrameEngine.ControlEngine.RecentManager.IsJumpList == false)
                {
                    FrameEngine.ControlEngine.RecentManager.IsJumpList = true;

                    frame.GetNativeImpl().Dispatcher.BeginInvoke(new Action(RecentManager.RegisterJumpList), System.Windows.Threading.DispatcherPriority.SystemIdle,null);
                }

                if (FirstFrameLoaded != null)
                {
                    FirstFrameLoaded(frame, null);
                }

                if (IniManager.HasBeenReset == true)
                {
                    Talretec.Controls.MessageBox.Show(FrameEngine.ControlEngine, FrameEngine.ControlEngine.StringManager.GetString("IDS_XmlParseException"), FrameEngine.ControlEngine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);
                    // HasBeenReset is nullable; clearing it to null keeps the reset warning from
                    // being shown again.
                    IniManager.HasBeenReset = null;
                }
            }

            FrameEngine.ControlEngine.RecentManager.SetFrameState("Frame", frame.WindowState);
            frame.SavePosition();

            frame.Update(-1);

            // 설치된 확장기능(확장기능 폴더)이 있으면 그 UI를 프레임에 적용한다.
            if (System.IO.Directory.Exists(FrameEngine.ControlEngine.PathManager.AddinRootDir))
            {
                AddinManager.LoadOverridesAsync(frame);
            }
        }

        /// <summary>
        /// Remove returns false for an absent frame, so a frame not yet in the list is simply
        /// appended. Either way the activated frame ends up last.
        /// </summary>
        private void frame_Activated(object sender, EventArgs e)
        {
            FrameWindow frame = sender as FrameWindow;
            CurrentFrame = frame;

            sortedFrames.Remove(frame);
            sortedFrames.Add(frame);
        }

        /// <summary>
        /// FrameClosed is raised after the frame has left both collections but before it is
        /// disposed, so handlers still get a usable frame. When frames remain, the most recently
        /// activated one becomes current; when none remain, AllFrameClosed is raised with a null
        /// sender and CurrentFrame is left unchanged.
        /// </summary>
        private void frame_Closed(object sender, EventArgs e)
        {
            FrameWindow frame = sender as FrameWindow;
            frames.Remove(frame.Id);
            sortedFrames.Remove(frame);
            FrameClosed?.Invoke(frame, EventArgs.Empty);
            frame.Dispose();

            if (frames.Count == 0)
            {
                if (AllFrameClosed != null)
                {
                    AllFrameClosed(null, EventArgs.Empty);
                }
            }
            else
            {
                CurrentFrame = sortedFrames[sortedFrames.Count - 1];
            }
        }

        /// <summary>
        /// Has to run before CreateFrame, the font setter and the RTL setter, which dereference the
        /// loader and the managers stored here.
        /// </summary>
        public void Init(ThemeInfo themeInfo, Talretec.Frame.Loader.UxXmlLoader uxXmlLoader, PathManager pathManager,
            ContextMenuManager contextMenuManager, DlgManager dlgManager)
        {
            this.ThemeInfo = themeInfo;

            this.uxXmlLoader = uxXmlLoader;
            this.pathManager = pathManager;
            this.contextMenuManager = contextMenuManager;
            this.dlgManager = dlgManager;
            shortCutManager.Init(FrameEngine.ControlEngine);
        }

        public string GetNewFrameId()
        {
            return (frameId++).ToString();
        }

        /// <param name="isHostFrame">the apps pass true for their document frames; the frame is created the same way either way</param>
        /// <param name="owner">window that owns the new frame, or null</param>
        public FrameWindow CreateFrame(FrameEventHandler preClosedHandler, bool isEmptyStyle = false, bool isLoadPosition = true, bool isSavePosition = true, bool isHostFrame = true, Window owner = null)
        {
            FrameWindow frame = new FrameWindow(FrameEngine.ControlEngine, GetNewFrameId(), shortCutManager);

            frame.Dic = this.FrameEngine.ControlEngine.SkinManager.Dic;

            ProfileUtil.Begin("FrameManager::CreateFrame - UxXmlLoader.LoadFrame");
            uxXmlLoader.LoadFrame(frame, true);
            ProfileUtil.End("FrameManager::CreateFrame - UxXmlLoader.LoadFrame");
            // Empty style collapses the menu bar, tool box panel, tool bar panel and status bar
            // panel, each only if the loader created it.
            if (isEmptyStyle == true)
            {
                frame.IsEmptyStyle = true;

                if (frame.MenuBar != null)
                {
                    frame.MenuBar.Visibility = AttrType.Visibility.Collapse;
                }

                if (frame.ToolBoxPanel != null)
                {
                    frame.ToolBoxPanel.Visibility = AttrType.Visibility.Collapse;
                }

                if (frame.ToolBarPanel != null)
                {
                    frame.ToolBarPanel.Visibility = AttrType.Visibility.Collapse;
                }

                if (frame.StatusBarPanel != null)
                {
                    frame.StatusBarPanel.Visibility = AttrType.Visibility.Collapse;
                }
            }

            InitWorkspace(frame);

            frames.Add(frame.Id, frame);
            sortedFrames.Add(frame);

            frame.Loaded += frame_Loaded;

            // preClosedHandler is subscribed before frame_Closed, so it runs first, while the
            // frame is still in frames and sortedFrames and not yet disposed.
            if (preClosedHandler != null)
            {
                frame.Closed += preClosedHandler;
            }

            frame.StateChanged += frame_StateChanged;
            frame.Closed += frame_Closed;
            frame.Activated += frame_Activated;
            frame.NotifyClose += frame_NotifyClose;

            if (CurrentFontFamily != null)
            {
                frame.FontFamily = CurrentFontFamily;
            }
            if (isLoadPosition)
            {
                frame.LoadPosition();                
            }
            frame.IsSavePosition = isSavePosition;
            if (owner != null)
            {
                frame.Owner = owner;
            }

            // The previous current frame's workspace info is saved before the new frame replaces
            // it as CurrentFrame.
            if (CurrentFrame != null && CurrentFrame.WorkspaceManager != null)
            {
                CurrentFrame.WorkspaceManager.SaveSerializableWorkspaceInfo();
            }
            CurrentFrame = frame;

            FrameCreated?.Invoke(frame, EventArgs.Empty);

            return frame;
        }

        /// <summary>
        /// With isAsyncAllClose the frame is marked ready and closed synchronously at once.
        /// Otherwise the close is queued at Send priority on the frame's dispatcher, the highest
        /// priority. If frame B's callback runs while frame A's SendMessage has not yet returned,
        /// isQueryClose is still true and B's handle is queued; after A's close returns, WM_CLOSE
        /// is posted to B.
        /// </summary>
        private void frame_NotifyClose(object sender, EventArgs e)
        {
            FrameWindow frame = sender as FrameWindow;

            IntPtr handle = frame.GetWindowHandle(true);

            if (this.isAsyncAllClose == true)
            {
                // The frame is marked ready before WM_CLOSE is sent, and this order is repeated in
                // the queued branch.
                frame.SetReadyClose(true);
                SendMessage(handle, WM_CLOSE, 0, 0);
                return;
            }

            frame.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (!isQueryClose)
                        {
                            isQueryClose = true;
                            frame.SetReadyClose(true);
                            SendMessage(handle, WM_CLOSE, 0, 0);
                            isQueryClose = false;
                            // Only one queued handle is posted per completed close, and posting
                            // does not wait for that window to process it.
                            if (frameWindowHandles.Count > 0)
                            {
                                IntPtr targetWindowHandle = frameWindowHandles[0];
                                PostMessage(targetWindowHandle, WM_CLOSE, 0, 0);
                                frameWindowHandles.RemoveAt(0);
                            }
                        }
                        else
                        {
                            frameWindowHandles.Add(handle);
                        }
                    }), System.Windows.Threading.DispatcherPriority.Send,null);
        }

        /// <summary>
        /// A minimised state is never recorded, so the stored value stays the last Normal or
        /// Maximized state.
        /// </summary>
        private void frame_StateChanged(object sender, EventArgs e)
        {
            FrameWindow frameWindow = sender as FrameWindow;

            if (frameWindow == null || frameWindow.WindowState == WindowState.Minimized)
            {
                return;
            }

            FrameEngine.ControlEngine.RecentManager.SetFrameState("Frame", frameWindow.WindowState);
        }

        /// <param name="isVisibleOnly">when true only visible windows match in the enumeration</param>
        public static IntPtr FindFirstFrameWindowImplHandle(Process process, string appName, bool isVisibleOnly)
        {
            if (IsFrameWindowImplHandle(process.MainWindowHandle, appName))
            {
                return process.MainWindowHandle;
            }

            IntPtr foundHandle = IntPtr.Zero;

            if (process.Threads.Count > 0)
            {
                NativeMethods.EnumWindows(delegate(IntPtr windowHandle, IntPtr param)
                {
                    if (IsFrameWindowImplHandle(windowHandle, appName) == true)
                    {
                        if (isVisibleOnly == false || NativeMethods.IsWindowVisible(windowHandle))
                        {
                            // GetWindowThreadProcessId returns the owning thread id; the process
                            // id output is skipped by passing IntPtr.Zero.
                            uint threadId = NativeMethods.GetWindowThreadProcessId(windowHandle, IntPtr.Zero);

                            foreach (ProcessThread thread in process.Threads)
                            {
                                if (threadId == thread.Id)
                                {
                                    foundHandle = windowHandle;
                                    return false;
                                }
                            }
                        }
                    }

                    return true;
                }, IntPtr.Zero);
            }

            return foundHandle;
        }

        /// <summary>
        /// Matches a class name prefix case-insensitively. Example: appName "Editor" builds
        /// "HwndWrapper[Editor.exe;;", and both sides are lowercased before StartsWith. Class names
        /// are read into a 256-character buffer.
        /// </summary>
        private static bool IsFrameWindowImplHandle(IntPtr handle, string appName)
        {
            if (handle == IntPtr.Zero)
            {
                return false;
            }

            StringBuilder sb = new StringBuilder(256);
            string coreString = string.Format("HwndWrapper[{0}.exe;;", appName);

            NativeMethods.GetClassName(handle, sb, 256);

            if (sb.ToString().ToLower().StartsWith(coreString.ToLower()) == true)
            {
                return true;
            }

            return false;
        }

        public void MinimizeCurrentFrame()
        {
            if (CurrentFrame != null)
            {
                CurrentFrame.Minimize();
            }
        }

        public void ToggleCurrentFrameState()
        {
            if (CurrentFrame != null)
            {
                CurrentFrame.ToggleWindowState();
            }
        }

        public void CloseCurrentFrame()
        {
            if (CurrentFrame != null)
            {
                CurrentFrame.Close();
            }
        }

        /// <summary>
        /// Returns 0 after Dispose, when frames is null.
        /// </summary>
        public int GetCount()
        {
            if (frames == null)
            {
                return 0;
            }

            return frames.Count;
        }

        public void RegisterEventHandler(string id, string eventName, ViewEventHandler handler)
        {
            if (eventHandlerMap == null)
            {
                eventHandlerMap = new Dictionary<Tuple<string, string>, ViewEventHandler>();
            }

            // Dictionary.Add throws ArgumentException for a pair that is already registered.
            eventHandlerMap.Add(Tuple.Create<string, string>(id, eventName), handler);
        }

        /// <summary>
        /// For each registered pair whose id equals view.Id, reflection finds a public event with
        /// that name on the view's runtime type; pairs whose event does not exist are skipped. The
        /// stored handler is re-created as the event's delegate type, which throws if the
        /// signatures do not match. Calling this twice for the same view subscribes the handlers
        /// twice.
        /// </summary>
        public void CheckViewEventHandler(View view)
        {
            if (view == null)
            {
                return;
            }

            if (eventHandlerMap == null)
            {
                return;
            }

            foreach (Tuple<string, string> pair in eventHandlerMap.Keys)
            {
                if (pair.Item1 != view.Id)
                {
                    continue;
                }

                EventInfo info = view.GetType().GetEvent(pair.Item2);

                if (info == null)
                {
                    continue;
                }

                // The handler's target and method are both used, so static and instance handlers
                // are bound alike.
                Delegate d = Delegate.CreateDelegate(info.EventHandlerType, eventHandlerMap[pair].Target, eventHandlerMap[pair].Method);

                info.AddEventHandler(view, d);
            }
        }

        public void EnableNativeViews(bool enable)
        {
            foreach (FrameWindow frame in frames.Values)
            {
                frame.EnableNativeViews(enable);
            }
        }

        public void AllowDrop(bool allowDrop)
        {
            foreach (FrameWindow frame in frames.Values)
            {
                frame.AllowDrop = allowDrop;
            }
        }

        /// <summary>
        /// Returns null after Dispose; otherwise the shortcut manager decides, using the control
        /// engine's FrameSite.
        /// </summary>
        public bool? ProcessShortCut(KeyEventArgs e, ShortCutMode targetMode = ShortCutMode.Default, bool useDefaultMode = true)
        {
            if (shortCutManager == null)
            {
                return null;
            }

            return shortCutManager.ProcessShortCut(FrameEngine.ControlEngine.FrameSite, e, targetMode, useDefaultMode);
        }

        /// <summary>
        /// Framework options decide which workspace ids are passed to IsDisableWorkspace; an id
        /// listed under several options, such as IDC_ChatBot or IDC_Communicator, is passed once
        /// for each option that is on.
        /// </summary>
        private void InitWorkspace(FrameWindow frame)
        {
            if (frame == null)
            {
                return;
            }

            if (frame.Engine.Framework.IsOption("TFOffice") == true)
            {
                frame.WorkspaceManager.IsDisableWorkspace("IDC_WORKSPACE_Dic"); // 사전
                frame.WorkspaceManager.IsDisableWorkspace("IDC_Communicator"); // Talk
                frame.WorkspaceManager.IsDisableWorkspace("IDC_ChatBot"); // Chat Bot
            }

            if (frame.Engine.Framework.IsOption("DisableAIService") == true)
            {
                frame.WorkspaceManager.IsDisableWorkspace("IDC_ChatBot"); // Chat Bot
            }

            if (frame.Engine.Framework.IsOption("DisableOnlineService") == true)
            {
                frame.WorkspaceManager.IsDisableWorkspace("IDC_Translate"); // 번역
                frame.WorkspaceManager.IsDisableWorkspace("IDC_Communicator"); // Talk
            }
        }
    }
}
