/*
 * Manages the frame window's workspace items (task panes) and the Workspace containers that hold
 * them as tabs. It builds the item list lazily from XML through the lazy view creator. It opens
 * and closes items and moves containers between the left and right docking panels and
 * free-floating windows. Drag, double-click, focus and rectangle events from each Workspace and
 * FloatingWorkspace it creates drive docking, floating, merging, separating and reordering; the
 * handlers share floatingWorkspaces (container → floating window), changedItems and
 * preMergingCount. Placement and size are kept in the engine's RecentManager as WorkspaceInfo
 * records keyed by item id, which GetWorkspaceInfo reads or creates whenever an item is attached,
 * moved or restored.
 */
namespace Talretec.Controls.Manager
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Talretec.Controls;
    using Talretec.Foundation.Interface;
    using Talretec.Controls.Native;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;
    using System.Windows.Media;

    #endregion // Using Directives

    /// <summary>
    /// 작업창 관리자.
    /// </summary>
    public sealed class WorkspaceManager : ILazyView, IDisposable
    {
        #region Constants.

        /// <summary>
        /// Vertical offset used when a dragged workspace becomes a floating window: it is
        /// subtracted from the pointer's screen Y, so a pointer at Y = 300 gives a window top of
        /// 285.
        /// </summary>
        private const int s_CursorSize = 15;

        #endregion // Constants.

        #region Fields.

        /// <summary>
        /// 프레임 창 구현체.
        /// </summary>
        private FrameWindowImpl frameWindowImpl = null;

        /// <summary>
        /// 작업항목 리스트.
        /// </summary>
        List<WorkspaceItem> workspaceItems = null;

        /// <summary>
        /// 비활성화되는 워크 스페이스ID 리스트.
        /// </summary>
        List<string> disabledIDs = null;

        /// <summary>
        /// Set to true by LazyLoadSerializedWorkspace once saved items have been reopened, so later
        /// calls (one per GetIVisibilityObjects call) skip the restore. LoadSerializedWorkspace
        /// resets it to false, which allows exactly one more restore.
        /// </summary>
        bool isLoaded = false;

        /// <summary>
        /// 플로팅 작업창 목록.
        /// </summary>
        private Dictionary<Workspace, FloatingWorkspace> floatingWorkspaces;

        /// <summary>
        /// Number of items carried into another workspace by the current caption drag.
        /// MergeWorkspaces records it on the first merge, SeparateWorkspaces pulls that many back
        /// out and resets it, and workspace_CaptionUp resets it to 0 when the drag ends.
        /// </summary>
        private int preMergingCount;

        /// <summary>
        /// 부모가 변경된 작업항목 리스트.
        /// </summary>
        private List<WorkspaceItem> changedItems;

        /// <summary>
        /// 열려 있는 작업항목 ID 리스트.
        /// </summary>
        private List<string> openingWorkspaceItemIds;

        /// <summary>
        /// Makes Dispose(bool) run its cleanup once; later calls return immediately.
        /// </summary>
        private bool disposed;
        #endregion // Fields.

        #region Properties.

        /// <summary>
        /// 프레임 창.
        /// </summary>
        public FrameWindow frameWindow { get; set; }

        /// <summary>
        /// 작업항목 리스트.
        /// </summary>
        List<WorkspaceItem> WorkspaceItems
        {
            // The field is assigned before LoadChildren runs, so any call back into this getter
            // during child creation, for example through AddWorkspaceItem, receives the new list
            // instead of re-entering this branch. InitWorkspaceItems then applies the ids that
            // IsDisableWorkspace queued before the list existed.
            get
            {
                if (workspaceItems == null)
                {
                    workspaceItems = new List<WorkspaceItem>();

                    // 하위항목 생성.
                    LoadChildren();

                    // 활성화 유무 설정.
                    InitWorkspaceItems();
                }

                return workspaceItems;
            }
        }

        /// <summary>
        /// 작업항목 리스트.
        /// </summary>
        List<WorkspaceItem> WorkspaceItemsInternal
        {
            // Returns the raw field without triggering lazy creation. It is null until
            // WorkspaceItems is first read, and again after DisposeWorkspaceItems.
            get
            {
                return workspaceItems;
            }
        }

        /// <summary>
        /// True only between the first lazy build of the item list and the next
        /// DisposeWorkspaceItems, because both of those set or null the field.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (workspaceItems != null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// 작업창 관리자가 단일화된 작업창을 관리하는지 여부.
        /// </summary>
        public bool IsSingle { get; set; }

        /// <summary>
        /// 개체 작업창에서 값이 바뀐 컨트롤과 그 값 (매크로 기록 시 모아 두었다가 한 번에 기록).
        /// </summary>
        public Dictionary<ModifiedControl, double> ModifiedControlDic { get; } = new Dictionary<ModifiedControl, double>();

        /// <summary>
        /// 그림자 작업창에서 마지막으로 고른 그림자 종류와 스타일 이름.
        /// </summary>
        public int ShadowType { get; set; }

        public string ShadowStyleName { get; set; }

        /// <summary>
        /// 그림자/반사/네온 작업창의 값을 사용자가 바꾸었는지 여부.
        /// </summary>
        public bool ShadowZoneModified { get; set; }

        public bool ReflectionZoneModified { get; set; }

        public bool GlowEffectZoneModified { get; set; }

        /// <summary>
        /// 선택한 개체의 효과 종류를 작업창 목록이 나타낼 수 없는지 여부.
        /// </summary>
        public bool UnsupportedType { get; set; }

        #endregion // Properties.

        #region Types.

        /// <summary>
        /// ModifiedControlDic의 키: 값이 바뀐 개체 작업창 컨트롤.
        /// </summary>
        public enum ModifiedControl
        {
            ObjectWidthRatio,
            ObjectHeightRatio,
            ObjectRotation,
            EnumShapeWidth,
            EnumShapeHeight,
            ShapeWidthChanged,
            ShapeHeightChanged,
            ShapeAngleChanged,
            ShapeWidthRatioChanged,
            ShapeHeightRatioChanged,
            ShapeLockAspectRatioChanged,
        }

        #endregion // Types.

        #region Events.

        /// <summary>
        /// The field-targeted attribute applies to the event's compiler-generated delegate field,
        /// so serializers that honor NonSerialized skip the subscriber list.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler LoadChildrenCompleted;

        /// <summary>
        /// Re-raised from edge drags of each Workspace created while IsSingle is false, with that
        /// Workspace as the sender. EdgeDragStart and EdgeDragEnd also adjust native views, but
        /// only when they have subscribers.
        /// </summary>
        public event MouseEventHandler EdgeDrag;

        public event MouseEventHandler EdgeDragStart;

        public event MouseEventHandler EdgeDragEnd;

        #endregion // Events.

        #region Constructors.

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frame">프레임 창.</param>
        public WorkspaceManager(FrameWindow frame)
        {
            frameWindow = frame;
            // The cast gives null when the frame's native implementation is not a FrameWindowImpl.
            // The float and separate paths later use this value as their coordinate reference.
            frameWindowImpl = frameWindow.GetNativeImpl() as FrameWindowImpl;

            floatingWorkspaces = new Dictionary<Workspace, FloatingWorkspace>();
            changedItems = new List<WorkspaceItem>();

            openingWorkspaceItemIds = new List<string>();

            // 프레임 창 설정.
            frameWindow.SetWorkspaceManager(this); // HACK: FrameWindow와 WorkspaceManager 사이의 순환종속성.

            // With IsSingle false, every Workspace created by CreateWorkspace gets the full set of
            // drag and double-click handlers.
            IsSingle = false;
        }

        #endregion // Constructors.

        #region Methods.

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion // IDisposable Members

        /// <summary>
        /// 관리되는 리소스를 Release 합니다.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here, which is why clearing fields to null below does
            // no harm on a repeat call.
            if (disposed)
            {
                return;
            }

            // Items are released through DisposeWorkspaceItems while workspaceItems still holds
            // them. Only after that is the field nulled, followed by the frame references and
            // every event's subscriber list.
            if (disposing)
            {
                // 관리형 리소스 Release...
                XmlText = null;
                LazyViewCreater = null;

                // 작업창 항목들 Release...
                DisposeWorkspaceItems();
                workspaceItems = null;

                if (disabledIDs != null)
                {
                    disabledIDs.Clear();
                    disabledIDs = null;
                }

                floatingWorkspaces = null;
                changedItems = null;

                frameWindow = null;
                frameWindowImpl = null;

                LoadChildrenCompleted = null;
                EdgeDrag = null;
                EdgeDragStart = null;
                EdgeDragEnd = null;
            }

            // Set even when disposing is false, so a later Dispose(true) does nothing.
            disposed = true;
        }

        /// <summary>
        /// id가 지정된 보기를 찾습니다.
        /// </summary>
        /// <param name="id">보기의 식별자.</param>
        /// <param name="descendant">하위 항목의 검색 여부.</param>
        /// <returns>id에 해당하는 보기가 있으면 해당하는 보기를, 없으면 null을 반환합니다.</returns>
        public View Find(string id, bool descendant)
        {
            // Reading WorkspaceItems builds the list on first use. Items are checked in list
            // order, and for each item its own id is compared before its subtree is searched (when
            // descendant is true). The first hit wins: with items A and B where B.Id is "x" and A
            // has a descendant "x", Find("x", true) returns A's descendant.
            foreach (WorkspaceItem child in WorkspaceItems)
            {
                if (child.Id == id)
                {
                    return child;
                }

                if (descendant)
                {
                    // A subtree match that is not a View is treated as no match, and the search
                    // moves on to the next item.
                    View view = child.Find(id, descendant) as View;
                    if (view != null)
                    {
                        return view;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// id가 지정된 작업항목을 찾습니다 (하위 항목은 검색하지 않음).
        /// </summary>
        public View Find(string id)
        {
            // Compares only top-level item ids, never their subtrees.
            return Find(id, false);
        }

        /// <summary>
        /// 작업항목들의 활성화 상태를 flag에 따라 다시 정합니다 (각 작업항목의 업데이터가 정함).
        /// </summary>
        public void EnabledWorkspaces(int flag)
        {
            // Delegates to Update, where each visible item's own updater decides its enabled state
            // from the flag.
            Update(flag);
        }

        /// <summary>
        /// 데이터 컨텍스트에 따라 보기를 갱신합니다.
        /// </summary>
        /// <param name="flag"></param>
        public void Update(int flag)
        {
            // Tests the raw field so that updating before any item exists never triggers the lazy
            // XML load. Visible items get a full Update(flag); hidden ones get only a caption
            // refresh.
            if (workspaceItems != null)
            {
                foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                {
                    if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                    {
                        workspaceItem.Update(flag);
                    }
                    else
                    {
                        workspaceItem.UpdateCaption();
                    }
                }
            }
        }

        #region Implement ILazyView.

        /// <summary>
        /// XML 텍스트.
        /// </summary>
        public string XmlText
        {
            get;
            set;
        }

        /// <summary>
        /// 지연 생성자.
        /// </summary>
        public ILazyViewCreater LazyViewCreater
        {
            get;
            set;
        }

        /// <summary>
        /// The manager exposes no children through ILazyView; created items are held in
        /// workspaceItems instead.
        /// </summary>
        List<View> ILazyView.Children
        {
            get
            {
                return null;
            }
        }

        #endregion // Implement ILazyView.

        /// <summary>
        /// 프레임 창 활성화.
        /// </summary>
        public void Activated()
        {
            // Floating windows follow the frame's activation: they are shown here and hidden in
            // Deactivated.
            foreach (FloatingWorkspace floatingWorkspace in floatingWorkspaces.Values)
            {
                floatingWorkspace.Show();
            }
        }

        /// <summary>
        /// 프레임 창 비활성화.
        /// </summary>
        public void Deactivated()
        {
            foreach (FloatingWorkspace floatingWorkspace in floatingWorkspaces.Values)
            {
                floatingWorkspace.Hide();
            }
        }

        /// <summary>
        /// 복수 작업창 영역(좌우) 변경 요청.
        /// </summary>
        /// <param name="useRtl">우-좌 배치 여부.</param>
        public void UseRtlLayout(bool useRtl)
        {
            // Applies the same right-to-left choice to both docking panels and to every floating
            // window, so all containers share one layout direction.
            frameWindow.LeftPanel.UseRtlLayout(useRtl);
            frameWindow.RightPanel.UseRtlLayout(useRtl);

            foreach (FloatingWorkspace floatingWorkspace in floatingWorkspaces.Values)
            {
                floatingWorkspace.UseRtlLayout(useRtl);
            }
        }

        /// <summary>
        /// Triggers the lazy load. Items not yet placed in a Workspace are skipped, so this call
        /// does not set the font on containers created later.
        /// </summary>
        public void SetFontFamily(FontFamily fontFamily)
        {
            foreach (WorkspaceItem workspaceItem in WorkspaceItems)
            {
                Workspace workspace = workspaceItem.Workspace;
                if (workspace != null)
                {
                    workspace.FontFamily = fontFamily;
                }
            }
        }

        /// <summary>
        /// 작업 창의 IvisbilityObject 반환한다.
        /// </summary>
        /// <param name="isShow">화면에 보이는 항목만 반환할지 여부.</param>
        public List<IVisibilityObject> GetIVisibilityObjects(bool isShow)
        {
            List<IVisibilityObject> iVisibilityObjects = new List<IVisibilityObject>();

            // Reopens the saved workspaces before visibility is read, so items restored from
            // RecentManager are counted as shown on the first call.
            LazyLoadSerializedWorkspace();

            foreach (WorkspaceItem workspaceItem in WorkspaceItems)
            {
                if (isShow == true &&
                    workspaceItem.VisibilityStatus != AttrType.Visibility.Show)
                {
                    continue;
                }

                iVisibilityObjects.Add(workspaceItem);
            }

            return iVisibilityObjects;
        }

        /// <summary>
        /// 작업 창 크기 변경을 담당하는 메소드
        /// </summary>
        /// <param name="e">프레임 요소의 크기가 변경된 상태에 대한 데이터.</param>
        public void ResizeWorkspace(SizeChangedEventArgs e)
        {
            // When the visible docked workspaces together are wider than s_WorkspaceWidthRatio of
            // the new frame width, each docked workspace is scaled to its share of that limit.
            // Example: new width 1000 gives a limit of 800; visible widths of 500 and 400 sum to
            // 900 > 800, so they become 800 × 500/900 ≈ 444.4 and 800 × 400/900 ≈ 355.6. When the
            // sum is 0 the test can never hold, so the division is never reached.
            double prevFullWidth = 0;

            // 기존 표시되어있는 workspace들의 width 합을 구한다.
            foreach (Workspace workspace in GetDockingWorkspaces(AttrType.Dock.None))
            {
                if (workspace.Visibility == AttrType.Visibility.Show &&
                    !workspace.Floating)
                {
                    prevFullWidth += workspace.ActualWidth;
                }
            }

            // This loop scales every workspace in both panels, including ones the first loop left
            // out of the sum.
            foreach (Workspace workspace in GetDockingWorkspaces(AttrType.Dock.None))
            {
                if (e.NewSize.Width * s_WorkspaceWidthRatio < prevFullWidth)
                {
                    double rate = workspace.ActualWidth / prevFullWidth;
                    workspace.Width = e.NewSize.Width * s_WorkspaceWidthRatio * rate;
                }
            }

            // Uses the raw field so a resize before any item exists does not trigger loading.
            // Width scaling above has already run by the time this returns.
            if (WorkspaceItemsInternal == null)
            {
                return;
            }

            foreach (WorkspaceItem workspaceItem in WorkspaceItemsInternal)
            {
                Workspace workspace = workspaceItem.Workspace;
                if (workspace != null &&
                    workspace.Floating == false)
                {
                    // Only docked containers move with the frame, so only their items are told
                    // that their location changed; floating windows keep their screen position.
                    workspaceItem.NotifyLocationChanged();
                }
            }
        }

        /// <summary>
        /// 최근에 열었던 작업 창을 저장한다.
        /// </summary>
        public void SaveOpeningWorkspacesId()
        {
            // Rebuilds openingWorkspaceItemIds from scratch. It records the ids of every item in
            // visible docked workspaces, left panel first and in panel order, and then the items
            // in every floating window. Docked items also get their panel position stamped into
            // WorkspaceIndex, which SaveWorkspaceInfo later persists; floating items keep whatever
            // WorkspaceIndex they had.
            ClearWorkspaceId();

            WorkspacePanel leftPanel = GetWorkspacePanel(AttrType.Dock.Left);
            WorkspacePanel rightPanel = GetWorkspacePanel(AttrType.Dock.Right);
            Workspace workspace;
            WorkspaceItem workspaceItem;

            for (int i = 0; i < leftPanel.GetCount(); i++)
            {
                workspace = leftPanel.GetAt(i);
                if (workspace != null &&
                    workspace.Visibility == AttrType.Visibility.Show)
                {
                    for (int j = 0; j < workspace.Children.Count; j++)
                    {
                        workspaceItem = workspace.Children[j];
                        workspaceItem.WorkspaceIndex = i;
                        openingWorkspaceItemIds.Add(workspaceItem.Id);
                    }
                }
            }

            for (int i = 0; i < rightPanel.GetCount(); i++)
            {
                workspace = rightPanel.GetAt(i);
                if (workspace != null &&
                    workspace.Visibility == AttrType.Visibility.Show)
                {
                    for (int j = 0; j < workspace.Children.Count; j++)
                    {
                        workspaceItem = workspace.Children[j];
                        workspaceItem.WorkspaceIndex = i;
                        openingWorkspaceItemIds.Add(workspaceItem.Id);
                    }
                }
            }

            foreach (FloatingWorkspace floatingWorkspace in floatingWorkspaces.Values)
            {
                for (int j = 0; j < floatingWorkspace.Workspace.Children.Count; j++)
                {
                    openingWorkspaceItemIds.Add(floatingWorkspace.Workspace.Children[j].Id);
                }
            }
        }

        /// <summary>
        /// 저장되어 있는 정보들을 불러온다.
        /// </summary>
        public void OpenSavedWorkspace()
        {
            // Reopens the recorded ids in the order SaveOpeningWorkspacesId wrote them and skips
            // ids that no longer match an item. The list is cleared afterwards, so a second call
            // reopens nothing.
            if (openingWorkspaceItemIds != null)
            {
                for (int i = 0; i < openingWorkspaceItemIds.Count; i++)
                {
                    WorkspaceItem workspaceItem = FindWorkspaceItem(openingWorkspaceItemIds[i]);
                    if (workspaceItem != null)
                    {
                        OpenWorkspaceItem(workspaceItem);
                    }
                }

                ClearWorkspaceId();
            }
        }
        public void ClearWorkspaceId()
        {
            if (openingWorkspaceItemIds != null)
            {
                openingWorkspaceItemIds.Clear();
            }
        }

        /// <summary>
        /// 현재 화면상에 작업 창의 위치를 저장한다.
        /// </summary>
        public void SaveSerializableWorkspaceInfo()
        {
            // Nothing is saved while the frame is gone or while its UX XML is being changed.
            if (frameWindow == null ||
                frameWindow.disposed)
            {
                return;
            }

            if (frameWindow.IsChangingUxXml == true)
            {
                return;
            }

            // The stored serial info is cleared before being rebuilt, so only items open right now
            // are written. Each serializable one is marked NeedToShowOnStart and then saved.
            // SaveWorkspaceInfo itself returns early while the frame is closing, so in that state
            // the clear takes effect but nothing is written back.
            frameWindow.Engine.RecentManager.ClearWorkspaceSerialInfo();
            SaveOpeningWorkspacesId();
            if (openingWorkspaceItemIds != null)
            {
                WorkspaceItem workspaceItem;
                foreach (string workspaceId in openingWorkspaceItemIds)
                {
                    workspaceItem = FindWorkspaceItem(workspaceId);
                    if (workspaceItem != null &&
                        workspaceItem.IsSerializable == true)
                    {
                        workspaceItem.NeedToShowOnStart = true;
                        SaveWorkspaceInfo(workspaceItem);
                    }
                }
            }
        }

        /// <summary>
        /// 저장된 작업창을 불러온다.
        /// </summary>
        public void LoadSerializedWorkspace()
        {
            if (frameWindow == null ||
                frameWindow.Engine == null)
            {
                return;
            }

            if (frameWindow.IsChangingUxXml == true)
            {
                return;
            }

            // Nothing is opened here. Resetting the flag lets the next LazyLoadSerializedWorkspace
            // call reopen the saved items.
            isLoaded = false;

            List<WorkspaceInfo> serialInfos = frameWindow.Engine.RecentManager.GetSerializedWorkspaceInfos();
            if (serialInfos != null)
            {
                // Shows the expand bar on each panel that a saved entry docks to. Entries docked
                // to neither side, and floating entries with such a dock value, do not affect the
                // panels. AttachWorkspaceItem hides the bar again once an item is docked there.
                foreach (WorkspaceInfo workspaceInfo in serialInfos)
                {
                    if (workspaceInfo.Dock == AttrType.Dock.Left)
                    {
                        GetWorkspacePanel(AttrType.Dock.Left).SetExpandVisibility(true);
                    }
                    else if (workspaceInfo.Dock == AttrType.Dock.Right)
                    {
                        GetWorkspacePanel(AttrType.Dock.Right).SetExpandVisibility(true);
                    }
                }
            }

            // A visible launcher popup is deactivated after the restore setup.
            if (frameWindow.Launcher != null &&
                frameWindow.Launcher.IsShow() == true)
            {
                frameWindow.DeactivatePopupView();
            }
        }

        /// <summary>
        /// Reopens each serializable item recorded in RecentManager, in the order RecentManager
        /// returns them, at most once per isLoaded reset. Both panels are event-locked for the
        /// whole loop and unlocked afterwards. The flag is set only after the loop finishes.
        /// </summary>
        public void LazyLoadSerializedWorkspace()
        {
            if (frameWindow == null ||
                frameWindow.Engine == null ||
                isLoaded == true)
            {
                return;
            }

            GetWorkspacePanel(AttrType.Dock.Left).IsEventLock = true;
            GetWorkspacePanel(AttrType.Dock.Right).IsEventLock = true;

            List<WorkspaceInfo> serialInfos = frameWindow.Engine.RecentManager.GetSerializedWorkspaceInfos();
            if (serialInfos != null)
            {
                foreach (WorkspaceInfo workspaceInfo in serialInfos)
                {
                    WorkspaceItem workspaceItem = FindWorkspaceItem(workspaceInfo.Id);
                    if (workspaceItem != null &&
                        workspaceItem.IsSerializable == true)
                    {
                        OpenWorkspaceItem(workspaceItem);
                    }
                }
            }

            GetWorkspacePanel(AttrType.Dock.Left).IsEventLock = false;
            GetWorkspacePanel(AttrType.Dock.Right).IsEventLock = false;
            isLoaded = true;
        }

        /// <summary>
        /// 작업항목에 위젯을 추가한다.
        /// </summary>
        /// <param name="workspaceItemId">작업항목의 ID.</param>
        /// <param name="widget">추가될 위젯.</param>
        public void AddWidget(string workspaceItemId, Widget widget)
        {
            // A null widget is ignored.
            if (widget == null)
            {
                return;
            }

            // Only the first item with a matching top-level id receives the widget. If no id
            // matches, the widget is dropped without notice.
            foreach (WorkspaceItem workspaceItem in WorkspaceItems)
            {
                if (workspaceItem.Id == workspaceItemId)
                {
                    workspaceItem.Add(widget);
                    return;
                }
            }
        }

        /// <summary>
        /// 작업 항목을 추가한다.
        /// </summary>
        /// <param name="workspaceItem">추가될 작업항목.</param>
        /// <summary>
        /// Whether the item, or another item of its id, is already in the list.
        /// </summary>
        public bool IsExistWorkspaceItem(WorkspaceItem workspaceItem)
        {
            // Triggers the lazy load. An item counts as present if it is the same instance or
            // shares its id with one already in the list.
            return WorkspaceItems.Exists(item => item == workspaceItem || item.Id == workspaceItem.Id);
        }

        public void AddWorkspaceItem(WorkspaceItem workspaceItem)
        {
            // Items without an id are rejected because every lookup here works by id. Duplicates
            // are not checked: a second item with an existing id is still added, and the id-based
            // searches return whichever comes first in the list.
            if (workspaceItem == null || string.IsNullOrEmpty(workspaceItem.Id))
            {
                return;
            }

            // These subscriptions let the manager expand the docking panel when an item asks to
            // open and close context menus when visibility changes.
            workspaceItem.RequestOpened += workspaceItem_RequestOpened;
            workspaceItem.VisibilityChanged += workspaceItem_VisibilityChanged;

            WorkspaceItems.Add(workspaceItem);
        }

        /// <summary>
        /// 모든 작업 창을 해제한다.
        /// </summary>
        public void DisposeWorkspaceItems()
        {
            // The order matters. Every item is first told it is being disposed, then all
            // containers are closed, and only then are the items disposed and the list emptied.
            // Nulling the field at the end means the next WorkspaceItems read rebuilds the items
            // from XML.
            if (workspaceItems != null)
            {
                foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                {
                    workspaceItem.OnItemDisposing();
                }
            }

            CloseAllWorkspaces();

            if (changedItems != null)
            {
                changedItems.Clear();
            }

            if (workspaceItems != null)
            {
                foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                {
                    workspaceItem.Dispose();
                }
                WorkspaceItems.Clear();
            }

            workspaceItems = null;
        }

        /// <summary>
        /// 작업창 컨텍스트 메뉴의 항목의 PreviewMouseLeftButtonDown 이벤트에 연결.
        /// 컨텍스트 메뉴 이동 처리.
        /// </summary>
        /// <param name="menuItem"></param>
        public void MoveContextMenuItem(MenuItemBase menuItem)
        {
            // Walks from the menu item to its ContextMenu and from there to the owning Workspace;
            // if either link does not match, nothing happens. MoveCursorPos(true) starts a move,
            // and SizeContextMenuItem passes false to start a resize.
            ContextMenu contextMenu = menuItem.Parent as ContextMenu;
            if (contextMenu != null)
            {
                Workspace workspace = contextMenu.Parent as Workspace;
                if (workspace != null)
                {
                    workspace.MoveCursorPos(true);
                }
            }
        }

        /// <summary>
        /// 작업창 컨텍스트 메뉴의 항목의 PreviewMouseLeftButtonDown 이벤트에 연결.
        /// 컨텍스트 메뉴 크기 변경 처리.
        /// </summary>
        /// <param name="menuItem"></param>
        public void SizeContextMenuItem(MenuItemBase menuItem)
        {
            ContextMenu contextMenu = menuItem.Parent as ContextMenu;
            if (contextMenu != null)
            {
                Workspace workspace = contextMenu.Parent as Workspace;
                if (workspace != null)
                {
                    workspace.MoveCursorPos(false);
                }
            }
        }

        /// <summary>
        /// 작업창 컨텍스트 메뉴의 항목의 PreviewMouseLeftButtonDown 이벤트에 연결.
        /// 컨텍스트 메뉴 닫기 처리.
        /// </summary>
        /// <param name="menuItem"></param>
        public void CloseContextMenuItem(MenuItemBase menuItem)
        {
            // Uses the same parent walk as the move and size handlers, then closes the owning
            // Workspace.
            ContextMenu contextMenu = menuItem.Parent as ContextMenu;
            if (contextMenu != null)
            {
                Workspace workspace = contextMenu.Parent as Workspace;
                if (workspace != null)
                {
                    workspace.Close();
                }
            }
        }

        /// <summary>
        /// 모든 작업창 Close 처리.
        /// </summary>
        public void CloseAllWorkspaces()
        {
            // A Workspace holding several items is reached once per item, so CloseAll runs on it
            // once for each of its tabs.
            if (workspaceItems != null)
            {
                foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                {
                    Workspace workspace = workspaceItem.Workspace;
                    if (workspace != null)
                    {
                        workspace.CloseAll();
                    }
                }
            }
        }

        /// <summary>
        /// 열려 있는 작업창이 있는지 여부를 반환한다.
        /// </summary>
        public bool IsOpenWorkspaceItem()
        {
            // True as soon as any item sits in a Workspace container, whether or not that
            // container is shown. This never triggers the lazy load.
            if (workspaceItems != null)
            {
                foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                {
                    Workspace workspace = workspaceItem.Workspace;
                    if (workspace != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 지정한 위치에 플로팅 작업창이 있는지 여부를 반환한다.
        /// </summary>
        /// <param name="point">화면 좌표.</param>
        public bool IsFloatingWorkspace(Point point)
        {
            // True when the screen point lies inside, or on the edge of, any floating window's
            // rectangle.
            if (CheckFloatingWorkspace(point) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 마우스 커서 아래의 창이 플로팅 작업창에 속하는지 여부를 반환한다.
        /// </summary>
        public bool IsActiveFloatingWorkspace()
        {
            // Takes the native window under the pointer's physical position. For each floating
            // window it checks the HwndHost inside the selected tab's panel first, then whether
            // the pointer window is a child of the floating window itself. A zero handle means no
            // window is under the pointer, so the result is false.
            POINT cursorPos;
            NativeMethods.GetCursorPos(out cursorPos);
            IntPtr cursorHandle = NativeMethods.WindowFromPhysicalPoint(cursorPos);
            if (cursorHandle == IntPtr.Zero)
            {
                return false;
            }

            foreach (FloatingWorkspace floatingWorkspace in floatingWorkspaces.Values)
            {
                Workspace workspace = floatingWorkspace.Workspace;
                WorkspaceItem workspaceItem = workspace.GetWorkspaceItem(workspace.SelectedIndex);
                System.Windows.Interop.HwndHost hwndHost = Util.FindChildByType<System.Windows.Interop.HwndHost>(workspaceItem.Panel.GetNativeImpl()) as System.Windows.Interop.HwndHost;
                if (hwndHost != null)
                {
                    if (hwndHost.Handle == cursorHandle ||
                        NativeMethods.IsChild(hwndHost.Handle, cursorHandle))
                    {
                        return true;
                    }
                }

                if (NativeMethods.IsChild(floatingWorkspace.Hwnd, cursorHandle))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 키보드 포커스를 가진 작업창이 있는지 여부를 반환한다.
        /// </summary>
        public bool IsFocusedWorkspace()
        {
            // Uses WPF's IsKeyboardFocusWithin, so focus on any element inside a workspace counts.
            if (workspaceItems != null)
            {
                foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                {
                    Workspace workspace = workspaceItem.Workspace;
                    if (workspace != null &&
                        workspace.GetNativeImpl().IsKeyboardFocusWithin)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// id가 지정된 작업항목을 비활성화한다.
        /// 작업항목이 아직 생성되지 않았다면 생성 시 비활성화되도록 ID를 보관한다.
        /// </summary>
        /// <param name="id">작업항목의 ID.</param>
        public void IsDisableWorkspace(string id)
        {
            // Once the list exists, only a top-level item with an exact id match is disabled, and
            // the method returns whether or not a match was found.
            if (WorkspaceItemsInternal != null)
            {
                for (int i = 0; i < WorkspaceItemsInternal.Count; i++)
                {
                    if (id == WorkspaceItemsInternal[i].Id)
                    {
                        WorkspaceItemsInternal[i].IsEnabled = false;
                        return;
                    }
                }

                return;
            }

            // Before the list exists, the id is queued once; duplicates are ignored.
            // InitWorkspaceItems applies the queue with a descendant search when the list is
            // built.
            if (disabledIDs == null)
            {
                disabledIDs = new List<string>();
            }

            if (!disabledIDs.Contains(id))
            {
                disabledIDs.Add(id);
            }
        }

        /// <summary>
        /// 작업항목을 포함하는 플로팅 작업창의 핸들을 반환한다.
        /// </summary>
        /// <param name="workspaceItem">작업항목.</param>
        public IntPtr GetFloatingWorkspaceHandle(WorkspaceItem workspaceItem)
        {
            // Zero when the item is not in a container or its container is docked.
            Workspace workspace = workspaceItem.Workspace;
            if (workspace == null)
            {
                return IntPtr.Zero;
            }

            if (workspace.Floating)
            {
                FloatingWorkspace floatingWorkspace = null;
                floatingWorkspaces.TryGetValue(workspace, out floatingWorkspace);
                return floatingWorkspace.Hwnd;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// 플로팅 작업창의 요소 목록을 반환한다.
        /// </summary>
        public List<FrameworkElement> GetFloatingWorkspaces()
        {
            // Returns null rather than an empty list when there are no floating windows. Windows
            // without a native element are left out.
            if (floatingWorkspaces == null ||
                floatingWorkspaces.Count < 1)
            {
                return null;
            }

            List<FrameworkElement> elements = new List<FrameworkElement>();
            foreach (KeyValuePair<Workspace, FloatingWorkspace> pair in floatingWorkspaces)
            {
                FrameworkElement element = pair.Value.GetNativeImpl();
                if (element != null)
                {
                    elements.Add(element);
                }
            }

            return elements;
        }

        /// <summary>
        /// id가 지정된 작업창을 포함하는 작업창을 현재 화면에 표시합니다.
        /// </summary>
        /// <param name="workspaceItem">작업창 항목.</param>
        /// <param name="workspace">특정 작업창에 띄우기 위한 작업창.</param>
        public void OpenWorkspaceItem(WorkspaceItem workspaceItem, Workspace workspace = null)
        {
            // Passes the optional target container to the item, which performs the open itself.
            workspaceItem.OpenWorkspaceItem(workspace);
        }

        /// <summary>
        /// 작업항목이 붙는다.
        /// </summary>
        private void AttachWorkspaceItem(WorkspaceItem workspaceItem, WorkspaceInfo info)
        {
            // Places an item according to its saved info. A floating placement reuses an existing
            // floating window whose rectangle contains the saved top-left point; if the item is
            // already there it is only selected, otherwise it becomes the last tab. When no such
            // window exists, a new container and floating window are built at the saved rectangle
            // and registered in floatingWorkspaces.
            if (info.Floating)
            {
                Point ptInControl = new Point(info.FloatingX, info.FloatingY);

                FloatingWorkspace floatingWorkspace = CheckFloatingWorkspace(ptInControl);

                if (floatingWorkspace != null)
                {
                    Workspace floatingSpace = floatingWorkspace.Workspace;
                    if (floatingSpace.IndexOf(workspaceItem) != -1)
                    {
                        floatingSpace.SelectedIndex = floatingSpace.IndexOf(workspaceItem);
                        return;
                    }

                    floatingSpace.Add(workspaceItem);
                    floatingSpace.SelectedIndex = floatingSpace.GetWorkspaceItemCount() - 1;

                    SaveWorkspaceInfo(workspaceItem);
                }
                else
                {
                    Workspace workspace = CreateWorkspace(info.Dock, info.Floating);

                    workspace.Add(workspaceItem);
                    workspace.SelectedIndex = 0;

                    floatingWorkspace = CreateFloatingWorkspace(workspace);
                    // The saved floating position and size are used as they are.
                    Rect rect = new Rect(info.FloatingX, info.FloatingY, info.FloatingWidth, info.FloatingHeight);
                    floatingWorkspace.Resize(rect);

                    floatingWorkspace.IsOpen = true;
                    floatingWorkspace.Move(rect.Left, rect.Top);

                    floatingWorkspaces.Add(workspace, floatingWorkspace);
                }
            }
            else
            {
                WorkspacePanel workspacePanel = null;
                if (info.Dock == AttrType.Dock.Left)
                {
                    workspacePanel = frameWindow.LeftPanel;
                }
                else
                {
                    workspacePanel = frameWindow.RightPanel;
                }

                // The saved index reuses an existing docked container only when the panel is
                // non-empty and the index is below its count. With two containers, index 1 adds
                // the item to the second one, while index 5 creates a new container. Index −1 also
                // passes this test: the item keeps −1 in WorkspaceIndex while the info is mapped
                // to 0, so the first container is used.
                if (info.WorkspaceIndex < workspacePanel.GetCount() && 0 < workspacePanel.GetCount())
                {
                    workspaceItem.WorkspaceIndex = info.WorkspaceIndex;

                    if (info.WorkspaceIndex == -1)
                    {
                        info.WorkspaceIndex = 0;
                    }

                    Workspace workspace = workspacePanel.GetAt(info.WorkspaceIndex);
                    workspace.Add(workspaceItem);
                    workspace.SelectedIndex = workspace.GetWorkspaceItemCount() - 1;
                }
                else
                {
                    // A new docked container takes the item's minimum width when the item sets
                    // one. Its width comes from the saved docking width, or from the skin default
                    // when none was saved (NaN).
                    Workspace workspace = CreateWorkspace(info.Dock, info.Floating);

                    workspace.Add(workspaceItem);
                    workspace.SelectedIndex = 0;

                    if (workspaceItem.DockingWorkspaceMinWidth != null)
                    {
                        workspace.MinWidth = workspaceItem.DockingWorkspaceMinWidth.Value;
                    }

                    workspacePanel = GetWorkspacePanel(workspace.Dock);
                    workspacePanel.Add(workspace);

                    if (double.IsNaN(info.DockingWidth))
                    {
                        workspace.Width = (double)frameWindow.Engine.SkinManager.Dic["_DockingWorkspace.DefaultWidth"];
                    }
                    else
                    {
                        workspace.Width = info.DockingWidth;
                    }

                    workspace.SelectedIndex = workspace.IndexOf(workspaceItem);
                }

                // 추가된 작업항목에 대한 확장바가 표시되어있다면 작업항목 개수에 따라 처리.
                if (workspacePanel != null)
                {
                    // Hides the expand bar that LoadSerializedWorkspace may have shown for this
                    // panel.
                    workspacePanel.SetExpandVisibility(false);
                }
            }
        }

        public void AttachWorkspaceItem(WorkspaceItem workspaceItem, Workspace workspace)
        {
            // GetWorkspaceInfo also creates and registers a default info when none is stored yet,
            // so an info object is always available below.
            WorkspaceInfo workspaceInfo = GetWorkspaceInfo(workspaceItem);

            // Inside an OLE in-place host the info is rewritten to a floating placement beside the
            // host frame before it is used.
            if (frameWindow.IsOleInPlace == true)
            {
                SetInplaceWorkspaceInfo(workspaceInfo);
            }

            // Without a target container, placement comes from the saved info. With one, the item
            // is appended as the selected last tab and its new position is saved straight away.
            if (workspace == null)
            {
                AttachWorkspaceItem(workspaceItem, workspaceInfo);
            }
            else
            {
                workspace.Add(workspaceItem);
                workspace.SelectedIndex = workspace.GetWorkspaceItemCount() - 1;

                SaveWorkspaceInfo(workspaceItem);
            }
        }

        /// <summary>
        /// 작업 창을 닫는다.
        /// </summary>
        public void CloseWorkspaceItem(WorkspaceItem workspaceItem)
        {
            // Closing is carried out by the item itself.
            workspaceItem.CloseWorkspaceItem();
        }

        /// <summary>
        /// 작업항목이 뗸다.
        /// </summary>
        public void DetatchWorkspaceItem(WorkspaceItem workspaceItem)
        {
            // The position is saved before removal, so the stored info describes the container the
            // item is leaving and a later attach can return it there.
            Workspace workspace = workspaceItem.Workspace;
            if (workspace == null)
            {
                return;
            }

            SaveWorkspaceInfo(workspaceItem);

            if (workspace.Floating)
            {
                FloatingWorkspace floatingWorkspace = null;
                floatingWorkspaces.TryGetValue(workspace, out floatingWorkspace);
                if (floatingWorkspace == null)
                {
                    return;
                }

                workspace.Remove(workspaceItem);

                // When the last tab leaves a floating container, its window is unregistered and
                // disposed. For a docked container the panel drops it and the container is
                // disposed.
                if (workspace.GetWorkspaceItemCount() == 0)
                {
                    floatingWorkspaces.Remove(workspace);
                    floatingWorkspace.Dispose();
                    floatingWorkspace = null;
                }
            }
            else
            {
                workspace.Remove(workspaceItem);

                if (workspace.GetWorkspaceItemCount() == 0)
                {
                    WorkspacePanel workspacePanel = GetWorkspacePanel(workspace.Dock);
                    workspacePanel.Remove(workspace);
                    workspace.Dispose();
                    workspace = null;
                }
            }
        }

        private WorkspaceItem FindWorkspaceItem(string id)
        {
            // Reading WorkspaceItems triggers the lazy load, and the getter never returns null.
            // Only top-level ids are compared.
            if (WorkspaceItems != null)
            {
                for (int i = 0; i < WorkspaceItems.Count; i++)
                {
                    if (id == WorkspaceItems[i].Id)
                    {
                        return WorkspaceItems[i];
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// 작업항목의 정보를 가져온다.
        /// </summary>
        /// <param name="workspaceItem">작업항목.</param>
        /// <returns>작업항목의 정보.</returns>
        private WorkspaceInfo GetWorkspaceInfo(WorkspaceItem workspaceItem)
        {
            // 1. _RecentManager에 이전에 저장한 작업창 정보 획득.
            WorkspaceInfo workspaceInfo = frameWindow.Engine.RecentManager.GetWorkspaceInfo(workspaceItem.Id);
            // Get-or-create: a new info is docked to the item's own side unless that side is None,
            // and it is registered in RecentManager right away.
            if (workspaceInfo == null)
            {
                // 2. _RecentManager에 이전에 저장한 작업창 정보 없으면 초기화한 작업창 정보 획득.
                workspaceInfo = new WorkspaceInfo(workspaceItem.Id);

                // 3. 작업창 도킹 위치 설정.
                if (workspaceItem.Dock != AttrType.Dock.None)
                {
                    workspaceInfo.Dock = workspaceItem.Dock;
                }

                // 4. _RecentManager 작업창 컬렉션에 작업창 정보 추가.
                frameWindow.Engine.RecentManager.AddWorkspaceInfo(workspaceInfo);
            }

            return workspaceInfo;
        }

        /// <summary>
        /// 닫혀질 때, 작업창의 위치를 저장한다.
        /// </summary>
        /// <param name="workspaceItem">작업항목.</param>
        private void SaveWorkspaceInfo(WorkspaceItem workspaceItem)
        {
            // Nothing is written while the frame is closing or disposed, so the positions saved
            // before closing remain in RecentManager.
            if (frameWindow == null ||
                frameWindow.disposed ||
                frameWindow.IsClosing)
            {
                return;
            }

            Workspace workspace = workspaceItem.Workspace;
            WorkspaceInfo workspaceInfo = GetWorkspaceInfo(workspaceItem);
            // The container type, start-up flag and panel index are always copied. The geometry
            // below depends on whether the container floats.
            workspaceInfo.Floating = workspace.Floating;
            workspaceInfo.NeedToShowOnStart = workspaceItem.NeedToShowOnStart;
            workspaceInfo.WorkspaceIndex = workspaceItem.WorkspaceIndex;

            if (workspace.Floating)
            {
                FloatingWorkspace floatingWorkspace = null;
                floatingWorkspaces.TryGetValue(workspace, out floatingWorkspace);
                if (floatingWorkspace == null)
                {
                    return;
                }

                Rect rect = floatingWorkspace.GetRect();

                workspaceInfo.FloatingX = rect.X;
                workspaceInfo.FloatingY = rect.Y;

                // Width and height are stored only when positive, so an unmeasured window keeps
                // the previously saved size instead of storing 0.
                if (rect.Width > 0)
                {
                    workspaceInfo.FloatingWidth = rect.Width;
                }

                if (rect.Height > 0)
                {
                    workspaceInfo.FloatingHeight = rect.Height;
                }
            }
            else
            {
                workspaceInfo.Dock = workspace.Dock;

                // Docked width is likewise stored only when the container has been laid out.
                if (workspace.ActualWidth > 0)
                {
                    workspaceInfo.DockingWidth = workspace.ActualWidth;
                }
            }

            frameWindow.Engine.RecentManager.AddWorkspaceInfo(workspaceInfo);

            // In single mode every other item's info is overwritten with this one, so all items
            // share one placement; for example, moving one item's container moves where the others
            // will open.
            if (IsSingle == true &&
                workspaceItems != null)
            {
                WorkspaceInfo tempInfo;
                foreach (WorkspaceItem tempItem in WorkspaceItems)
                {
                    if (tempItem == workspaceItem)
                    {
                        continue;
                    }

                    tempInfo = GetWorkspaceInfo(tempItem);
                    tempInfo.Copy(workspaceInfo);
                    frameWindow.Engine.RecentManager.AddWorkspaceInfo(tempInfo);
                }
            }
        }
        /// <summary>
        /// Saves each tab of the container in tab order, which gives every item the container's
        /// current geometry.
        /// </summary>
        private void SaveWorkspaceInfo(Workspace workspace)
        {
            int workspaceCount = workspace.GetWorkspaceItemCount();
            for (int i = 0; i < workspaceCount; i++)
            {
                WorkspaceItem workspaceItem = workspace.GetWorkspaceItem(i);
                SaveWorkspaceInfo(workspaceItem);
            }
        }

        /// <summary>
        /// Any dock value other than Left, including None, maps to the right panel.
        /// </summary>
        private WorkspacePanel GetWorkspacePanel(AttrType.Dock dock)
        {
            WorkspacePanel xPanel = null;
            if (dock == AttrType.Dock.Left)
            {
                xPanel = frameWindow.LeftPanel;
            }
            else
            {
                xPanel = frameWindow.RightPanel;
            }
            return xPanel;
        }

        /// <summary>
        /// Left returns only the left panel's containers and Right only the right panel's. Any
        /// other value, as with None, returns left then right in panel order.
        /// </summary>
        private List<Workspace> GetDockingWorkspaces(AttrType.Dock dock)
        {
            List<Workspace> workspaces = new List<Workspace>();

            WorkspacePanel workspacePanel = null;

            if (dock != AttrType.Dock.Right)
            {
                workspacePanel = frameWindow.LeftPanel;
                for (int i = 0; i < workspacePanel.GetCount(); i++)
                {
                    workspaces.Add(workspacePanel.GetAt(i));
                }
            }

            if (dock != AttrType.Dock.Left)
            {
                workspacePanel = frameWindow.RightPanel;
                for (int i = 0; i < workspacePanel.GetCount(); i++)
                {
                    workspaces.Add(workspacePanel.GetAt(i));
                }
            }

            return workspaces;
        }

        /// <summary>
        /// In single mode no drag or double-click handlers are attached, so those containers cannot
        /// be docked, floated, merged or reordered by mouse. MultiSingle is chosen when more than
        /// one item exists when the container is created. The Focused handler is attached in both
        /// modes.
        /// </summary>
        private Workspace CreateWorkspace(AttrType.Dock dock, bool floating)
        {
            Workspace workspace = new Workspace(frameWindow.Engine);
            workspace.Dock = dock;
            workspace.Floating = floating;

            if (IsSingle == true)
            {
                if (WorkspaceItems.Count > 1)
                {
                    workspace.WorkspaceMode = WorkspaceMode.MultiSingle;
                }
                else
                {
                    workspace.WorkspaceMode = WorkspaceMode.Single;
                }
            }
            else
            {
                workspace.CaptionDoubleClick += workspace_CaptionDoubleClick;
                workspace.ItemDoubleClick += workspace_ItemDoubleClick;

                workspace.EdgeDrag += workspace_EdgeDrag;
                workspace.EdgeDragStart += workspace_EdgeDragStart;
                workspace.EdgeDragEnd += workspace_EdgeDragEnd;

                workspace.CaptionDrag += workspace_CaptionDrag;
                workspace.ItemDrag += workspace_ItemDrag;

                workspace.CaptionUp += workspace_CaptionUp;
            }

            workspace.Focused += workspace_Focused;

            return workspace;
        }

        /// <summary>
        /// The new window is not added to floatingWorkspaces here; each caller registers it once
        /// the window has been placed. Every move or resize of the window re-saves all of its tabs
        /// through floatingWorkspace_RectChanged.
        /// </summary>
        private FloatingWorkspace CreateFloatingWorkspace(Workspace workspace)
        {
            FloatingWorkspace floatingWorkspace = new FloatingWorkspace(workspace.Engine);
            floatingWorkspace.Workspace = workspace;

            floatingWorkspace.RectChanged += floatingWorkspace_RectChanged;
            return floatingWorkspace;
        }

        /// <summary>
        /// Expands the docking panel that holds a docked item when the item asks to be opened.
        /// Floating items need no panel.
        /// </summary>
        private void workspaceItem_RequestOpened(object sender, EventArgs e)
        {
            WorkspaceItem workspaceItem = sender as WorkspaceItem;
            if (workspaceItem.Workspace.Floating == false)
            {
                WorkspacePanel workspacePanel = GetWorkspacePanel(workspaceItem.Workspace.Dock);
                workspacePanel.Expand = true;
            }
        }

        /// <summary>
        /// A visibility change on any item closes the context menu of every opened container.
        /// </summary>
        private void workspaceItem_VisibilityChanged(object sender, EventArgs e)
        {
            foreach (WorkspaceItem workspaceItem in WorkspaceItems)
            {
                Workspace workspace = workspaceItem.Workspace;
                if (workspace != null)
                {
                    workspace.CloseContextMenu();
                }
            }
        }

        /// <summary>
        /// The rectangle test includes its edges. When several windows contain the point, the first
        /// one found in dictionary enumeration order is returned.
        /// </summary>
        private FloatingWorkspace CheckFloatingWorkspace(Point point)
        {
            foreach (FloatingWorkspace floatingWorkspace in floatingWorkspaces.Values)
            {
                Rect rect = floatingWorkspace.GetRect();
                if (rect.Left <= point.X && rect.Right >= point.X &&
                    rect.Top <= point.Y && point.Y <= rect.Bottom)
                {
                    return floatingWorkspace;
                }
            }

            return null;
        }

        /// <summary>
        /// Docking is disabled inside an OLE in-place host. The drag's mouse capture is released
        /// from the source before its contents move.
        /// </summary>
        private void DockWorkspaces(Workspace fromWorkspace, AttrType.Dock dock, int index, bool bOnlySelectedItem)
        {
            if (frameWindow.IsOleInPlace == true)
            {
                return;
            }

            fromWorkspace.SetCaptureMouse(false);

            FloatingWorkspace floatingWorkspace = null;
            floatingWorkspaces.TryGetValue(fromWorkspace, out floatingWorkspace);
            WorkspacePanel workspacePanel = GetWorkspacePanel(dock);
            WorkspaceInfo workspaceInfo = null;

            // A one-tab container always docks whole, which reuses it and avoids creating an extra
            // container.
            if (fromWorkspace.GetWorkspaceItemCount() == 1)
            {
                bOnlySelectedItem = false;
            }

            Workspace workspace = null;
            WorkspaceItem workspaceItem = null;
            changedItems.Clear();

            // Whole docking records every tab as changed, unregisters and disposes the floating
            // window after detaching the container from it, and reuses the same container as a
            // docked one.
            if (bOnlySelectedItem == false)
            {
                for (int i = 0; i < fromWorkspace.GetWorkspaceItemCount(); i++)
                {
                    changedItems.Add(fromWorkspace.GetWorkspaceItem(i));
                }

                floatingWorkspaces.Remove(fromWorkspace);
                floatingWorkspace.Workspace = null;
                floatingWorkspace.Dispose();

                workspaceItem = fromWorkspace.GetWorkspaceItem(fromWorkspace.SelectedIndex);
                workspace = fromWorkspace;
                workspace.Dock = dock;
                workspace.Floating = false;
            }
            else
            {
                // Selected-only docking removes that tab into a new docked container that inherits
                // the source's WorkspaceState. The source keeps its remaining tabs and stays
                // floating.
                int selectedIndex = fromWorkspace.SelectedIndex;
                workspaceItem = fromWorkspace.GetWorkspaceItem(selectedIndex);
                workspaceInfo = GetWorkspaceInfo(workspaceItem);

                changedItems.Add(workspaceItem);

                if (fromWorkspace.GetWorkspaceItemCount() == 1)
                {
                    workspace = fromWorkspace;
                }
                else
                {
                    // 작업창 항목을 분리시킨다.
                    fromWorkspace.Remove(workspaceItem);

                    // 새로운 도킹 작업창 생성, 및 작업창 항목이 추가된다.
                    workspace = CreateWorkspace(dock, false);
                    workspace.Add(workspaceItem);
                    workspace.SelectedIndex = 0;

                    workspace.WorkspaceState = fromWorkspace.WorkspaceState;
                }

                if (workspaceItem.DockingWorkspaceMinWidth != null)
                {
                    workspace.MinWidth = workspaceItem.DockingWorkspaceMinWidth.Value;
                }
            }

            // Width comes from the item's saved docking width, or from the skin default when none
            // is saved (NaN).
            workspaceInfo = GetWorkspaceInfo(workspaceItem);
            if (double.IsNaN(workspaceInfo.DockingWidth))
            {
                workspace.Width = (double)frameWindow.Engine.SkinManager.Dic["_DockingWorkspace.DefaultWidth"];
            }
            else
            {
                workspace.Width = workspaceInfo.DockingWidth;
            }

            workspace.Height = -2d;

            // Index −1 appends the container to the end of the panel; any other value inserts it
            // at that position.
            if (index == -1)
            {
                workspacePanel.Add(workspace);
            }
            else
            {
                workspacePanel.Insert(index, workspace);
                index++;
            }

            // After whole docking, mouse capture moves to the now-docked container so the caption
            // drag that triggered the docking continues on it.
            if (bOnlySelectedItem == false)
            {
                workspace.SetCaptureMouse(true);
            }

            foreach (WorkspaceItem onchangedItem in changedItems)
            {
                // Each moved item is told its new parent is the frame window's handle.
                onchangedItem.RaiseParentChangedEvent(frameWindow.GetWindowHandle(true));
            }
        }

        /// <summary>
        /// Turns a docked container into a floating window. Geometry defaults are taken from the
        /// first tab's saved info.
        /// </summary>
        private void FloatWorkspaces(Workspace fromWorkspace, MouseEventArgs e)
        {
            Workspace workspace = fromWorkspace;
            WorkspacePanel workspacePanel = GetWorkspacePanel(workspace.Dock);
            int panelIndex = workspacePanel.IndexOf(workspace);

            workspacePanel.Remove(workspace);

            workspace.Floating = true;

            FloatingWorkspace floatingWorkspace;
            WorkspaceItem workspaceItem = workspace.GetWorkspaceItem(0);
            WorkspaceInfo workspaceInfo = GetWorkspaceInfo(workspaceItem);
            bool merged = false;
            changedItems.Clear();
            changedItems.Add(workspaceItem);

            Rect rect;

            // With a mouse event, the window is centered on the pointer and its top sits
            // s_CursorSize above it. Without a saved rectangle, the width is at least the floating
            // default and is widened by the difference between the floating and docking defaults.
            // Say the defaults are 300 and 250 and the actual width is 250: width = 300 and the
            // difference is 50, so the left edge = x − 150 − 50 and the total width is 350.
            if (e != null)
            {
                floatingWorkspace = CreateFloatingWorkspace(workspace);
                Point location = e.GetPosition(frameWindowImpl);
                Point ptInControl = CoordinateUtil.GetScreenPoint(frameWindowImpl, location);

                if (double.IsNaN(workspaceInfo.FloatingX) ||
                    double.IsNaN(workspaceInfo.FloatingY) ||
                    double.IsNaN(workspaceInfo.FloatingWidth) ||
                    double.IsNaN(workspaceInfo.FloatingHeight)
                    )
                {
                    double workspaceWidthRate = (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"] - (double)frameWindow.Engine.SkinManager.Dic["_DockingWorkspace.DefaultWidth"];
                    double width = Math.Max(workspace.GetNativeImpl().ActualWidth, (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"]);
                    rect = new Rect(ptInControl.X - width / 2 - workspaceWidthRate, ptInControl.Y - s_CursorSize,
                        width + workspaceWidthRate, workspace.GetNativeImpl().ActualHeight);
                }
                else
                {
                    rect = new Rect(ptInControl.X - workspaceInfo.FloatingWidth / 2, ptInControl.Y - s_CursorSize,
                    workspaceInfo.FloatingWidth, workspaceInfo.FloatingHeight);
                }

                // Scans the panel positions above the floated container's former index. Each
                // container found there in PreDocking state is dissolved: its first tab is
                // inserted at the front of the new floating container and the emptied container is
                // disposed.
                for (int i = panelIndex - 1; i >= 0; i--)
                {
                    fromWorkspace = workspacePanel.GetAt(i);
                    if (fromWorkspace.WorkspaceState == WorkspaceState.PreDocking)
                    {
                        workspacePanel.Remove(fromWorkspace);
                        workspaceItem = fromWorkspace.GetWorkspaceItem(0);
                        fromWorkspace.Remove(workspaceItem);
                        workspace.Insert(0, workspaceItem);
                        workspace.SelectedIndex = workspace.GetWorkspaceItemCount() - 1;
                        fromWorkspace.Dispose();
                        fromWorkspace = null;

                        changedItems.Add(workspaceItem);
                    }
                }
            }
            else
            {
                // Without a mouse event (a double-click), the saved rectangle is used. When none
                // is saved, the default places the window's left edge at the frame's horizontal
                // center and its top level with the left panel.
                if (double.IsNaN(workspaceInfo.FloatingX) ||
                    double.IsNaN(workspaceInfo.FloatingY) ||
                    double.IsNaN(workspaceInfo.FloatingWidth) ||
                    double.IsNaN(workspaceInfo.FloatingHeight)
                    )
                {
                    rect = new Rect(frameWindowImpl.Left + frameWindowImpl.Width / 2,
                        CoordinateUtil.GetScreenPoint(frameWindow.LeftPanel.GetNativeImpl()).Y,
                        (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"],
                        workspace.GetNativeImpl().ActualHeight
                        );
                }
                else
                {
                    rect = new Rect(workspaceInfo.FloatingX, workspaceInfo.FloatingY, workspaceInfo.FloatingWidth, workspaceInfo.FloatingHeight);
                }

                Point location = new Point(rect.X, rect.Y);
                // If the saved top-left lands inside an existing floating window, the first tab
                // joins that window and the new container is disposed; this is recorded as merged.
                floatingWorkspace = CheckFloatingWorkspace(location);

                if (floatingWorkspace != null)
                {
                    Workspace floatingSpace = floatingWorkspace.Workspace;
                    workspace.Remove(workspaceItem);

                    floatingSpace.Add(workspaceItem);
                    floatingSpace.SelectedIndex = floatingSpace.GetWorkspaceItemCount() - 1;

                    workspace.Dispose();
                    workspace = null;

                    merged = true;
                }
                else
                {
                    floatingWorkspace = CreateFloatingWorkspace(workspace);
                }
            }

            floatingWorkspace.Workspace.IsAutoHorizScrollBar = false;
            // A merged result is already registered and sized, so only a new window is resized,
            // opened, moved and registered.
            if (merged == false)
            {
                floatingWorkspace.Resize(rect);

                floatingWorkspace.IsOpen = true;
                floatingWorkspace.Move(rect.Left, rect.Top);

                floatingWorkspaces.Add(workspace, floatingWorkspace);
            }

            // Every item that moved is told its new parent is the floating window's handle.
            foreach (WorkspaceItem customWorkspaceItem in changedItems)
            {
                customWorkspaceItem.RaiseParentChangedEvent(floatingWorkspace.Hwnd);
            }
        }

        private void MergeWorkspaces(Workspace fromWorkspace, Workspace toWorkspace)
        {
            fromWorkspace.SetCaptureMouse(false); // OPTIMIZE: 마우스 캡쳐 중지 추가.
            fromWorkspace.ClearCursor();

            // The first merge of a drag records how many tabs are being carried. Each pass then
            // moves the tab at count − preMergingCount, which takes the last preMergingCount tabs
            // in order. Example: three tabs and no earlier merge gives preMergingCount 3, and
            // index 0 is moved three times, so all tabs move. If a later merge in the same drag
            // has preMergingCount 2 with three tabs, index 1 is moved twice.
            int count = fromWorkspace.GetWorkspaceItemCount();
            if (preMergingCount <= 0)
            {
                preMergingCount = count;
            }

            for (int i = 0; i < preMergingCount; i++)
            {
                WorkspaceItem workspaceItem = fromWorkspace.GetWorkspaceItem(count - preMergingCount);
                fromWorkspace.Remove(workspaceItem);
                toWorkspace.Add(workspaceItem);
            }

            toWorkspace.SelectedIndex = toWorkspace.GetWorkspaceItemCount() - 1;

            // A floating source window is unregistered and disposed. A docked source is removed
            // and disposed only once it has no tabs left.
            FloatingWorkspace floatingWorkspace = null;
            floatingWorkspaces.TryGetValue(fromWorkspace, out floatingWorkspace);
            if (floatingWorkspace != null)
            {
                floatingWorkspaces.Remove(fromWorkspace);
                floatingWorkspace.Dispose();
                floatingWorkspace = null;
            }
            else
            {
                if (fromWorkspace.GetWorkspaceItemCount() <= 0)
                {
                    WorkspacePanel workspacePanel = GetWorkspacePanel(fromWorkspace.Dock);
                    workspacePanel.Remove(fromWorkspace);
                    fromWorkspace.Dispose();
                    fromWorkspace = null;
                }
            }

            // Capture moves to the target so the ongoing drag continues with the merged container.
            toWorkspace.SetCaptureMouse(true); // OPTIMIZE: 마우스 캡쳐 시작 추가.
        }

        private void SeparateWorkspaces(Workspace fromWorkspace, MouseEventArgs e)
        {
            fromWorkspace.SetCaptureMouse(false); // OPTIMIZE: 마우스 캡쳐 중지 추가.
            fromWorkspace.ClearCursor();

            Workspace workspace = CreateWorkspace(fromWorkspace.Dock, fromWorkspace.Floating);
            // After a merge, the same number of tabs is taken off the end, each one inserted at
            // the front so the order is kept. Example: [A, B, C, D] with C and D merged in moves D
            // and then C, which gives [C, D]. Without a merge, only the selected tab is torn out.
            if (preMergingCount > 0)
            {
                for (int i = 0; i < preMergingCount; i++)
                {
                    WorkspaceItem workspaceItem = fromWorkspace.GetWorkspaceItem(fromWorkspace.GetWorkspaceItemCount() - 1);
                    fromWorkspace.Remove(workspaceItem);
                    workspace.Insert(0, workspaceItem);
                }

                preMergingCount = 0;
            }
            else
            {
                WorkspaceItem workspaceItem = fromWorkspace.GetWorkspaceItem(fromWorkspace.SelectedIndex);
                fromWorkspace.Remove(workspaceItem);
                workspace.Add(workspaceItem);
            }

            workspace.SelectedIndex = workspace.GetWorkspaceItemCount() - 1;
            workspace.Floating = true;

            bool merged = false;
            WorkspaceInfo workspaceInfo = GetWorkspaceInfo(workspace.GetWorkspaceItem(0));
            // The first tab is held in a local before any move, and that reference is what gets
            // moved if the new window merges into an existing one.
            WorkspaceItem workspaceItem1 = workspace.GetWorkspaceItem(0); // OPTIMIZE: Thread remove 시 workspaceInfo 초기화 됨에 따른 캐시 처리.

            FloatingWorkspace floatingWorkspace;
            Rect rect;

            // OPTIMIZE: 작업창 분리시, 작업창 사이즈(Width) 조정.
            if (e != null)
            {
                floatingWorkspace = CreateFloatingWorkspace(workspace);
                Point location = e.GetPosition(frameWindowImpl);
                Point ptInControl = CoordinateUtil.GetScreenPoint(frameWindowImpl, location);

                if (double.IsNaN(workspaceInfo.FloatingX) ||
                    double.IsNaN(workspaceInfo.FloatingY) ||
                    double.IsNaN(workspaceInfo.FloatingWidth) ||
                    double.IsNaN(workspaceInfo.FloatingHeight)
                    )
                {
                    double workspaceWidthRate = (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"] - (double)frameWindow.Engine.SkinManager.Dic["_DockingWorkspace.DefaultWidth"];
                    double width = Math.Max(workspace.GetNativeImpl().ActualWidth, (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"]);
                    rect = new Rect(ptInControl.X - width / 2 - workspaceWidthRate, ptInControl.Y - s_CursorSize,
                        width + workspaceWidthRate, fromWorkspace.GetNativeImpl().ActualHeight);
                }
                else
                {
                    rect = new Rect(ptInControl.X - workspaceInfo.FloatingWidth / 2, ptInControl.Y - s_CursorSize,
                    workspaceInfo.FloatingWidth, workspaceInfo.FloatingHeight);
                }
            }
            else
            {
                if (double.IsNaN(workspaceInfo.FloatingX) ||
                    double.IsNaN(workspaceInfo.FloatingY) ||
                    double.IsNaN(workspaceInfo.FloatingWidth) ||
                    double.IsNaN(workspaceInfo.FloatingHeight)
                    )
                {
                    rect = new Rect(frameWindowImpl.Left + frameWindowImpl.Width / 2,
                        CoordinateUtil.GetScreenPoint(frameWindow.LeftPanel.GetNativeImpl()).Y,
                        (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"],
                        fromWorkspace.GetNativeImpl().ActualHeight
                        );
                }
                else
                {
                    rect = new Rect(workspaceInfo.FloatingX, workspaceInfo.FloatingY, workspaceInfo.FloatingWidth, workspaceInfo.FloatingHeight);
                }

                Point location = new Point(rect.X, rect.Y);
                floatingWorkspace = CheckFloatingWorkspace(location);

                if (floatingWorkspace != null)
                {
                    Workspace floatingSpace = floatingWorkspace.Workspace;
                    workspace.Remove(workspaceItem1);

                    floatingSpace.Add(workspaceItem1);
                    floatingSpace.SelectedIndex = floatingSpace.GetWorkspaceItemCount() - 1;

                    workspace.Dispose();
                    workspace = null;

                    floatingSpace.SetCaptureMouse(true); // OPTIMIZE: 마우스 캡쳐 재시작 추가.
                    merged = true;
                }
                else
                {
                    floatingWorkspace = CreateFloatingWorkspace(workspace);
                }
            }

            // A new window is registered and receives capture. In the merged case capture was
            // already handed to the existing floating container.
            if (merged == false)
            {
                floatingWorkspace.Resize(rect);

                floatingWorkspace.IsOpen = true;
                floatingWorkspace.Move(rect.Left, rect.Top);

                floatingWorkspaces.Add(workspace, floatingWorkspace);

                workspace.SetCaptureMouse(true); // OPTIMIZE: 마우스 캡쳐 재시작 추가.
            }
        }

        private void SwitchWorkspaces(Workspace fromWorkspace, int index)
        {
            WorkspacePanel workspacePanel = GetWorkspacePanel(fromWorkspace.Dock);

            // fromIndex becomes the first container at or above the dragged one that is in
            // PreDocking state; otherwise it stays at the dragged one's own position. The
            // container at index then moves to fromIndex, or to the dragged position if index lies
            // above. Example: [W0, W1, W2] while dragging W1: index 2 gives [W0, W2, W1], and
            // index 0 gives [W1, W0, W2]. When index equals fromIndex, nothing moves.
            int fromIndex = workspacePanel.IndexOf(fromWorkspace);
            int toIndex = fromIndex;

            for (int i = 0; i <= toIndex; i++)
            {
                Workspace workspace = workspacePanel.GetAt(i);
                if (workspace.WorkspaceState == WorkspaceState.PreDocking)
                {
                    fromIndex = i;
                    break;
                }
            }

            Workspace toWorkspace = workspacePanel.GetAt(index);

            if (index > fromIndex)
            {
                workspacePanel.Remove(toWorkspace);
                workspacePanel.Insert(fromIndex, toWorkspace);
            }
            else if (index < fromIndex)
            {
                workspacePanel.Remove(toWorkspace);
                workspacePanel.Insert(toIndex, toWorkspace);
            }
        }

        private void workspace_CaptionDoubleClick(object sender, EventArgs e)
        {
            Workspace workspace = sender as Workspace;
            // All tabs are saved before the toggle, so their current geometry is what the other
            // state reads back when restoring.
            SaveWorkspaceInfo(workspace);
            workspace.ClearCursor();

            // A floating container docks whole and is appended to its first selected tab's saved
            // side; a docked one floats whole.
            if (workspace.Floating)
            {
                WorkspaceItem workspaceItem = workspace.GetWorkspaceItem(workspace.SelectedIndex);
                WorkspaceInfo workspaceInfo = GetWorkspaceInfo(workspaceItem);
                DockWorkspaces(workspace, workspaceInfo.Dock, -1, false);
            }
            else
            {
                FloatWorkspaces(workspace, null);
            }
        }

        private void workspace_ItemDoubleClick(object sender, EventArgs e)
        {
            Workspace workspace = sender as Workspace;
            SaveWorkspaceInfo(workspace);
            workspace.ClearCursor();

            WorkspaceItem workspaceItem = workspace.GetWorkspaceItem(workspace.SelectedIndex);
            WorkspaceInfo workspaceInfo = GetWorkspaceInfo(workspaceItem);
            // A tab double-click docks only that tab from a floating window. On a docked container
            // it floats the container if this is its only tab, and otherwise tears the tab out
            // into its own floating window.
            if (workspace.Floating)
            {
                DockWorkspaces(workspace, workspaceInfo.Dock, -1, true);
            }
            else
            {
                if (workspace.Children.Count == 1)
                {
                    FloatWorkspaces(workspace, null);
                }
                else
                {
                    SeparateWorkspaces(workspace, null);
                }
            }
        }

        private void workspace_EdgeDrag(object sender, MouseEventArgs e)
        {
            Workspace workspace = sender as Workspace;
            // Each edge-drag step saves the container's geometry, so the width is stored even if
            // the drag is not ended normally.
            SaveWorkspaceInfo(workspace);
            if (EdgeDrag != null)
            {
                EdgeDrag(workspace, e);
            }
        }

        private void workspace_EdgeDragStart(object sender, MouseEventArgs e)
        {
            Workspace workspace = sender as Workspace;

            if (EdgeDragStart != null)
            {
                // 다른 해상도에서 작업창 끄기 오림.
                // resizing 할 때, 속도 향상을 위해 native view 를 숨기는 데, 
                // 가능한 최대 크기 변경 여부를 확인 하기 위해 
                // 현재 작업 창 너비를 네이티브 최소크기 조정을 구해 resizing 시작시에 보정을 한다.
                if (workspaceItems != null)
                {
                    double prevFullWidth = 0;

                    // 기존 표시되어있는 workspace들의 width 합을 구한다.
                    foreach (Workspace workspacePanel in GetDockingWorkspaces(AttrType.Dock.None))
                    {
                        if (workspacePanel.Visibility == AttrType.Visibility.Show &&
                            workspacePanel.Floating == false)
                        {
                            workspacePanel.EnableNativeViews(false);

                            prevFullWidth += workspacePanel.ActualWidth;
                        }
                    }

                    // native resizing 최소 크기를 구한다. main window width - 좌우 작업 창 width 합
                    double delta = System.Windows.Application.Current.MainWindow.ActualWidth - prevFullWidth - System.Windows.Application.Current.MainWindow.ActualWidth * (1 - s_WorkspaceWidthRatio);
                    if (delta < 0)
                    {
                        workspace.SetCapacityDelta(0);
                    }
                    else
                    {
                        workspace.SetCapacityDelta(delta);
                    }
                }
                EdgeDragStart(workspace, e);
            }
        }

        private void workspace_EdgeDragEnd(object sender, MouseEventArgs e)
        {
            Workspace workspace = sender as Workspace;
            SaveWorkspaceInfo(workspace);
            if (EdgeDragEnd != null)
            {
                // 다른 해상도에서 작업창 끄기 오림.
                // resizing 할 때, 속도 향상을 위해 native view 를 숨기는 데, 
                // 다시 보이게 한다.
                if (workspaceItems != null)
                {
                    // Native views of visible items are turned back on. The location notice is
                    // queued at Render priority, so it runs after the dispatcher has processed
                    // pending work of higher priority.
                    foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                    {
                        if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                        {
                            workspaceItem.Workspace.EnableNativeViews(true);

                            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new Action(() =>
                            {
                                workspaceItem.NotifyLocationChanged();
                            }));
                        }
                    }
                }

                EdgeDragEnd(workspace, e);
            }
        }

        private void workspace_CaptionDrag(object sender, MouseEventArgs e)
        {
            Workspace workspace = sender as Workspace;
            // Docking position indicators are cleared on every drag step and set again below only
            // if a panel reports a position.
            frameWindow.LeftPanel.DockingPosition = DockingPosition.None;
            frameWindow.RightPanel.DockingPosition = DockingPosition.None;

            if (workspace.Floating)
            {
                // While a floating container carries merged tabs, moving far enough separates them
                // again.
                if (workspace.WorkspaceState == WorkspaceState.PreMerging)
                {
                    if (workspace.CheckSeparating(e))
                    {
                        workspace.WorkspaceState = WorkspaceState.None;
                        SeparateWorkspaces(workspace, e);
                        return;
                    }
                }
                else
                {
                    Workspace toWorkspace = null;
                    bool overlapping = false;

                    // Containers are visited once per tab. The first one that reports a merge
                    // becomes the target; CheckMerging is not called again after that, so
                    // overlapping reflects that winning call. Every other container has its state
                    // reset along the way.
                    foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                    {
                        Workspace selectedWorkspace = workspaceItem.Workspace;
                        if (selectedWorkspace != null && selectedWorkspace != workspace) //  마우스가 다른 작업창과 연결되는 경우.
                        {
                            if (toWorkspace == null && selectedWorkspace.CheckMerging(e, out overlapping))
                            {
                                toWorkspace = selectedWorkspace;
                            }

                            selectedWorkspace.WorkspaceState = WorkspaceState.None;
                        }
                    }

                    if (toWorkspace != null)
                    {
                        // Overlapping only marks the target, while a clean hit merges immediately
                        // and marks the target PreMerging.
                        if (overlapping)
                        {
                            toWorkspace.WorkspaceState = WorkspaceState.Overlapping;
                        }
                        else
                        {
                            toWorkspace.WorkspaceState = WorkspaceState.PreMerging;
                            MergeWorkspaces(workspace, toWorkspace);
                        }

                        return;
                    }

                    int index = -1;

                    //  마우스가 다른 도킹 작업창에 연결되는 경우.
                    if (frameWindow.LeftPanel.CheckDocking(e, out index))
                    {
                        workspace.WorkspaceState = WorkspaceState.PreDocking;
                        DockWorkspaces(workspace, AttrType.Dock.Left, index, false);

                        return;
                    }
                    else if (frameWindow.RightPanel.CheckDocking(e, out index))
                    {
                        workspace.WorkspaceState = WorkspaceState.PreDocking;
                        DockWorkspaces(workspace, AttrType.Dock.Right, index, false);

                        return;
                    }

                    // When no dock target is hit, the panels only update their docking position
                    // indicators, the left panel first.
                    if (frameWindow.LeftPanel.CheckDockingPosition(e))
                    {
                        return;
                    }

                    frameWindow.RightPanel.CheckDockingPosition(e);
                }
            }
            else
            {
                WorkspacePanel workspacePanel = GetWorkspacePanel(workspace.Dock);
                // Leaving the panel area floats a docked container, or separates the carried tabs
                // if it is mid-merge. The states of all containers are then reset.
                if (workspacePanel.CheckFloating(workspace, e))
                {
                    if (workspace.WorkspaceState == WorkspaceState.PreMerging)
                    {
                        foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                        {
                            if (workspaceItem.Workspace != null)
                            {
                                workspaceItem.Workspace.WorkspaceState = WorkspaceState.None;
                            }
                        }
                        SeparateWorkspaces(workspace, e);
                    }
                    else
                    {
                        FloatWorkspaces(workspace, e);

                        foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                        {
                            if (workspaceItem.Workspace != null)
                            {
                                workspaceItem.Workspace.WorkspaceState = WorkspaceState.None;
                            }
                        }
                    }

                    return;
                }

                Workspace toWorkspace = null;
                bool overlapping = false;

                foreach (WorkspaceItem workspaceItem in WorkspaceItems)
                {
                    Workspace selectedWorkspace = workspaceItem.Workspace;
                    if (selectedWorkspace != null && selectedWorkspace != workspace)
                    {
                        if (toWorkspace == null && selectedWorkspace.CheckMerging(e, out overlapping))
                        {
                            toWorkspace = selectedWorkspace;
                        }

                        selectedWorkspace.WorkspaceState = WorkspaceState.None;
                    }
                }

                if (toWorkspace != null)
                {
                    if (overlapping)
                    {
                        toWorkspace.WorkspaceState = WorkspaceState.Overlapping;
                    }
                    else
                    {
                        toWorkspace.WorkspaceState = WorkspaceState.PreMerging;
                        MergeWorkspaces(workspace, toWorkspace);
                    }

                    return;
                }

                // When a docked container neither floats nor merges, the panel can reorder it
                // among its neighbors.
                int index = -1;
                if (workspacePanel.CheckSwitching(workspace, e, out index))
                {
                    SwitchWorkspaces(workspace, index);
                }
            }
        }

        private void workspace_ItemDrag(object sender, MouseEventArgs e)
        {
            Workspace workspace = sender as Workspace;
            // Dragging the only tab of a container does nothing; with more tabs, the dragged tab
            // is torn out into a floating window.
            if (workspace.GetWorkspaceItemCount() == 1)
            {
                return;
            }

            SeparateWorkspaces(workspace, e);
        }

        private void workspace_CaptionUp(object sender, MouseButtonEventArgs e)
        {
            // Ends every drag: indicators and all container states are reset, every placed item's
            // geometry is saved, and the merge count returns to 0.
            frameWindow.LeftPanel.DockingPosition = DockingPosition.None;
            frameWindow.RightPanel.DockingPosition = DockingPosition.None;
            foreach (WorkspaceItem workspaceItem in WorkspaceItems)
            {
                if (workspaceItem.Workspace != null)
                {
                    workspaceItem.Workspace.WorkspaceState = WorkspaceState.None;

                    SaveWorkspaceInfo(workspaceItem);
                }
            }

            preMergingCount = 0;
        }

        private void workspace_Focused(object sender, EventArgs e)
        {
            Workspace workspace = sender as Workspace;
            // Brings the focused floating window to the top.
            if (workspace.Floating)
            {
                FloatingWorkspace floatingWorkspace = null;
                floatingWorkspaces.TryGetValue(workspace, out floatingWorkspace);
                floatingWorkspace.SetTopMost();
            }
        }

        private void floatingWorkspace_RectChanged(object sender, EventArgs e)
        {
            FloatingWorkspace floatingWorkspace = sender as FloatingWorkspace;
            // Null when DockWorkspaces has already detached the container from this window.
            if (floatingWorkspace.Workspace != null)
            {
                SaveWorkspaceInfo(floatingWorkspace.Workspace);
            }
        }

        private void SetInplaceWorkspaceInfo(WorkspaceInfo workspaceInfo)
        {
            workspaceInfo.Floating = true;

            // The host frame is found two parent levels above the layered frame handle. Its window
            // rectangle is the reference for the defaults below.
            IntPtr layerFrameHandle = frameWindow.GetWindowHandle(true);
            IntPtr containerHandle = NativeMethods.GetParent(layerFrameHandle);
            IntPtr frameHandle = NativeMethods.GetParent(containerHandle);
            RECT clientRect = new RECT();
            NativeMethods.GetWindowRect(frameHandle, out clientRect);

            if (double.IsNaN(workspaceInfo.FloatingWidth))
            {
                workspaceInfo.FloatingWidth = (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.MinWidth"];
            }

            Point ptInControl = new Point();
            ptInControl = frameWindow.MenuBar.Impl.PointToScreen(ptInControl);

            if (double.IsNaN(workspaceInfo.FloatingHeight))
            {
                // The default height fills the host frame below the toolbar and menu bar. Example:
                // frame top 50, height 800, toolbar 40 and menu bar screen Y 130 give 800 − 40 −
                // 80 = 680.
                workspaceInfo.FloatingHeight = clientRect.Height - frameWindow.GetOleInPlaceToolbarHeight() - Math.Abs(ptInControl.Y - clientRect.top);
            }

            if (double.IsNaN(workspaceInfo.FloatingX) ||
                double.IsNaN(workspaceInfo.FloatingY) ||
                workspaceInfo.FloatingX < 0 ||
                workspaceInfo.FloatingY < 0
                )
            {
                // A missing or negative position is replaced by one aligned to the frame's right
                // edge, just below the toolbar. Example: left 100, width 1200 and floating width
                // 280 give X = 1020; with the numbers above, Y = 50 + 40 + 80 = 170.
                workspaceInfo.FloatingX = clientRect.left + clientRect.Width - workspaceInfo.FloatingWidth;
                workspaceInfo.FloatingY = clientRect.top + frameWindow.GetOleInPlaceToolbarHeight() + Math.Abs(ptInControl.Y - clientRect.top);
            }
        }

        public void LoadChildren()
        {
            // Children are created only when XML text is set, and LazyViewCreater must then be
            // assigned. The completion event is raised with a null sender and null arguments.
            if (string.IsNullOrEmpty(XmlText) == false)
            {
                LazyViewCreater.CreateChildViews(this, ContainerType.Workspace);

                // 하위항목 생성 이벤트 발생.
                if (LoadChildrenCompleted != null)
                {
                    LoadChildrenCompleted(null, null);
                }
            }
        }

        public void InitWorkspaceItems()
        {
            if (disabledIDs != null)
            {
                // Applies ids queued by IsDisableWorkspace with a descendant search through the
                // manager registered on the frame. Ids that match no item are dropped, because the
                // queue is cleared afterwards.
                foreach (string workspaceID in disabledIDs)
                {
                    WorkspaceItem workspaceItem = frameWindow.WorkspaceManager.Find(workspaceID, true) as WorkspaceItem;
                    if (workspaceItem != null)
                    {
                        workspaceItem.IsEnabled = false;
                    }
                }

                disabledIDs.Clear();
            }
        }
        #endregion // Methods.

        #region Schemas.

        /// <summary>
        /// Fraction of the frame or main window width that visible docked containers may take
        /// together; ResizeWorkspace and workspace_EdgeDragStart both use it.
        /// </summary>
        public static readonly double s_WorkspaceWidthRatio = 0.8;

        #endregion // Schemas.
    }
}
