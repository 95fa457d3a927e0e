/*
 * Hosts one document in a tab and manages up to four views of it, keyed by quadrant, mirroring
 * each view set or removed on the base tab into a local dictionary so views can be looked up,
 * focused, cycled and disposed. Init must run first: it caches the frame and its document tab,
 * creates the dictionary and places the first view at LeftBottom. Split and merge requests go to
 * the document tab, and OnSplitStateChanged reacts by creating or disposing views and recording
 * the resulting SplitState. Update recolors and retitles the tab from the document's modified
 * state, and Dispose tears down every view and the document proxy.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Talretec.Foundation.Interface;
using Talretec.Controls.Views;

using HwpEngineWrapper;
using HwpAppModule;
using Hwp.Dlg;

namespace Hwp
{
    public class HwpDocumentTabItem : DocumentTabItem
    {
        private HwpFrame frame;
        private HwpDocumentTab docTab;

        /// <summary>
        /// Kept in step with the base tab by the SetView and RemoveView overrides; created in Init,
        /// so Init must run before anything reads it.
        /// </summary>
        private Dictionary<ViewPos, HwpAppView> views;

        public HwpDocumentTabItem() : base(HwpApp.ControlEngine)
        {
        }

        SolidColorBrush modifiedCaptionColor;
        SolidColorBrush autoSavedCaptionColor;
        SolidColorBrush normalCaptionColor;
        /// <summary>
        /// A skin resource that is not a SolidColorBrush becomes null through the as cast. The
        /// caption is reset to the normal color here, and Update then reassigns it from the
        /// document state.
        /// </summary>
        public void InitCaptionColor()
        {
            this.modifiedCaptionColor = base.Engine.SkinManager.Dic["_DocumentTabItem.Text.Modified"] as SolidColorBrush;
            this.autoSavedCaptionColor = base.Engine.SkinManager.Dic["_DocumentTabItem.Text.Autosaved"] as SolidColorBrush;
            this.normalCaptionColor = base.Engine.SkinManager.Dic["_DocumentTabItem.Text.Normal"] as SolidColorBrush;
            this.CaptionColor = this.normalCaptionColor;
        }

        /// <summary>
        /// ActiveView is assigned last because its setter reaches frame.FrameProxy, which needs
        /// frame set above.
        /// </summary>
        public void Init(HwpFrame frame, HwpAppDocProxy doc)
        {
            this.frame = frame;
            AppDocProxy = doc;
            docTab = frame.LayoutManager.DocTab;
            views = new Dictionary<ViewPos, HwpAppView>();

            var pView = new HwpAppView(frame, doc, false);
            this.Caption = doc.GetTitle();
            SetView(ViewPos.LeftBottom, pView);
            this.Closing += OnClosing;
            SplitStateChanged += OnSplitStateChanged;

            InitCaptionColor();
            ActiveView = pView;
        }

        /// <summary>
        /// Detaches the two handlers attached in Init; called from Dispose.
        /// </summary>
        void UnregisterEvent()
        {
            Closing -= OnClosing;
            SplitStateChanged -= OnSplitStateChanged;
        }

        /// <summary>
        /// When true, OnSplitStateChanged creates a memo view on a row split or swaps views on a
        /// row merge, and the branch that consumes it resets it to false.
        /// </summary>
        public bool MemoChanging { get; set; }

        public HwpDef.SplitViewState SplitState { get; set; }
        public HwpAppDocProxy AppDocProxy { get; set; }

        /// <summary>
        /// A true payload is handled as a row change and false as a column change. The branches
        /// treat IsRowSplitted and IsColumnSplitted as the layout to reach, and each new view's
        /// window handle is passed to NotifyDocumentOpened.
        /// </summary>
        void OnSplitStateChanged(object sender, Talretec.Controls.Native.ItemEventArgs<bool> e)
        {
            if (e.EventData == true)
            {
                if (IsRowSplitted == false)
                {
                    var mySelf = sender as HwpDocumentTabItem;

                    //컬럼이 분할상태에서 로우를 'removeRow' 할 경우의 조건 :  
                    //텍스트 뷰에서 메모보기 -> 쪽윤곽에서 로우 분할 버튼 클릭 -> 그림뷰에서  메모보기 -> 메모보기 하단에서 로우 분할버튼 클릭
                    if (this.MemoChanging || mySelf.SplitState == HwpDef.SplitViewState.MEMO_BOTTOM_AND_COLUMN_SPLIT)
                    {
                        // The memo view sits at LeftTop, so the two left views are swapped before
                        // LeftTop is removed; this keeps the memo view, now at LeftBottom, and
                        // disposes the former bottom view.
                        var leftTopView = GetFrameView(ViewPos.LeftTop);
                        var leftBottomView = GetFrameView(ViewPos.LeftBottom);

                        // base.RemoveView detaches without disposing, so both views survive and
                        // their dictionary entries are simply overwritten by the two SetView
                        // calls.
                        base.RemoveView(ViewPos.LeftTop);
                        base.RemoveView(ViewPos.LeftBottom);

                        SetView(ViewPos.LeftBottom, leftTopView);
                        SetView(ViewPos.LeftTop, leftBottomView);
                        RemoveView(ViewPos.LeftTop);
                        leftTopView.FocusViewHost(false);

                        SplitState = HwpDef.SplitViewState.NORMAL_VIEW;
                        MemoChanging = false;
                    }
                    else
                    {
                        // Plain row merge: drop LeftTop, and RightTop too while columns stay
                        // split, ending in COLUMN_SPLIT or NORMAL_VIEW.
                        RemoveView(ViewPos.LeftTop);
                        SplitState = HwpDef.SplitViewState.NORMAL_VIEW;

                        if (IsColumnSplitted == true)
                        {
                            RemoveView(ViewPos.RightTop);
                            SplitState = HwpDef.SplitViewState.COLUMN_SPLIT;
                        }
                        ActiveView.FocusViewHost(true);
                    }
                }
                else
                {
                    if (MemoChanging == true)
                    {
                        // The new LeftTop view goes to the bottom view's ChangeMemoListView, and
                        // SplitState changes only when that call returns true.
                        var memoView = new HwpAppView(frame, AppDocProxy, true);
                        var leftBottomView = GetFrameView(ViewPos.LeftBottom);

                        SetView(ViewPos.LeftTop, memoView);

                        if (leftBottomView.ChangeMemoListView(memoView))
                        {
                            SplitState = HwpDef.SplitViewState.MEMO_BOTTOM_AND_COLUMN_SPLIT;
                        }
                        MemoChanging = false;
                        HwpDRMManagerCli.Instance.NotifyDocumentOpened(null, memoView.GetWindowHandle());
                    }
                    else
                    {
                        // Plain row split: add LeftTop, plus RightTop when columns are already
                        // split, so all four quadrants are filled.
                        var leftTopView = new HwpAppView(frame, AppDocProxy, true);
                        SetView(ViewPos.LeftTop, leftTopView);
                        SplitState = HwpDef.SplitViewState.ROW_SPLIT;
                        HwpDRMManagerCli.Instance.NotifyDocumentOpened(null, leftTopView.GetWindowHandle());

                       if (IsColumnSplitted == true)
                        {
                            HwpAppView rightTopView = new HwpAppView(frame, AppDocProxy, true);
                            SetView(ViewPos.RightTop, rightTopView);
                            SplitState = HwpDef.SplitViewState.COLUMN_AND_ROW_SPLIT;
                            HwpDRMManagerCli.Instance.NotifyDocumentOpened(null, rightTopView.GetWindowHandle());
                        }
                    }
                }
            }
            else
            {
                // Column merge: remove RightBottom, and RightTop while rows stay split, leaving
                // ROW_SPLIT or NORMAL_VIEW.
                if (IsColumnSplitted == false)
                {
                    RemoveView(ViewPos.RightBottom);
                    SplitState = HwpDef.SplitViewState.NORMAL_VIEW;

                    if (IsRowSplitted == true)
                    {
                        RemoveView(ViewPos.RightTop);
                        SplitState = HwpDef.SplitViewState.ROW_SPLIT;
                    }
                    ActiveView.FocusViewHost(true);
                }
                else
                {
                    // Column split: add RightBottom, and RightTop when rows are split, ending in
                    // COLUMN_SPLIT or COLUMN_AND_ROW_SPLIT.
                    var bottomRightView = new HwpAppView(frame, AppDocProxy, true);
                    SetView(ViewPos.RightBottom, bottomRightView);
                    SplitState = HwpDef.SplitViewState.COLUMN_SPLIT;

                    HwpDRMManagerCli.Instance.NotifyDocumentOpened(null, bottomRightView.GetWindowHandle());

                    if (IsRowSplitted == true)
                    {
                        HwpAppView topRightView = new HwpAppView(frame, AppDocProxy, true);
                        SetView(ViewPos.RightTop, topRightView);
                        SplitState = HwpDef.SplitViewState.COLUMN_AND_ROW_SPLIT;
                        HwpDRMManagerCli.Instance.NotifyDocumentOpened(null, topRightView.GetWindowHandle());
                    }
                }
            }
        }

        /// <summary>
        /// Callers must pass an HwpAppView, because the cast throws for any other element. Reusing
        /// a position overwrites the dictionary entry without disposing the previous view.
        /// </summary>
        public override void SetView(ViewPos viewPos, FrameworkElement view)
        {
            base.SetView(viewPos, view);
            views[viewPos] = (HwpAppView)view;
        }

        /// <summary>
        /// Returns null when no view occupies the position.
        /// </summary>
        public HwpAppView GetFrameView(ViewPos viewPos)
        {
            HwpAppView hwpCtrl = null;
            views.TryGetValue(viewPos, out hwpCtrl);
            return hwpCtrl;
        }

        /// <summary>
        /// The view is disposed only if the dictionary held it. When views remain, the active view
        /// moves to the entry at the end of the dictionary's enumeration.
        /// </summary>
        public override void RemoveView(ViewPos viewPos)
        {
            base.RemoveView(viewPos);

            HwpAppView view;
            if (views.TryGetValue(viewPos, out view))
            {
                view.Dispose();
                views.Remove(viewPos);

                if (views.Count > 0)
                {
                    ActiveView = views.ElementAt(views.Count - 1).Value;
                }
            }
        }

        /// <summary>
        /// Does nothing unless this tab is the document tab's active item; otherwise it pushes
        /// ActiveView to the frame, focuses its host and calls frame.Update with 38.
        /// </summary>
        public override void SetFocusedView()
        {
            if (docTab.ActiveTabItem != this)
                return;

            if (ActiveView != null)
            {
                frame.SetActiveView(ActiveView as IHwpAppView);
                (ActiveView as HwpAppView).FocusViewHost(false);
                frame.Update(38);
            }
        }

        /// <summary>
        /// Cycles in the order LeftTop, RightTop, LeftBottom, RightBottom and wraps around.
        /// Example: with LeftTop, LeftBottom and RightBottom present and LeftBottom active, the
        /// sorted order is LeftTop, LeftBottom, RightBottom, so RightBottom becomes active. From
        /// RightBottom, i equals Count - 1 and LeftTop is chosen. If ActiveView is not found, it
        /// stays as it is but is still refocused.
        /// </summary>
        public void SetActiveNextPane()
        {
            var items = views.OrderBy(ActiveViewOrder).ToDictionary(x => x.Key, x => x.Value);

            for (int i = 0; i < items.Count; i++)
            {
                var item = items.ElementAt(i);
                // The object casts make this a reference match between the dictionary entry and
                // the interface-typed ActiveView.
                if (item.Value != null && (object)item.Value == (object)ActiveView)
                {
                    if (i == (views.Count - 1))
                    {
                        ActiveView = items.ElementAt(0).Value;
                        break;
                    }
                    ActiveView = items.ElementAt(i + 1).Value;
                    break;
                }
            }
            SetFocusedView();
        }

        /// <summary>
        /// Closing goes through the document tab with this item, and the event is marked handled
        /// even when no document tab is known.
        /// </summary>
        private void OnClosing(object sender, RoutedEventArgs e)
        {
            if (docTab != null)
            {
                docTab.CloseActiveTab(true, true, false, this);
            }
            e.Handled = true;
        }

        public bool disposed = false;
        /// <summary>
        /// The disposed flag makes repeated calls return at once. Views are disposed first, then
        /// the proxy is removed from frame.DocManager before its own Dispose; frame is cleared last
        /// because RemoveDoc reads it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                foreach (var cols in views)
                {
                    cols.Value.Dispose();
                }

                if (AppDocProxy != null)
                {
                    frame.DocManager.RemoveDoc(AppDocProxy);
                    AppDocProxy.Dispose();
                    AppDocProxy = null;
                }
                views.Clear();
                UnregisterEvent();
                frame = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }



        // 현재 활성 뷰
        private IHwpAppView activeView;
        /// <summary>
        /// The setter calls GetNative on the value, so the value must not be null and Init must
        /// have set frame. The native view is forwarded to the frame proxy only when GetNative
        /// returns non-null.
        /// </summary>
        public IHwpAppView ActiveView
        {
            get { return activeView; }
            set
            {
                activeView = value;
                IHwpAppViewCli cli = value.GetNative();
                if (cli != null)
                    frame.FrameProxy.SetActiveView(cli);
            }
        }

        //두개의 화면의 방향정보 추가 조합
        public bool IsLeftBottom(HwpAppView view)
        {
            // Reference comparison with the view at that position; a null argument returns true
            // whenever that position is empty, because GetFrameView returns null there.
            return view == GetFrameView(ViewPos.LeftBottom);
        }

        public bool IsLeftTop(HwpAppView view)
        {
            return view == GetFrameView(ViewPos.LeftTop);
        }

        public bool IsRightBottom(HwpAppView view)
        {
            return view == GetFrameView(ViewPos.RightBottom);
        }

        public bool IsRightTop(HwpAppView view)
        {
            return view == GetFrameView(ViewPos.RightTop);
        }

        public bool IsLeft(HwpAppView view)
        {
            return IsLeftBottom(view) || IsLeftTop(view);
        }

        public bool IsRight(HwpAppView view)
        {
            return IsRightBottom(view) || IsRightTop(view);
        }

        public bool IsTop(HwpAppView view)
        {
            return IsLeftTop(view) || IsRightTop(view);
        }

        public bool IsBottom(HwpAppView view)
        {
            return IsLeftBottom(view) || IsRightBottom(view);
        }

        /// <summary>
        /// Each split or merge is passed to the document tab only when the current flag allows it
        /// and the tab is known, so a repeated request is ignored.
        /// </summary>
        public void SplitRow()
        {
            if (IsRowSplitted == false && docTab != null)
            {
                docTab.SplitRow();
            }
        }

        public void SplitCol()
        {
            if (IsColumnSplitted == false && docTab != null)
            {
                docTab.SplitColumn();
            }
        }

        public void MergeRow()
        {
            if (IsRowSplitted == true && docTab != null)
            {
                docTab.MergeRow();
            }
        }

        public void MergeCol()
        {
            if (IsColumnSplitted == true && docTab != null)
            {
                docTab.MergeColumn();
            }
        }

        /// <summary>
        /// Applies the setting to whichever of the four positions hold a view.
        /// </summary>
        public void SetVisibleRuler(HwpDef.Orientation orientation, bool visible)
        {
            var pView = GetFrameView(ViewPos.LeftTop);
            var vView = GetFrameView(ViewPos.LeftBottom);
            var pView2 = GetFrameView(ViewPos.RightTop);
            var vView2 = GetFrameView(ViewPos.RightBottom);

            if (pView != null)
                pView.SetVisibleRuler(orientation, visible);

            if (vView != null)
                vView.SetVisibleRuler(orientation, visible);

            if (pView2 != null)
                pView2.SetVisibleRuler(orientation, visible);

            if (vView2 != null)
                vView2.SetVisibleRuler(orientation, visible);
        }

        /// <summary>
        /// Does nothing unless the tab is shown. Skin brushes are reloaded when the flag passes the
        /// 128 test. IsModified 1 selects the modified color, 2 or more the autosaved color, and 0
        /// or a negative value the normal color.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show)
                return;

            if (Updater.UpdateFlag.IsContainExceptAll(flag, 128))
            {
                InitCaptionColor();
            }
            if (AppDocProxy.IsModified() == 1)
            {
                this.CaptionColor = modifiedCaptionColor;
            }
            else if (AppDocProxy.IsModified() >= 2)
            {
                this.CaptionColor = autoSavedCaptionColor;
            }
            else
            {
                this.CaptionColor = normalCaptionColor;
            }
            SetCaption(AppDocProxy.GetTitle());
        }

        /// <summary>
        /// Forwards idle processing to each occupied position.
        /// </summary>
        public void OnIdle()
        {
            var pView = GetFrameView(ViewPos.LeftTop);
            var vView = GetFrameView(ViewPos.LeftBottom);
            var pView2 = GetFrameView(ViewPos.RightTop);
            var vView2 = GetFrameView(ViewPos.RightBottom);

            if (pView != null)
                pView.OnIdle();

            if (vView != null)
                vView.OnIdle();

            if (pView2 != null)
                pView2.OnIdle();

            if (vView2 != null)
                vView2.OnIdle();
        }

        /// <summary>
        /// Cuts the title at its last dot: "report.v2.hwp" becomes "report.v2", a title with no dot
        /// is kept whole, and ".hwp" gives an empty caption. The title must not be null.
        /// </summary>
        private void SetCaption(string title)
        {
            var fPos = title.LastIndexOf('.');
            if (fPos != -1)
            {
                this.Caption = title.Substring(0, fPos);
            }
            else
            {
                this.Caption = title;
            }
        }

        /// <summary>
        /// Checks LeftTop, LeftBottom, RightTop and RightBottom in turn and returns the first view
        /// matching the native pointer, or null when none matches.
        /// </summary>
        public HwpAppView IsContain(IntPtr pNativeAppView)
        {
            var cView = GetFrameView(ViewPos.LeftTop);
            if (cView != null && cView.IsEqual(pNativeAppView))
                return cView;
            cView = GetFrameView(ViewPos.LeftBottom);
            if (cView != null && cView.IsEqual(pNativeAppView))
                return cView;

            cView = GetFrameView(ViewPos.RightTop);
            if (cView != null && cView.IsEqual(pNativeAppView))
                return cView;
            cView = GetFrameView(ViewPos.RightBottom);
            if (cView != null && cView.IsEqual(pNativeAppView))
                return cView;

            return null;
        }

        /// <summary>
        /// Sort key for SetActiveNextPane; RightBottom and any other position share 3.
        /// </summary>
        private int ActiveViewOrder(KeyValuePair<ViewPos, HwpAppView> item)
        {
            if (item.Key == ViewPos.LeftTop)
                return 0;
            if (ViewPos.RightTop == item.Key)
                return 1;
            if (ViewPos.LeftBottom == item.Key)
                return 2;

            return 3;
        }
    }
}
