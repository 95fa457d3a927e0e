/*
 * Keeps status bar items, their context menu entries, the object selection pane, launcher buttons,
 * a title bar button and diagram galleries in step with application state. Each class overrides
 * hooks of a shared updater base (OnUpdate, OnVisible, OnIsEnabled, OnIsChecked, or gallery hooks
 * such as OnGetItemCount). They read their state from the current frame in
 * HclApp.Instance.Current, from application properties, or from proxy singletons. Most status bar
 * classes only return the id their base class works with. The object selection list updater is the
 * one that keeps state between calls: it holds the previous shape tree in oldDatas and either
 * refreshes the existing tree items in place or rebuilds the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;

using Talretec.Foundation;
using Talretec.Foundation.Interface;

using HclAppModule;
using AlbeNia;
using BrineVo;

using Hcl.Define;

namespace Hcl.Updater
{
    namespace StatusBar
    {
        /// <summary>
        /// Status bar text item for the add-in count; the base class works from the id below, and
        /// visibility is narrowed further by enabled add-in modules.
        /// </summary>
        sealed class StatusBarAddInCountUpdater : StatusBarTextVisibleWidgetUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.AddInCount;
            }
            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);

                // Only acts once the base left the widget shown and CheckTFOHide(widget, true)
                // passes; otherwise the base result stands unchanged.
                if (widget.Visibility == AttrType.Visibility.Show && HclUpdater.CheckTFOHide(widget, true))
                {
                    // The count is unsigned (compared with 0u), so the item is hidden exactly when
                    // no module of the cell program type is enabled, e.g. count 0 gives Hide and
                    // count 3 gives Show.
                    var count = AddonManagerUtilProxy.GetEnabledModuleCount(AddonModuleProgramType.e_Module_Hcell);
                    widget.Visibility = count > 0u
                            ? AttrType.Visibility.Show
                            : AttrType.Visibility.Hide;
                }
            }
        }


        /// <summary>
        /// This and the following text updaters differ only in the status bar id they return; all
        /// other behaviour comes from StatusBarTextVisibleWidgetUpdater.
        /// </summary>
        sealed class StatusBarPageNumCountUpdater : StatusBarTextVisibleWidgetUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.PageNumCount;
            }
        }

        /// <summary>
        /// Container updater: after the base update it forwards the same flag to every child, so
        /// each function item inside the Linear panel runs its own updater.
        /// </summary>
        sealed class StatusBarFuncLinearUpdater : HclUpdater
        {
            protected override void OnUpdate(Widget widget, int flag)
            {
                base.OnUpdate(widget, flag);

                Linear linear = widget as Linear;
                // Widgets that are not a Linear container get only the base update.
                if (linear == null)
                    return;

                foreach (Widget child in linear.Children)
                {
                    child.Update(flag);
                }
            }
        }

        sealed class StatusBarFuncAverageUpdater : StatusBarTextVisibleWidgetUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Average;
            }
        }

        sealed class StatusBarFuncCountUpdater : StatusBarTextVisibleWidgetUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Count;
            }
        }

        sealed class StatusBarFuncMaxUpdater : StatusBarTextVisibleWidgetUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Max;
            }
        }

        sealed class StatusBarFuncMinUpdater : StatusBarTextVisibleWidgetUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Min;
            }
        }

        sealed class StatusBarFuncSumUpdater : StatusBarTextVisibleWidgetUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Sum;
            }
        }

        sealed class StatusBarSliderUpdater : StatusBarTextVisibleWidgetUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.ZoomSlider;
            }
        }

        /// <summary>
        /// Base for status bar context menu entries: each entry's check mark mirrors whether the
        /// status bar manager shows the item with the subclass's id.
        /// </summary>
        abstract class StatusBarContextMenuUpdater : HclActionUpdater
        {
            protected abstract HclStatusbarManager.Id GetContextId();

            protected override void OnUpdate(Widget widget, int flag)
            {
                // Widgets that are not checkable are left untouched; base.OnUpdate is not called
                // here, so the check mark is the only state this class sets.
                ITalretecCheckable talretecCheckable = widget as ITalretecCheckable;
                if (talretecCheckable != null)
                {
                    // Reads the current frame without a null test, so this assumes a frame exists
                    // whenever a status bar context menu is updated.
                    talretecCheckable.IsChecked = HclApp.Instance.Current.StatusbarManager.GetVisible(GetContextId());
                }
            }
        }

        /// <summary>
        /// This and the following context menu updaters only choose the status bar id whose
        /// visibility drives the check mark.
        /// </summary>
        sealed class StatusBarCellModeCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.CellMode;
            }
        }

        sealed class StatusBarKeyCapsCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.KeyCaps;
            }
        }

        sealed class StatusBarKeyNumCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.KeyNum;
            }
        }

        sealed class StatusBarKeyScrlCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.KeyScrl;
            }
        }

        sealed class StatusBarSelEndCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.SelEnd;
            }
        }

        sealed class StatusBarSelModeCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.SelMode;
            }
        }

        sealed class StatusBarMacroRecordCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.RecordMacro;
            }
        }

        /// <summary>
        /// Context menu entry for the add-in count; besides the check mark it repeats the text
        /// updater's rule, hiding the entry when no add-in module of the cell program type is
        /// enabled.
        /// </summary>
        sealed class StatusBarAddInCountCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);

                // Same condition as the status bar item: the base must have shown the widget and
                // CheckTFOHide must pass before the module count can hide it.
                if (widget.Visibility == AttrType.Visibility.Show && HclUpdater.CheckTFOHide(widget, true))
                {
                    var count = AddonManagerUtilProxy.GetEnabledModuleCount(AddonModuleProgramType.e_Module_Hcell);
                    widget.Visibility = count > 0u
                            ? AttrType.Visibility.Show
                            : AttrType.Visibility.Hide;
                }
            }
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.AddInCount;
            }
        }

        sealed class StatusBarPageNumCountCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.PageNumCount;
            }
        }

        sealed class StatusBarFuncAverageCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Average;
            }
        }

        sealed class StatusBarFuncCountCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Count;
            }
        }

        sealed class StatusBarFuncMaxCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Max;
            }
        }

        sealed class StatusBarFuncMinCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Min;
            }
        }

        sealed class StatusBarFuncSumCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Sum;
            }
        }

        sealed class StatusBarViewCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.ViewMode;
            }
        }

        sealed class StatusBarZoomSliderCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.ZoomSlider;
            }
        }

        sealed class StatusBarZoomCtxUpdater : StatusBarContextMenuUpdater
        {
            protected override HclStatusbarManager.Id GetContextId()
            {
                return HclStatusbarManager.Id.Zoom;
            }
        }
    }

    namespace ObjectSelection
    {
        //개체 선택 창 리스트 Updater
        sealed class SelectObjectListUpdater : HclUpdater
        {
            /// <summary>
            /// Adds one tree item per child shape under parentItem, recursing depth first, and
            /// returns true only when this call itself assigned tree.SelectedItems.
            /// </summary>
            bool InsertChildItem(ObjectTreeView tree, Engine engine, ObjectTreeViewItem parentItem, HclShapeIdData parentsData)
            {
                // A null or empty child list ends the recursion and reports that no selection was
                // applied at this level.
                if (null == parentsData.child)
                    return false;

                if (parentsData.child.Count < 1)
                    return false;
                
                //가장 마지막 도형이 리스트의상단에 올수있도록 반대로 뒤집는다.
                if (null != parentsData.child)
                    parentsData.child.Reverse();

                //선택한 도형들만 리스트에 담는다
                List<ObjectTreeViewItem> selectedItems = new List<ObjectTreeViewItem>();

                //자식이 더있는경우 중복 체크 안함 - 자식들의 아이템에서 처리함
                bool nextDepth = false;
                foreach (HclShapeIdData shapeIdData in parentsData.child)
                {
                    string strName = "";
                    bool bHidden = false;
                    // Children whose data the proxy cannot resolve get no tree item, and their own
                    // children are skipped with them.
                    if (HclWSSelectObjectProxy.GetInstance().GetShapeDataByID(shapeIdData.shapeID, ref strName, ref bHidden))
                    {
                        var item = Talretec.Controls.Widgets.ObjectTreeViewItem.Create(engine);
                        item.Style = TreeViewItemStyle.CheckBox;
                        item.Caption = strName;
                        // The check box shows visibility: checked means the shape is not hidden.
                        item.IsChecked = !bHidden;
                        item.Editable = true;
                        item.IsExpanded = true;
                        // The shape data is kept in Tag so the refresh path in OnUpdate can look
                        // the shape up again by its id.
                        item.Tag = shapeIdData;

                        // A child is enabled only while its parent's box is checked; an
                        // indeterminate parent leaves the default.
                        if (parentItem.IsChecked != null)
                            item.IsEnabled = parentItem.IsChecked.Value;

                        if (shapeIdData.IsSelected)
                            selectedItems.Add(item);

                        // nextDepth is overwritten for each child, so after the loop it holds only
                        // the last resolved child's result.
                        nextDepth = InsertChildItem(tree, engine, item, shapeIdData);
                        parentItem.AddItem(item);
                    }
                }

                // Selection at this level is applied only if the last child's subtree did not
                // already set it; e.g. two selected children with no selected descendants in the
                // last child set tree.SelectedItems to those two and return true.
                if (selectedItems.Count > 0 && false == nextDepth)
                {
                    tree.SelectedItems = selectedItems;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Either refreshes the existing items when the shape structure is unchanged or
            /// rebuilds the whole tree; a flag of -1 always forces a rebuild.
            /// </summary>
            protected override void OnUpdate(Widget widget, int flag)
            {
                ObjectTreeView objectTreeView = widget as ObjectTreeView;
                // null exception check
                if (objectTreeView == null)
                    return;

                var selectedItems = new List<ObjectTreeViewItem>();
                // null exception check
                if (selectedItems == null)
                    return;

                // While IsEventLock is raised, including while this method sets the header check
                // box below, updates return at once so the tree is not rebuilt under its own
                // change.
                if (objectTreeView.IsEventLock)
                    return; //Selection Task 에 의한 호출

                //현재 도형 목록과 이전 도형 목록을 비교, 다른경우는 목록을 새로 구성함 (RemoveAll() 로 구현됨)
                List<HclShapeIdData> shapeIdData = HclWSSelectObjectProxy.GetInstance().GetAllShapeId();
                // Top-level shapes are reversed so the last shape appears at the top of the list.
                shapeIdData.Reverse();

                bool nextDepth = false;

                bool compStatus = false;
                if (flag != -1) //init상태가 아니면 비교해서 바뀐게 있는지 확인!
                {
                    // oldDatas starts as an empty list, so the first non-init call with any shapes
                    // compares unequal and rebuilds.
                    compStatus = CompareShapeData(shapeIdData, oldDatas);
                }

                //값 저장 및 이전값 delete
                if(null != oldDatas)
                {
                    oldDatas.Clear();
                    oldDatas = null;
                }

                // The new list becomes the baseline for the next comparison, including the
                // in-place reversals done below.
                oldDatas = shapeIdData;

                //도형 목록의 변화가 없는경우
                if (compStatus)
                {
                    //treeview의 selecteditems를 리셋시켜준다
                    objectTreeView.SelectedItems.Clear();

                    //기존 항목의 상태 갱신
                    List<HclShapeIdData> refreshData = new List<HclShapeIdData>();
                    // Flattens the tree depth first, parent before its children, which is the same
                    // order GetNextItem walks the tree items, so index pairs each item with its
                    // data.
                    ExpandShapeIdDatas(refreshData, shapeIdData);
                    int index = 0;
                    TreeViewItem subItem = objectTreeView.GetRootItem();
                    bool bAllItemsCheck = false;
                    while (subItem != null)
                    {
                        // The walk stops at whichever runs out first: the tree items or the
                        // flattened data.
                        if (refreshData.Count <= index)
                            break;

                        ObjectTreeViewItem item = subItem as ObjectTreeViewItem;
                        if (item != null)
                        {
                            // Selection comes from the fresh data at the same position, while
                            // visibility is asked of the proxy by the shape id stored in the
                            // item's Tag.
                            if (refreshData[index].IsSelected)
                                selectedItems.Add(item);

                            HclShapeIdData data = item.Tag as HclShapeIdData;

                            item.IsChecked = HclWSSelectObjectProxy.GetInstance().IsVisible(data.shapeID);

                            if (item.GetParent() != null)
                                item.IsEnabled = (bool)item.GetParent().IsChecked;

                            // The header check box ends checked if any walked item is visible,
                            // e.g. one visible shape among five hidden ones still checks it.
                            if ((bool)item.IsChecked) //최상위 개체이거나 보이는 경우
                                bAllItemsCheck = true;
                        }
                        subItem = objectTreeView.GetNextItem(subItem);
                        index++;
                    }

                    objectTreeView.SelectedItems = selectedItems;
                    objectTreeView.IsChecked = bAllItemsCheck;
                }
                else
                {
                    // Rebuild path: all items are removed and recreated from the fresh shape list,
                    // with children added by InsertChildItem.
                    objectTreeView.RemoveAllItem();
                    objectTreeView.SelectedItems.Clear();
                    bool bCheckAll = false;
                    foreach (HclShapeIdData data in shapeIdData)
                    {
                        // Only top-level shapes are tested here, so bCheckAll reflects whether any
                        // top-level shape is visible.
                        if (HclWSSelectObjectProxy.GetInstance().IsVisible(data.shapeID))
                        {
                            bCheckAll = true; //하단에 하나라도 보이는게 있는경우! 
                        }

                        string strName = string.Empty;
                        bool bHidden = false;
                        if (HclWSSelectObjectProxy.GetInstance().GetShapeDataByID(data.shapeID, ref strName, ref bHidden))
                        {
                            var item = Talretec.Controls.Widgets.ObjectTreeViewItem.Create(widget.Engine);
                            item.Style = TreeViewItemStyle.CheckBox;
                            item.Caption = strName;
                            item.IsChecked = !bHidden;
                            item.Editable = true;
                            item.IsExpanded = true;
                            item.Tag = data;

                            if (data.IsSelected)
                                selectedItems.Add(item);

                            // As in InsertChildItem, nextDepth keeps only the last top-level
                            // shape's result.
                            nextDepth = InsertChildItem(objectTreeView, widget.Engine, item, data);
                            objectTreeView.AddItem(item);
                        }
                    }

                    //편집창에서 보이는 항목수 변경에 대한 TreeView의 CheckBox 갱신
                    objectTreeView.IsEventLock = true;
                    objectTreeView.IsChecked = bCheckAll;
                    objectTreeView.IsEventLock = false;

                    // Top-level selection replaces the tree selection only when the last subtree
                    // did not set it itself.
                    if (selectedItems.Count > 0 && false == nextDepth)
                        objectTreeView.SelectedItems = selectedItems;
                }
            }

            /// <summary>
            /// Enabled only when the base allows it, a current frame exists and has finished
            /// loading, it has a layout manager, and the active layout is Editing; each failed step
            /// returns false.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (false == base.OnIsEnabled())
                    return false;

                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                    return false;

                if (false == frame.FrameLoaded)
                    return false;

                if (frame.LayoutManager == null)
                    return false;

                if (frame.LayoutManager.GetActiveLayoutType() != HclDef.FrameLayout.Editing)
                    return false;

                return true;
            }

            /// <summary>
            /// Appends each entry and then, recursively, its children, reversing every child list
            /// in place before descending.
            /// </summary>
            void ExpandShapeIdDatas(List<HclShapeIdData> expandItems, List<HclShapeIdData> items) //깊이 있는 leaf 도형리스트를 펴서expandItems에 넣어주는 함수 (재귀로 호출됨)
            {
                foreach (HclShapeIdData data in items)
                {
                    expandItems.Add(data);

                    if (null != data.child)
                    {
                        //이부분에서 reverse 해준다.
                        data.child.Reverse();
                        ExpandShapeIdDatas(expandItems, data.child);
                    }
                }
            }

            /// <summary>
            /// Shape tree from the previous update, used by CompareShapeData to detect structural
            /// changes; cleared and replaced on each OnUpdate.
            /// </summary>
            List<HclShapeIdData> oldDatas = new List<HclShapeIdData>();
            /// <summary>
            /// Returns true only when both lists have the same length, the same shape ids in the
            /// same order, and every entry with children has old children that match recursively.
            /// </summary>
            bool CompareShapeData(List<HclShapeIdData> shapeIdData, List<HclShapeIdData> oldShapeIdData) //재귀 탐색을 해서 도형리스트가 깊이가 단계별로 추가되는경우 찾아냄 (재귀로 호출됨)
            {
                bool result = true;
                // A length difference at any depth means changed; e.g. new [A, B] against old [A]
                // is false without comparing ids.
                if (shapeIdData.Count == oldShapeIdData.Count)
                {
                    int index = 0;
                    foreach (HclShapeIdData data in shapeIdData)
                    {
                        HclShapeIdData oldData = oldShapeIdData[index];

                        // Id comparison is positional: new [A, B] against old [B, A] is false at
                        // index 0.
                        if(data.shapeID != oldData.shapeID)
                        {
                            result = false;
                            break;
                        }

                        //자식도 비교
                        if(null != data.child)
                        {
                            // New children with none before counts as changed; the reverse case
                            // (old children, none now) is not tested and still compares equal.
                            if(null == oldData.child)
                            {
                                result = false;
                                break;
                            }

                            //이부분에서 reverse 해준다.
                            oldData.child.Reverse();

                            if(false == CompareShapeData(data.child, oldData.child))
                            {
                                result = false;
                                break;
                            }
                        }
                        index++;
                    }
                }
                else
                {
                    result = false;
                }

                return result;
            }
            #region IDisposable Members

            public void Dispose()
            {
                this.Dispose(true);
            }

            /// <summary>
            /// Clears and drops the stored shape tree; the disposing argument is not consulted.
            /// </summary>
            protected void Dispose(bool disposing)
            {
                if(null != oldDatas)
                {
                    oldDatas.Clear();
                    oldDatas = null;
                }
            }

            #endregion
        }

        // 개체 보이기/숨기기 Updater
        sealed class ToggleSelectionShapeUpdater : HclCheckableUpdater
        {
            /// <summary>
            /// Checked unless the proxy reports every shape hidden, so a single visible shape keeps
            /// the toggle checked.
            /// </summary>
            protected override bool OnIsChecked()
            {
                return !HclWSSelectObjectProxy.GetInstance().IsAllShapeHidden();
            }

            /// <summary>
            /// Same enabling rule as the selection list: a loaded current frame with a layout
            /// manager whose active layout is Editing.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (false == base.OnIsEnabled())
                    return false;

                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                    return false;

                if (false == frame.FrameLoaded)
                    return false;

                if (frame.LayoutManager == null)
                    return false;

                if (frame.LayoutManager.GetActiveLayoutType() != HclDef.FrameLayout.Editing)
                    return false;

                return true;
            }
        }

        // 개체 위로 이동
        sealed class SelectionObjectListMoveUPUpdater : HclUpdater
        {
            /// <summary>
            /// Move-up is enabled under the same loaded-frame and Editing-layout conditions as the
            /// selection list.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (false == base.OnIsEnabled())
                    return false;

                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                    return false;

                if (false == frame.FrameLoaded)
                    return false;

                if (frame.LayoutManager == null)
                    return false;

                if (frame.LayoutManager.GetActiveLayoutType() != HclDef.FrameLayout.Editing)
                    return false;

                return true;
            }
        }

        // 개체 아래로 이동
        sealed class SelectionObjectListMoveDOWNUpdater : HclUpdater
        {
            /// <summary>
            /// Move-down is enabled under the same loaded-frame and Editing-layout conditions as
            /// the selection list.
            /// </summary>
            protected override bool OnIsEnabled()
            {
                if (false == base.OnIsEnabled())
                    return false;

                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                    return false;

                if (false == frame.FrameLoaded)
                    return false;

                if (frame.LayoutManager == null)
                    return false;
                
                if (frame.LayoutManager.GetActiveLayoutType() != HclDef.FrameLayout.Editing)
                    return false;

                return true;
            }
        }
    }

    namespace Launcher
    {
        sealed class LauncherContentsDownloadUpdater : HclUpdater
        {
            protected override void OnUpdate(Widget widget, int flag)
            {
                // ret starts true and is passed by ref, so the button stays enabled unless
                // GetProperty writes false into it.
                var ret = true;
                HclApp.Instance.AppProperty.GetProperty((uint)HclDef.Application.EnableLauncher, ref ret);
                widget.IsEnabled = ret;
            }

            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);
                // Hidden when either framework option is set; the base visibility result is always
                // replaced here.
                widget.Visibility = (widget.Engine.Framework.IsOption("DisableOnlineService") || widget.Engine.Framework.IsOption("TFOffice")) ? AttrType.Visibility.Hide : AttrType.Visibility.Show;
            }
        }

        sealed class LauncherNewDocumentUpdater : HclUpdater
        {
            protected override void OnUpdate(Widget widget, int flag)
            {
                // Same launcher property check as the download button, with true as the starting
                // value.
                var ret = true;
                HclApp.Instance.AppProperty.GetProperty((uint)HclDef.Application.EnableLauncher, ref ret);
                widget.IsEnabled = ret;
            }
        }
    }

    namespace Frame
    {
        /// <summary>
        /// Title bar button whose visibility follows the framework's space check and whether the
        /// frame is embedded; it also owns a lazily created proxy that Dispose releases.
        /// </summary>
        sealed class TalretecSpaceTitlebarButtonUpdater : HclUpdater, IDisposable
        {
            NetfficeUtilProxy netfficeUtilProxy = null;

            NetfficeUtilProxy NetfficeUtilProxy
            {
                get
                {
                    if (netfficeUtilProxy == null)
                        netfficeUtilProxy = new NetfficeUtilProxy();

                    return netfficeUtilProxy;
                }
            }

            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);

                // Hidden when the framework check fails or the current frame runs as an OLE
                // in-place server, shown otherwise; the base result is overwritten either way.
                if (Talretec.Office.Util.NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework) == false ||
                    widget.Engine.FrameSite.CurrentFrame.IsOleInPlaceServer)
                {
                    widget.Visibility = AttrType.Visibility.Hide;
                }
                else
                {
                    widget.Visibility = AttrType.Visibility.Show;
                }
            }

            #region IDisposable Members

            public void Dispose()
            {
                this.Dispose(true);
            }

            /// <summary>
            /// Disposes the proxy only if the lazy getter ever created it, then clears the field so
            /// a second call does nothing.
            /// </summary>
            protected void Dispose(bool disposing)
            {
                if (netfficeUtilProxy != null)
                {
                    netfficeUtilProxy.Dispose();
                    netfficeUtilProxy = null;
                }
            }

            #endregion

            private void UpdateTitleBar(FrameWindow frameWindow)
            {
                if (frameWindow == null || frameWindow.TitleBar == null)
                    return;

                frameWindow.TitleBar.UpdateLayout();
            }

        }
    }

    namespace Diagram
    {
        /// <summary>
        /// This and the following diagram command updaters add nothing, so all behaviour comes from
        /// HclUpdater.
        /// </summary>
        sealed class DiagramAddPrefUpdater : HclUpdater
        {
        }

        sealed class DiagramAddAfterUpdater : HclUpdater
        {
        }

        sealed class DiagramAddBeforeUpdater : HclUpdater
        {
        }

        sealed class DiagramAddAboveUpdater : HclUpdater
        {
        }

        sealed class DiagramAddBelowUpdater : HclUpdater
        {
        }

        sealed class DiagramAddAssistantUpdater : HclUpdater
        {
        }

        sealed class DiagramDeleteUpdater : HclUpdater
        {
        }

        sealed class DiagramMoveUpUpdater : HclUpdater
        {
        }

        sealed class DiagramMoveDownUpdater : HclUpdater
        {
        }

        sealed class DiagramPromoteUpdater : HclUpdater
        {
        }

        sealed class DiagramDemoteUpdater : HclUpdater
        {
        }

        sealed class DiagramBranchStandardUpdater : HclUpdater
        {
        }

        sealed class DiagramBranchBothUpdater : HclUpdater
        {
        }

        sealed class DiagramBranchLeftUpdater : HclUpdater
        {
        }

        sealed class DiagramBranchRightUpdater : HclUpdater
        {
        }

        sealed class DiagramToggleRtlUpdater : HclUpdater
        {
        }

        sealed class DiagramLayoutListUpdater : HclSelectEditableUpdater
        {
            /// <summary>
            /// Returns -1 when there is no current frame or UI helper, otherwise the helper's
            /// current diagram layout index.
            /// </summary>
            protected override int OnGetSelectedIndex(string id)
            {
                var frame = HclApp.Instance.Current;
                if (frame == null)
                    return -1;

                var helper = frame.GetUIHelper();
                if (helper == null)
                    return -1;

                return helper.GetDiagramLayoutIndex();
            }
        }

        sealed class DiagramColorsListUpdater : HclListOwnerDrawUpdater
        {
            /// <summary>
            /// Gallery thumbnails are 64 by 48 and scaled for DPI.
            /// </summary>
            public DiagramColorsListUpdater()
            {
                ImageWidth = 64;
                ImageHeight = 48;
                ApplyDPI = true;
            }

            protected override System.Windows.Threading.DispatcherPriority GetDispatcherPriority()
            {
                // ContextIdle priority makes the gallery update run after higher-priority
                // dispatcher work.
                return System.Windows.Threading.DispatcherPriority.ContextIdle;
            }

            protected override int OnGetGroupIndex(string id)
            {
                // Maps each of the six gallery control ids to its color group, e.g.
                // "IDC_DiagramColorsList3" gives 3; any other id gives -1.
                switch (id)
                {
                    case "IDC_DiagramColorsList0":
                        return 0;
                    case "IDC_DiagramColorsList1":
                        return 1;
                    case "IDC_DiagramColorsList2":
                        return 2;
                    case "IDC_DiagramColorsList3":
                        return 3;
                    case "IDC_DiagramColorsList4":
                        return 4;
                    case "IDC_DiagramColorsList5":
                        return 5;
                    default:
                        return -1;
                }
            }

            protected override int OnGetItemCount(string id)
            {
                var frame = HclApp.Instance.Current;
                if (frame == null)
                    return 0;

                var helper = frame.GetUIHelper();
                if (helper == null)
                    return 0;

                var group = OnGetGroupIndex(id);
                // An unknown id yields an empty gallery rather than a helper call with group -1.
                if (group == -1)
                    return 0;

                return helper.GetDiagramColorsCount(group);
            }

            protected override int OnGetSelectedIndex(string id)
            {
                var frame = HclApp.Instance.Current;
                if (frame == null)
                    return -1;

                var helper = frame.GetUIHelper();
                if (helper == null)
                    return -1;

                var group = OnGetGroupIndex(id);
                // An unknown id, a missing frame or a missing UI helper all report no selection
                // (-1).
                if (group == -1)
                    return -1;

                return helper.GetDiagramColorsIndex(group);
            }


            protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
            {
                // Group 5 uses the multi-accent captions: item 0 reads
                // "IDS_DiagramColorsAllAccents" and item 2 reads "IDS_DiagramColors2Accents2".
                if (groupIndex == 5)
                {
                    if (itemIndex == 0)
                        return HclApp.StringManager.GetString("IDS_DiagramColorsAllAccents", false);
                    else
                        return HclApp.StringManager.GetString($"IDS_DiagramColors2Accents{itemIndex}", false);
                }
                else
                {
                    // Groups 0 to 4 use item 0 for the dark caption and the item index as accent
                    // number, e.g. item 3 reads "IDS_DiagramColorsAccent3".
                    if (itemIndex == 0)
                        return HclApp.StringManager.GetString("IDS_DiagramColorsDark", false);
                    else
                        return HclApp.StringManager.GetString($"IDS_DiagramColorsAccent{itemIndex}", false);
                }
            }
        }

        sealed class DiagramStyleListUpdater : HclListOwnerDrawUpdater
        {
            public DiagramStyleListUpdater()
            {
                ImageWidth = 64;
                ImageHeight = 48;
                ApplyDPI = true;
            }

            protected override System.Windows.Threading.DispatcherPriority GetDispatcherPriority()
            {
                return System.Windows.Threading.DispatcherPriority.ContextIdle;
            }

            protected override int OnGetGroupIndex(string id)
            {
                // The style gallery has a single group, so every id maps to group 0.
                return 0;
            }

            protected override int OnGetItemCount(string id)
            {
                var frame = HclApp.Instance.Current;
                if (frame == null)
                    return 0;

                var helper = frame.GetUIHelper();
                if (helper == null)
                    return 0;

                // The item count comes straight from the UI helper; with no frame or helper the
                // gallery is empty.
                return helper.GetDiagramStyleCount();
            }

            protected override int OnGetSelectedIndex(string id)
            {
                var frame = HclApp.Instance.Current;
                if (frame == null)
                    return -1;

                var helper = frame.GetUIHelper();
                if (helper == null)
                    return -1;

                return helper.GetDiagramStyleIndex();
            }

            protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
            {
                // Captions are 1-based with a literal zero prefix: item 0 reads
                // "IDS_DiagramStyle01" and item 4 reads "IDS_DiagramStyle05".
                return HclApp.StringManager.GetString($"IDS_DiagramStyle0{itemIndex + 1}", false);
            }
        }
    }
}
