/*
 * Shows the active document's outline as a tree in a workspace pane and keeps it in step with an
 * HwpSubViewCli created on initialization. Outline entries are read by starting an enumeration
 * with EnumOutlineString and calling NextOutlineString, which gives each entry's text, level and
 * id. The id goes into the item's Tag, and placeholder items that fill skipped levels carry Tag
 * -1. OnUpdateUI chooses between renaming the caret's entry, an incremental resync that reuses
 * matching items, and a full rebuild, and then selects the caret's entry. Running a selected item
 * calls Execute with its Tag, the agent copies the visible text to the clipboard, and Escape
 * returns focus to the main view.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwpEngineWrapper;
using Clipboard = System.Windows.Forms.Clipboard;
using Key = System.Windows.Input.Key;
using TreeViewItem = Talretec.Controls.Widgets.TreeViewItem;

#region namespace Hwp

namespace Hwp
{
    #region class OutlineWS

    /// <summary>
    /// An item's depth in the tree equals its outline level: an entry at level n sits n levels
    /// below the root, and placeholders fill any gap between it and its parent.
    /// </summary>
    public class OutlineWS : WorkspaceItem, IHwpSubViewSiteCli
    {
        #region 생성자 & 소멸자

        /// <summary>
        /// Only the handlers are hooked here; the fields they use are filled in by OnInitialized.
        /// </summary>
        public OutlineWS() : base(HwpApp.ControlEngine)
        {
            Initialized += OnInitialized;
            VisibilityChanged += OnVisibilityChanged;
        }

        /// <summary>
        /// The disposed flag turns repeated calls into no-ops. Event handlers are detached before
        /// the sub-view client is disposed, so the handlers that call into it are gone first.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                if (hwpSubViewCli != null)
                {
                    hwpSubViewCli.Dispose();
                    hwpSubViewCli = null;
                }

                Frame = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }
        #endregion

        #region private Method
        private void OnInitialized(object sender, EventArgs e)
        {
            // Frame must be resolved before the sub-view client is fed a document, because that
            // step reads the frame's active document.
            Frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Get(WorkspaceManager.frameWindow);

            outlineView = Find("IDC_OutlineView", true) as Talretec.Controls.Widgets.TreeView;
            agent       = Find("IDC_OutlineViewAgent", true) as TreeAgent;

            // This object is passed as the client's site.
            hwpSubViewCli = new HwpSubViewCli(2, this);
            hwpSubViewCli.OnDocumentChanged(Frame.GetActiveDocument().GetHwpDocument());

            // The text shown while the tree has no items comes from a string resource.
            outlineView.SetNoList(Engine.StringManager.GetString("IDS_NOLIST_WS_OUTLINE", false));
            outlineView.Commanding   += OnCommanding;
            ((System.Windows.UIElement)outlineView.GetImpl()).KeyDown += OnKeyDown;
            agent.Commanding         += OnAgentCommanding;
        }

        /// <summary>
        /// Undoes every subscription made in the constructor and in OnInitialized. The null checks
        /// cover disposal before initialization has run.
        /// </summary>
        private void UnregisterEvent()
        {
            if (outlineView != null)
            {
                outlineView.Commanding -= OnCommanding;
                ((System.Windows.UIElement)outlineView.GetImpl()).KeyDown -= OnKeyDown;
            }

            if (agent != null)
            {
                agent.Commanding -= OnAgentCommanding;
            }

            Initialized -= OnInitialized;
            VisibilityChanged -= OnVisibilityChanged;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Focus goes to the frame manager's current frame, not to the Frame property.
                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.SetFocusMainView();
            }
        }

        private void OnCommanding(object sender, EventArgs e)
        {
            if (outlineView == null)
            {
                return;
            }

            // With nothing selected there is no id to run.
            if (outlineView.SelectedItem == null)
            {
                return;
            }

            var curItem = outlineView.SelectedItem;
            // The Tag holds the outline id set by InsertTreeItem, or -1 for a placeholder from
            // InsertTreeEmptyItem; the unboxing cast needs it to be an int.
            hwpSubViewCli.Execute((int)curItem.Tag);
        }

        private void OnAgentCommanding(object sender, EventArgs e)
        {
            if (outlineView == null)
            {
                return;
            }

            string itemText = "";
            // Collects the text of the visible items, starting at the root, into itemText. An
            // empty result means nothing is copied and no message appears.
            outlineView.GetVisibleItemText(outlineView.GetRootItem(), ref itemText);
            if (!string.IsNullOrEmpty(itemText))
            {
                Clipboard.SetText(itemText);
                ((Talretec.Controls.Framework)HwpApp.Framework).WarningMessageUsingKey("IDS_TREECTRL_LIST_COPIED_TO_THE_CLIPBOARD");
            }
        }

        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            // Passes true only when VisibilityStatus is Show.
            hwpSubViewCli.OnShowWindow(VisibilityStatus == AttrType.Visibility.Show);
        }

        #endregion

        #region Updater

        /// <summary>
        /// Does nothing while hidden. Flags for which IsContainExceptAll(flag, 1) is false go to
        /// the base class; otherwise the client is handed the frame's current active document.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != AttrType.Visibility.Show)
            {
                return;
            }

            if (Updater.UpdateFlag.IsContainExceptAll(flag, 1) == false)
            {
                base.Update(flag);
                return;
            }

            hwpSubViewCli.OnDocumentChanged(Frame.GetActiveDocument().GetHwpDocument());
        }

        public override void UpdateInvisible(int flag)
        {
            // 이 WS 가 TieVisibility 에 의해 invisible 상태이고 dialog 가 위치해있으며
            // DOC_CHANGED 상황에서는 Update 를 호출
            // 강제로 Update 를 호출해야 changed document 로 outline dlg 의 corflict 상황을 막을 수 있다.
            // 내부에서 visible 일때 document 가 다를 경우 update 되는 형태가 반복적이어서 성능상 좋지는 않다.
            if (VisibilityStatus == AttrType.Visibility.Hide && hwpSubViewCli != null && Updater.UpdateFlag.IsContainExceptAll(flag, 1))
            {
                Update(1);
            }
        }

        /// <summary>
        /// Dispatches on the code: 101 renames and selects the caret's entry, any other code up to
        /// 102 runs the incremental UpdateTreeItem, and larger codes rebuild the tree and select
        /// the caret's entry. For example, 150 runs UpdateTree and then SelectCurParaItem.
        /// </summary>
        public void OnUpdateUI(int code)
        {
            // The old lock state is restored afterwards instead of being cleared, so a lock held
            // by a caller stays in place.
            bool _bEventLock = outlineView.IsEventLock;
            outlineView.IsEventLock = true;

            if (code == 101)
            {
                UpdateOutlineString();
            }
            else if (code <= 102)
            {
                UpdateTreeItem();
            }
            else if (code == 100)
            {
                SelectCurParaItem();
            }
            else
            {
                UpdateTree();
                SelectCurParaItem();
            }

            outlineView.IsEventLock = _bEventLock;
        }

        #endregion

        #region Outline
        /// <summary>
        /// Renames the tree item for the entry under the caret and selects it. The cached item is
        /// reused when its id matches; otherwise items are walked with GetNextItem from the root
        /// until a Tag equals the id. If nothing matches, the tree and the cache are left
        /// unchanged.
        /// </summary>
        private void UpdateOutlineString()
        {
            int     id     = 0;
            string  caption = string.Empty;

            TreeViewItem curItem = null;

            hwpSubViewCli.GetCaretOutlineString(ref caption, ref id);
            // After one lookup of id 7, a later call for id 7 skips the walk and only updates the
            // caption.
            if (cachedItem != null && cachedId == id)
            {
                curItem = cachedItem;
            }
            else
            {
                curItem = outlineView.GetRootItem();
                while (curItem != null)
                {
                    // 이 값이 일치하는 항목을 찾는다.
                    if ((int)curItem.Tag == id)
                    {
                        break;
                    }

                    curItem = outlineView.GetNextItem(curItem);
                }
            }

            if (curItem != null)
            {
                curItem.Caption = caption;
                outlineView.SelectItem(curItem);

                cachedItem = curItem;
                cachedId = id;
            }
        }

        /// <summary>
        /// Brings the tree in line with the outline without a full rebuild. Entries are read in
        /// order while latestItem (the last placed entry) and levelItem (the deepest parent
        /// reached) move through the existing tree. At each step the item already in the expected
        /// slot is kept if its Tag equals the id and its caption equals the text; otherwise it is
        /// removed and a new item is inserted there. If the first entry is deeper than level 0 or
        /// the tree is empty, it falls back to a full rebuild.
        /// </summary>
        private void UpdateTreeItem()
        {
            IntPtr               pos         = hwpSubViewCli.EnumOutlineString(0); // Get First String Position 
            string               outlineText = string.Empty;                                          // Get the Outline String 
            int                  outlineId   = 0, level = 0, prevLevel = 0;
            bool                 firstElement  = false;

            // Items may be removed and recreated below, so a cached reference could point at a removed item.
            cachedItem = null;

            TreeViewItem         curItem        = null;
            TreeViewItem         levelItem      = null;
            TreeViewItem         latestItem     = null;

            // NextOutlineString advances pos, and the loop ends once pos is IntPtr.Zero.
            while (pos != IntPtr.Zero)
            {
                prevLevel = level;
                hwpSubViewCli.NextOutlineString(ref pos, ref outlineText, ref level, ref outlineId);
                if (level > prevLevel)
                {
                    // Only the same-level branch sets firstElement, so reaching this point on the
                    // first entry means that entry is deeper than level 0.
                    if (!firstElement)
                    {
                        UpdateTree();
                        SelectCurParaItem();
                        return;
                    }

                    curItem = latestItem;                           // 가장 최근에 추가된 아이템
                    // Walks down one step for each skipped level. For example, prevLevel 1 and
                    // level 3 give one pass, for level 2, which reuses or creates a placeholder
                    // there at index 0.
                    for (int i = 0; i < level - prevLevel - 1; ++i)
                    {
                        curItem = curItem.GetChildItem();           // 주어진 depth 만큼 child item 을 찾는다.

                        // 찾은 아이템이 비어 있지 않다면 삭제
                        if (curItem != null && (int)curItem.Tag != 0)
                        {
                            outlineView.RemoveItem(curItem);
                            curItem = null;
                        }

                        // 찾은 아이템이 비어 있다면 이전아이템과 동일한 level item 이다.
                        if (curItem != null)
                        {
                            levelItem = curItem;
                        }
                        else
                        {
                            levelItem = curItem = InsertTreeEmptyItem(levelItem, 0);    // child level
                        }
                    }

                    // 찾은 아이템의 child item 을 찾아 동일한 이름이면서 동일한 child item 이면 그 아이템 그대로 활용
                    curItem = curItem.GetChildItem();
                    // The first child of the reached item is the slot for this entry; a
                    // replacement is inserted at index 0 under levelItem, which is either
                    // latestItem or the deepest placeholder.
                    if (curItem != null && (int)curItem.Tag != 0 && (int)curItem.Tag == outlineId && curItem.Caption == outlineText)
                    {
                        levelItem = latestItem = curItem;
                    }
                    else
                    {
                        // 이름이 다르다면, item 을 삭제한후 다시 생성
                        if (curItem != null)
                        {
                            outlineView.RemoveItem(curItem);
                        }
                        latestItem = levelItem = InsertTreeItem(level, outlineText, outlineId, levelItem, 0);
                    }
                }
                else if (level == prevLevel) //level-level
                {
                    // The first level-0 entry is matched against the tree's root item.
                    if (!firstElement)
                    {
                        if ((curItem = outlineView.GetRootItem()) == null)
                        {
                            UpdateTree();
                            SelectCurParaItem();
                            return;
                        }

                        firstElement = true;
                    }
                    else
                    {
                        // child 에 있는 모든 item 을 제거한다.
                        latestItem.RemoveAllChildItem();
                        // The next sibling of the last placed entry is the slot for this one.
                        curItem = outlineView.GetNextSiblingItem(latestItem);
                    }

                    // 갱신 필요없이 기존 아이템을 그대로 쓰는 것이 가능하다면 그렇게 한다.
                    if (curItem != null && (int)curItem.Tag != 0 && (int)curItem.Tag == outlineId && curItem.Caption == outlineText)
                    {
                        levelItem = latestItem = curItem;
                    }
                    else
                    {
                        if (curItem != null)
                        {
                            outlineView.RemoveItem(curItem);
                        }

                        // 이전에 추가로 추가된 item 이 없다면 root
                        if (levelItem == null)
                        {
                            latestItem = levelItem = InsertTreeItem(level, outlineText, outlineId, null, 0);
                        }
                        else
                        {
                            // The new item goes right after levelItem under the same parent; for
                            // example, if levelItem is at sibling index 2, the new item goes in at
                            // index 3.
                            latestItem = levelItem = InsertTreeItem(level, outlineText, outlineId, levelItem.GetParent(), outlineView.GetItemIndexOfSibling(levelItem) + 1);
                        }
                    }
                }
                else
                {
                    // When going up, the last entry's children are removed first, because the next
                    // entry is not below it. With a null latestItem this step is skipped.
                    curItem = latestItem?.GetChildItem();
                    while (curItem != null)
                    {
                        outlineView.RemoveItem(curItem);
                        curItem = latestItem.GetChildItem();
                    }

                    // For each level climbed, siblings after latestItem are removed and the cursor
                    // moves to its parent. For example, going from prevLevel 3 to level 1 climbs
                    // twice.
                    for (int i = 0; i < prevLevel - level; ++i)
                    {
                        curItem = outlineView.GetNextSiblingItem(latestItem);
                        while (curItem != null)
                        {
                            outlineView.RemoveItem(curItem);
                            curItem = outlineView.GetNextSiblingItem(latestItem);
                        }

                        latestItem = levelItem = levelItem.GetParent();
                    }

                    // The next sibling of the reached ancestor is the slot for this entry; a
                    // replacement goes right after levelItem.
                    curItem = outlineView.GetNextSiblingItem(latestItem);
                    if (curItem != null && (int)curItem.Tag != 0 && (int)curItem.Tag == outlineId && curItem.Caption == outlineText)
                    {
                        levelItem = latestItem = curItem;
                    }
                    else
                    {
                        if (curItem != null)
                        {
                            outlineView.RemoveItem(curItem);
                        }

                        latestItem = levelItem = InsertTreeItem(level, outlineText, outlineId, levelItem.GetParent(), outlineView.GetItemIndexOfSibling(levelItem) + 1);
                    }
                }
            }

            // 비어있지 않은 트리가 존재하는지 확인
            if (!firstElement)
            {
                // With no entries read, firstElement stays false and the tree is cleared.
                outlineView.RemoveAllItem();
            }

            // 마지막 latest 아이템의 이후 아이템이 있다면, 다 지움.
            if (latestItem != null)
            {
                // Items after the last placed entry, in GetNextItem order, match no entry that was
                // read, so they are removed.
                while ((curItem = outlineView.GetNextItem(latestItem)) != null)
                {
                    outlineView.RemoveItem(curItem);
                }
            }

            SelectCurParaItem();
        }

        /// <summary>
        /// Clears the tree and rebuilds it from the enumeration, appending each item. tempItem is
        /// the last inserted item: a deeper entry goes under it, with placeholders for skipped
        /// levels; an equal entry goes beside it; a shallower entry goes beside its ancestor. For
        /// example, a first entry at level 2 creates a root placeholder and a second placeholder
        /// under it, then the item at depth 2.
        /// </summary>
        private void UpdateTree()
        {
            IntPtr               pos         = hwpSubViewCli.EnumOutlineString(0); // Get First String Position 
            string               outlineText = string.Empty;                                          // Get the Outline String 
            int                  outlineId   = 0, level = 0, prevLevel = 0;
            bool                 first       = true;
            TreeViewItem         tempItem    = null;

            outlineView.RemoveAllItem();
            cachedItem = null;                              // 전체를 업데이트 해버리면 cache 를 할 필요가 없어져 버린다

            while (pos != IntPtr.Zero)
            {
                prevLevel = level;
                hwpSubViewCli.NextOutlineString(ref pos, ref outlineText, ref level, ref outlineId);
                if (level > prevLevel)
                {
                    if (first)
                    {
                        tempItem = InsertTreeEmptyItem(null, -1);
                    }

                    for (var i = 0; i < level - prevLevel - 1; ++i)
                    {
                        tempItem = InsertTreeEmptyItem(tempItem, -1);
                    }

                    tempItem = InsertTreeItem(level, outlineText, outlineId, tempItem, -1);
                }
                else if (level == prevLevel)
                {
                    TreeViewItem parent = null;
                    if (tempItem != null)
                    {
                        parent = tempItem.GetParent();
                    }

                    tempItem = InsertTreeItem(level, outlineText, outlineId, parent, -1);
                }
                else
                {
                    // If the climb runs out of parents, the entry is added at the root.
                    for (var i = 0; i < prevLevel - level; ++i)
                    {
                        if (tempItem != null)
                        {
                            tempItem = tempItem.GetParent();
                        }
                    }

                    TreeViewItem parent = null;
                    if (tempItem != null)
                    {
                        parent = tempItem.GetParent();
                    }

                    tempItem = InsertTreeItem(level, outlineText, outlineId, parent, -1);
                }
                first = false;
            }
        }

        /// <summary>
        /// Selects the first item, in GetNextItem order from the root, whose Tag equals the caret's
        /// outline id. If no item matches, the selection is left as it was.
        /// </summary>
        private void SelectCurParaItem()
        {
            string outlineText  = string.Empty;
            int    id           = 0;

            hwpSubViewCli.GetCaretOutlineString(ref outlineText, ref id);

            // 아웃라인이 아닐 경우 문단에 마지막에 출력된 최근 아이템을 선택, 없으면 root 를 선택
            if (id == 0)
            {
                int    level = 0;
                // Only one entry is read from this enumeration, and its id is used as the target.
                IntPtr pos = hwpSubViewCli.EnumOutlineString(2);
                hwpSubViewCli.NextOutlineString(ref pos, ref outlineText, ref level, ref id);
            }

            var curItem = outlineView.GetRootItem();
            while (curItem != null)
            {
                if ((int)curItem.Tag == id)
                {
                    outlineView.SelectItem(curItem);
                    break;
                }

                curItem = outlineView.GetNextItem(curItem);
            }
        }
        #endregion

        #region Tree Operation
        /// <summary>
        /// Creates an expanded item with the outline image, the text as its caption and the id as
        /// its Tag, then adds it under parentItem or at the root. An insertedIndex of -1 appends;
        /// any other value inserts at that position among the siblings.
        /// </summary>
        private TreeViewItem InsertTreeItem(int level, string itemText, int id, TreeViewItem parentItem, int insertedIndex = -1)
        {
            var newItem          = TreeViewItem.Create(Engine);
            newItem.Caption      = itemText;
            newItem.Image        = Engine.ImageManager.GetImage("dlg_outline_selected_etc.png");
            newItem.SelectedImage= Engine.ImageManager.GetImage("dlg_outline_selected_etc.png");
            newItem.Tag          = id;
            newItem.Style        = TreeViewItemStyle.Expanded;

            if (parentItem == null)
            {
                if (insertedIndex == -1)
                {
                    outlineView.AddItem(newItem);
                }
                else
                {
                    outlineView.InsertItem(insertedIndex, newItem);
                }
            }
            else
            {
                if (insertedIndex == -1)
                {
                    parentItem.AddItem(newItem);
                }
                else
                {
                    parentItem.InsertItem(insertedIndex, newItem);
                }
            }
            outlineView.Expand(newItem);
            return newItem;
        }

        /// <summary>
        /// Uses the same placement rules as InsertTreeItem, but the item gets the empty-level
        /// caption, no image and Tag -1, which marks it as a placeholder.
        /// </summary>
        private TreeViewItem InsertTreeEmptyItem(TreeViewItem parentItem, int insertedIndex = -1)
        {
            var newItem = TreeViewItem.Create(Engine);
            newItem.Caption = Engine.StringManager.GetString("IDS_WS_EmptyLevel", false);
            newItem.Tag = -1;

            if (parentItem == null)
            {
                if (insertedIndex == -1)
                {
                    outlineView.AddItem(newItem);
                }
                else
                {
                    outlineView.InsertItem(insertedIndex, newItem);
                }
            }
            else
            {
                if (insertedIndex == -1)
                {
                    parentItem.AddItem(newItem);
                }
                else
                {
                    parentItem.InsertItem(insertedIndex, newItem);
                }
            }
            outlineView.Expand(newItem);
            return newItem;
        }

        /// <summary>
        /// Depth-first search for the first item whose Tag equals id, checking each item before its
        /// children; a null start searches every root item. Returns null when nothing matches.
        /// </summary>
        private TreeViewItem GetTreeViewItem(TreeViewItem curItem, int id)
        {
            TreeViewItem resultItem = null;

            if (curItem == null)
            {
                foreach (TreeViewItem item in outlineView.Children)
                {
                    resultItem = GetTreeViewItem(item, id);

                    if (resultItem != null)
                        break;
                }
            }
            else
            {
                if ((int)curItem.Tag == id)
                {
                    return curItem;
                }

                foreach (TreeViewItem item in curItem.Children)
                {
                    resultItem = GetTreeViewItem(item, id);

                    if (resultItem != null)
                        break;
                }
            }

            return resultItem;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The viewer frame, resolved in OnInitialized and cleared on dispose.
        /// </summary>
        private HwpFrame Frame { get; set; }
        #endregion

        #region private variable

        private Talretec.Controls.Widgets.TreeView outlineView;
        private TreeAgent           agent;
        /// <summary>
        /// Created in OnInitialized and disposed in Dispose; the update, visibility and command
        /// handlers call into it.
        /// </summary>
        private HwpSubViewCli       hwpSubViewCli;
        private bool                disposed;

        // 직접 아이템이 선택되어진 경우, 위치가 바뀌어진 경우를 대비해 item 을 캐싱해 두도록 한다. * 별표 나타났다 사라지는 것을 반복하는 상황에 대비하여 cache 를 검증한다.
        private TreeViewItem        cachedItem;
        /// <summary>
        /// Outline id of cachedItem, which UpdateOutlineString compares before it reuses the item.
        /// </summary>
        private int                 cachedId;

        #endregion
    }
    #endregion
}
#endregion
