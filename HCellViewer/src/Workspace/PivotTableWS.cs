/*
 * Shows a pivot table's field list and its page, row, column and data areas as a workspace panel,
 * and keeps them in step with the document's pivot layout manager. On initialization the panel
 * registers itself as a site with that manager, finds its child controls by id and binds the four
 * area lists to the manager. Update reads the selected pivot object and refills the field tree and
 * the four lists from its field list. Checkbox changes in the tree go back as rearrange operations
 * wrapped in Start and End calls. The delayed update checkbox puts the field list into deferred
 * mode, and the Update button commits that pending layout. Dispose detaches handlers, empties and
 * disposes the controls, and removes the site.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using HclAppModule;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hcl.Widgets;

namespace Hcl.Workspace
{
    /// <summary>
    /// 
    /// PivotTable 컨드롤  (Field List, Page, Row, Col, Data )
    /// 
    /// </summary>
    class PivotTableWS : WorkspaceItem, IHclPivotLayoutSiteCli
    {

        /// <summary>
        /// Each area has its own power-of-two value, with 0 for no area; Update passes these values
        /// as the area code to GetList, and UpdateFieldsList passes 0 to fetch every field.
        /// </summary>
        public enum FieldArea
        {
	        PIVOTFIELD_NONE		=   0	,
	        PIVOTFIELD_ROW		=   1	,
	        PIVOTFIELD_COLUMN		=   2	,
	        PIVOTFIELD_PAGE		=   4	,
	        PIVOTFIELD_DATA		=   8
        };

        /// <summary>
        /// OnPopupMenu compares a list's fieldIndex with this value to recognize the data item, and
        /// then disables the page move, data move and property commands.
        /// </summary>
        public const int DATA_FIELD_INDEX = 65534;

        #region NativeDefinition
        public const int	PTDDSheet			= 0;
        public const int	PTDDFieldList		= 1;
        public const int	PTDDEachField       = 2;
        #endregion

        #region Field
        /// <summary>
        /// These five controls and the two below are looked up by id in OnInitialized, so they stay
        /// null until Initialized fires; Dispose sets them back to null.
        /// </summary>
        private PivotTree	            treefields;
        private PivotList               listRow;
        private PivotList               listCol;
        private PivotList               listPage;
        private PivotList               listData; 
        private Check                   chkDelayedUpdate;
        private Talretec.Controls.Widgets.Button btnUpdate           = null;

        /// <summary>
        /// Update replaces this with the currently selected pivot object on every call, and it can
        /// be null; the event handlers return early or skip their work when it is.
        /// </summary>
        public  CHclPivotObjProxy       mPivotObjProxy;
        /// <summary>
        /// Set in OnInitialized. NotifyClose and OnClickUpdate call into it without checking for
        /// null, so they assume initialization has already run.
        /// </summary>
        public  CHclPivotLayoutMgrProxy mPivotLayoutMgrProxy;
        public bool                     IsInited { get; set; } = false;
        #endregion

        #region Constructor
        // 기본 생성자
        public PivotTableWS()
            : base(HclApp.ControlEngine)
        {
            // Child controls do not exist yet at construction, so all lookups and wiring wait for
            // the Initialized event.
            Initialized += OnInitialized;
            VisibilityChanged += OnVisibilityChanged;
            IsInited = false;
        }
        
        // UI초기화
        private void OnInitialized(object sender, EventArgs e)
        {
            // The panel registers as a site before the area lists are bound to the same manager;
            // OnVisibilityChanged later removes and re-adds this registration.
            mPivotLayoutMgrProxy = HclApp.Instance.Current.DocProxy.GetPivotLayoutManager();
            mPivotLayoutMgrProxy.AddSite(this);

            // Each lookup casts with as, so a missing control or one of a different type leaves
            // the field null.
            this.treefields = Find("IDC_PivotFields", true) as PivotTree;
            this.listRow = Find("IDC_PivotRowField", true) as PivotList; ;
            this.listCol = Find("IDC_PivotColField", true) as PivotList;
            this.listPage = Find("IDC_PivotPageField", true) as PivotList;
            this.listData = Find("IDC_PivotDataField", true) as PivotList; 
            this.chkDelayedUpdate = Find("IDC_DelayedUpdate", true) as Talretec.Controls.Widgets.Check;
            this.btnUpdate = Find("IDC_Update", true) as Talretec.Controls.Widgets.Button;

            /* 이벤트 등록 */
            /* Check 박스 Delayed Update 상태 변화 */
            chkDelayedUpdate.Commanding += OnChangeDelayedUpdate;
            btnUpdate.Commanding += OnClickUpdate;

            /* 필드리스트 초기화 */
            listRow.InitPivotList(mPivotLayoutMgrProxy, Native.PivotListImpl.PivotListType.PlRow, this);
            listCol.InitPivotList(mPivotLayoutMgrProxy, Native.PivotListImpl.PivotListType.PlColumn, this);
            listPage.InitPivotList(mPivotLayoutMgrProxy, Native.PivotListImpl.PivotListType.PlPage, this);
            listData.InitPivotList(mPivotLayoutMgrProxy, Native.PivotListImpl.PivotListType.PlData, this);

            // Every area list routes its command to OnSelectListItem, which clears the other
            // lists' selection and opens the area context menu.
            if(null != listRow)
            {
                listRow.Commanding += OnSelectListItem;
            }
            if(null != listCol)
            {
                listCol.Commanding += OnSelectListItem;
            }
            if(null != listPage)
            {
                listPage.Commanding += OnSelectListItem;
            }
            if(null != listData)
            {
                listData.Commanding += OnSelectListItem;
            }

            this.IsInited = true;
        }
     
        /// <summary>
        /// UnregisterEvent walks this list to detach OnChangeItemState from each tree item; Dispose
        /// then clears it and sets it to null.
        /// </summary>
        private List<TreeViewItem> treeViewItemsForEventDispose = new List<TreeViewItem>();

        bool disposed = false;
        /// <summary>
        /// The disposed flag makes a second call return at once. Managed teardown runs only when
        /// disposing is true, while base.Dispose runs in both cases, before the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                // Handlers are detached first, while the control fields are still set, because
                // UnregisterEvent skips any field that is already null.
                UnregisterEvent();

                // This is cleared only after UnregisterEvent, which reads the list to detach item
                // handlers.
                if (treeViewItemsForEventDispose != null)
                {
                    treeViewItemsForEventDispose.Clear();
                    treeViewItemsForEventDispose = null;
                }

                // Each control is emptied with RemoveAllItem before it is disposed.
                if (null != treefields)
                {
                    treefields.RemoveAllItem();
                    treefields.Dispose();
                    treefields = null;
                }
                if (null != listRow)
                {
                    listRow.RemoveAllItem();
                    listRow.Dispose();
                    listRow = null;
                }
                if (null != listCol)
                {
                    listCol.RemoveAllItem();
                    listCol.Dispose();
                    listCol = null;
                }
                if (null != listPage)
                {
                    listPage.RemoveAllItem();
                    listPage.Dispose();
                    listPage = null;
                }
                if (null != listData)
                {
                    listData.RemoveAllItem();
                    listData.Dispose();
                    listData = null;
                }
                if (null != chkDelayedUpdate)
                {
                    chkDelayedUpdate.Dispose();
                    chkDelayedUpdate = null;
                }
                if (null != btnUpdate)
                {
                    btnUpdate.Dispose();
                    btnUpdate = null;
                }
                if (null != mPivotObjProxy)
                {
                    mPivotObjProxy.Dispose();
                    mPivotObjProxy = null;
                }
                if (null != mPivotLayoutMgrProxy)
                {
                    // The site is removed before the proxy is disposed, so the manager drops its
                    // reference to this panel first.
                    mPivotLayoutMgrProxy.RemoveSite();
                    mPivotLayoutMgrProxy.Dispose();
                    mPivotLayoutMgrProxy = null;
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private void UnregisterEvent()
        {
            // Detaches every handler that OnInitialized and the tree builders attached, checking
            // each control for null.
            Initialized -= OnInitialized;
            VisibilityChanged -= OnVisibilityChanged;

            if(null != chkDelayedUpdate)
            {
                chkDelayedUpdate.Commanding -= OnChangeDelayedUpdate;
            }

            if (null != btnUpdate)
            {
                btnUpdate.Commanding -= OnClickUpdate;
            }

            if (null != listRow)
            {
                listRow.Commanding -= OnSelectListItem;
            }
            if (null != listCol)
            {
                listCol.Commanding -= OnSelectListItem;
            }
            if (null != listPage)
            {
                listPage.Commanding -= OnSelectListItem;
            }
            if (null != listData)
            {
                listData.Commanding -= OnSelectListItem;
            }

            if (treeViewItemsForEventDispose != null)
            {
                foreach (TreeViewItem item in treeViewItemsForEventDispose)
                {
                    if (null != item)
                    {
                        item.Commanding -= OnChangeItemState;
                    }
                }
            }
          
        }
        #endregion

        /// <summary>
        /// Workspace의 おん 상태에 따른 핸들러
        /// </summary>
        #region VisibilityChanged
        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            // Nothing is done when there is no current document or the layout manager was never
            // obtained.
            if (HclApp.Instance.Current == null || (null == mPivotLayoutMgrProxy) )
                return;

            // Any status other than Collapse removes this panel as a site and turns delayed update
            // mode off on the selected pivot table, so deferred changes are not kept once the
            // panel stops listening. Collapse registers the panel again.
            if ((sender as WorkspaceItem).VisibilityStatus != Talretec.Foundation.Interface.AttrType.Visibility.Collapse)
            {
                CHclPivotObjProxy objProxy = mPivotLayoutMgrProxy.GetSelectedPivotObj();
                if (null != objProxy)
                {
                    CHclPivotFieldListProxy listProxy = objProxy.GetPivotFieldList();
                    listProxy.SetDelayedUpdateMode(false);
                }
                mPivotLayoutMgrProxy.RemoveSite();
            }
            else
            {
                mPivotLayoutMgrProxy.AddSite(this);
            }

        }
        #endregion



        #region 워크시트 보이기 처리
        /// <summary>
        /// 워크 시트에 보이기, 감추기 처리
        /// </summary>
        public void SetVisibleToggleWorkspace()
        {
            if (null != mPivotLayoutMgrProxy)
            {
                mPivotLayoutMgrProxy.SetWorkSpace(!mPivotLayoutMgrProxy.IsEnableWorkSpace());

                if (mPivotLayoutMgrProxy.IsEnableWorkSpace()) 
                {
                    OpenWorkspaceItem(null);
                }
                else
                {
                    CloseWorkspaceItem();
                }

                mPivotLayoutMgrProxy.UpdatePivotRange();
            }
        }
        #endregion

        #region WorkspaceItem Update
        /// <summary>
        /// After the base close, the workspace flag is cleared. The following Update therefore
        /// skips refilling the lists and only refreshes the frame.
        /// </summary>
        public override void NotifyClose()
        {
            base.NotifyClose();
            mPivotLayoutMgrProxy.SetWorkSpace(false);
            Update();
        }

        /// <summary>
        /// The incoming flag is ignored: the base always receives -1, then the lists are refreshed.
        /// </summary>
        public override void Update(int flag)
        {
            base.Update(-1);

            Update();
        }

        /// <summary>
        /// Refills the tree and lists only when a pivot object is selected and the workspace is
        /// enabled; otherwise the controls keep their previous contents. The frame update is sent
        /// in every case.
        /// </summary>
        public void Update()
        {   

            if (null != mPivotLayoutMgrProxy )
            {
                mPivotObjProxy = mPivotLayoutMgrProxy.GetSelectedPivotObj();

                /* Workspace가 보이는 상태이고 피벗테이블 상황일경우 */
                if (null != mPivotObjProxy && (mPivotLayoutMgrProxy.IsEnableWorkSpace()))
                {
                    // The field tree is filled first, then the page, row, column and data lists,
                    // each cleared and rebuilt from the field list.
                    UpdateFieldsList(this.treefields);
                    UpdateAreaField(listPage, FieldArea.PIVOTFIELD_PAGE);
                    UpdateAreaField(listRow, FieldArea.PIVOTFIELD_ROW);
                    UpdateAreaField(listCol, FieldArea.PIVOTFIELD_COLUMN);
                    UpdateAreaField(listData, FieldArea.PIVOTFIELD_DATA);

                    // Both the checkbox and the button follow the delayed mode, so the button is
                    // enabled only while deferred changes can be pending.
                    chkDelayedUpdate.IsChecked = mPivotObjProxy.GetPivotFieldList().IsDelayedUpdateMode();
                    btnUpdate.IsEnabled = mPivotObjProxy.GetPivotFieldList().IsDelayedUpdateMode();

                    this.IsEnabled = true;
                }
            }
            Engine.FrameSite.Update(-1, Talretec.Controls.Views.FrameWindow.UpdatePriority.Send);
        }

        
        /// <summary>
        /// isOpen stops a second context menu from opening while one is shown; OnClosedMenu resets
        /// it.
        /// </summary>
        private void OnSelectListItem(object sender, EventArgs e)
        {
            if(sender is PivotList)
            {
                FixupFocus(sender);
            }

            if(!isOpen)
            {
                OnPopupMenu(sender);
            }
        }
        #endregion

        #region UI Event
        /// <summary>
        /// Delayed Update 체크 인수 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChangeDelayedUpdate(object sender, EventArgs e)
        {
            // Returns when no pivot object has been picked up by Update.
            if (null == mPivotObjProxy)
                return;

            CHclPivotFieldListProxy list = mPivotObjProxy.GetPivotFieldList();

            // Checking enables deferred mode and the Update button. Unchecking turns deferred mode
            // off, disables the button and calls Update to refill the lists from the current
            // layout.
            if ((sender as Check).IsChecked == true)
            {
                btnUpdate.IsEnabled = true;
                list.SetDelayedUpdateMode(true);
            }
            else
            {
                btnUpdate.IsEnabled = false;
                list.SetDelayedUpdateMode(false);

                Update();  
            }

        }
        
        /// <summary>
        /// Update버튼 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickUpdate(object sender, EventArgs e)
        {
            // A Start and End pair with no source or destination set. End receives true, the same
            // value OnChangeItemState passes when deferred mode is off.
            if (null == mPivotObjProxy)
                return;

            mPivotLayoutMgrProxy.Start((int)Native.HclPivotLayoutMgrImpl.PivotLayoutModify.PmRearrange);
            mPivotLayoutMgrProxy.End(true);
        }

        /// <summary>
        /// Sets SelectedIndex to -1 on every area list except the sender, compared by reference, so
        /// at most one area list shows a selection.
        /// </summary>
        private void FixupFocus(object curList)
        {
            if(curList != listPage)
            {
                listPage.SelectedIndex = -1;
            }
            if(curList != listRow)
            {
                listRow.SelectedIndex = -1;
            }
            if (curList != listCol)
            {
                listCol.SelectedIndex = -1;
            }
            if ( curList != listData )
            {
                listData.SelectedIndex = -1;
            }
        }


        /// <summary>
        /// Set to true when the context menu opens and back to false by OnClosedMenu.
        /// </summary>
        public bool isOpen = false;
        private void OnPopupMenu(object 	list)
        {
            
            if( list is Hcl.Widgets.PivotList)
            { 
	            Hcl.Widgets.PivotList ctrlList = (list as Hcl.Widgets.PivotList); 
	            
                // 리스트 컨텍스트 메뉴 로드
	            Talretec.Controls.Views.ContextMenu ctxmenu = Engine.ContextMenuManager.Load("IDC_PivotWorkspace", true);
	        
	            Engine.ContextMenuManager.Open( ctxmenu, ctrlList, ctrlList);
	
		        Talretec.Controls.Views.View item = null;

                // 같은 리스트 항목일 경우 Disable시킨다.
		        switch(ctrlList.Id)
		        {
			        case "IDC_PivotRowField":
				        item = ctxmenu.FindByCommandName("PivotMoveRow", true);
				        break;
			        case "IDC_PivotColField":
				        item = ctxmenu.FindByCommandName("PivotMoveColumn", true);
				        break;
			        case "IDC_PivotPageField":
				        item = ctxmenu.FindByCommandName("PivotMovePage", true);
				        break;
			        case "IDC_PivotDataField":
				        item = ctxmenu.FindByCommandName("PivotMoveData", true);
				        break;
		        }
		        if(null != item)
		        {
			        item.IsEnabled = false;
                }

		        // 데이터 항목일 경우 Disable시킨다.
		        if( DATA_FIELD_INDEX == ctrlList.fieldIndex)
		        {
			        item = ctxmenu.FindByCommandName("PivotMovePage", true);
                    if (null != item)
                        item.IsEnabled = false;

			        item = ctxmenu.FindByCommandName("PivotMoveData", true);
                    if (null != item)
                        item.IsEnabled = false;

			        item = ctxmenu.FindByCommandName("PivotFieldProperty", true);
                    if (null != item)
                        item.IsEnabled = false;
		        }

		        if(null != mPivotObjProxy)
		        {
			        // In deferred mode, field properties are disabled as well.
			        if(mPivotObjProxy.GetPivotFieldList().IsDelayedUpdateMode())
			        {
				        item = ctxmenu.FindByCommandName("PivotFieldProperty", true);
                        if (null != item)
                            item.IsEnabled = false;
			        }
		        }

		        // The Closed handler is attached before the menu opens, so closing it resets
		        // isOpen.
		        ctxmenu.Closed += OnClosedMenu;
		        ctxmenu.IsOpen = true;
                isOpen = true;
            }  
        }

        void OnClosedMenu(object sender, RoutedEventArgs e)
        {
            isOpen = false;
        }
        #endregion

        #region UI Update

        /// <summary>
        /// Row, Column, Page, Data 의 ListBox 업데이트
        /// </summary>
        /// <param name="list"></param>
        /// <param name="area"></param>
        public bool UpdateAreaField(PivotList list, FieldArea  area)
        {
            // Returns false without touching the list when the list or either proxy is missing.
            // Otherwise the list is cleared and refilled, and the method returns true even when
            // GetList yields no entries.
            if( (null == list) || (null == mPivotObjProxy) || (null == mPivotLayoutMgrProxy) )
            {
                return false;
            }

            CHclPivotFieldListProxy fieldListProxy = mPivotObjProxy.GetPivotFieldList();

            list.RemoveAllItem();

	        List<int>    xindexes  = new List<int>();
	        List<int>    xfields   = new List<int>();
	        List<string> xUnames   = new List<string>();
	        List<string> xnames    = new List<string>();

            // GetList fills four parallel lists. Only the indexes and display names are used here:
            // each item stores xindexes[i], and its caption has newlines removed, so
            // "Sales\nTotal" becomes "SalesTotal".
            fieldListProxy.GetList((int)area, 
                                    ref xindexes,
                                    ref xfields,
                                    ref xUnames,
                                    ref xnames);

	        if(xindexes != null)
	        {
                for (int i = 0; i < xindexes.Count; i++)
		        {
			        list.AddItem(xnames[i].Replace("\n", ""),xindexes[i]);
		        }			
	        }


            return true;
        }
        #endregion

        // PivotField 업데이트
        public bool UpdateFieldsList(TreeView treeView)
        {
            // Area 0 requests every field. A nonzero entry in visibleFields checks that field's
            // box. OLAP tables are labeled by unique name, other tables by field name.
            if( null == treeView || (null == mPivotObjProxy) || (null == mPivotLayoutMgrProxy) )
            {
                return false;
            }

            treeView.RemoveAllItem();

            CHclPivotFieldListProxy fieldListProxy = mPivotObjProxy.GetPivotFieldList();

            var indexes       = new List<int>();
            var visibleFields = new List<int>();
            var UniqueNames   = new List<string>();
            var fieldNames    = new List<string>();

            fieldListProxy.GetList(0, ref indexes, ref visibleFields, ref UniqueNames, ref fieldNames);

	        if(mPivotObjProxy.IsOLAPPivotTable())
	        {
		        _updateFieldsListForOlap(treeView, visibleFields, UniqueNames);
	        }
	        else
	        {
		        _updateFieldList(treeView, visibleFields, fieldNames);
	        }

            return true;
        }

        /// <summary>
        /// Returns false when either list is empty, which leaves the tree empty because the caller
        /// has already cleared it. Each item stores its position i as Content, which
        /// OnChangeItemState reads back. fieldAxis is indexed by the same i, so it must be at least
        /// as long as fieldNames.
        /// </summary>
        public bool _updateFieldList(TreeView treeView, List<int> fieldAxis, List<string> fieldNames)
        {
            if(fieldNames.Count == 0 || fieldAxis.Count == 0)
            {
                return false;
            }
            
            for( int i = 0; i < fieldNames.Count; i++ )
	        {
                TreeViewItem item   = TreeViewItem.Create(HclApp.ControlEngine);
                item.Caption        = fieldNames[i].Replace("\n", "");
                item.Style          = TreeViewItemStyle.CheckBox;
                item.Commanding     += OnChangeItemState;
                item.Content        = (int)i;
                item.IsChecked      = (fieldAxis[i] != 0);
                treeView.InsertItem(i, item);
	        }



	        return true;
        }

        /// <summary>
        /// Unique names starting with "[Measures]" are held back and added after all other fields,
        /// in their original order. For example, names [D].[A], [Measures].[X] and [D].[B] appear
        /// in the order A, B, X, with Content 0, 2 and 1. Unlike the non-OLAP path, empty input
        /// still returns true.
        /// </summary>
        public bool _updateFieldsListForOlap(TreeView treeView, List<int> fieldAxis, List<string> UniqueNames)
        {
	        List<TreeViewItem> measures = new List<TreeViewItem>();
	        TreeViewItem item = null;


            for ( int i = 0; i < UniqueNames.Count; i++ )
	        {
		        bool isMeasure = UniqueNames[i].StartsWith("[Measures]");

                item = TreeViewItem.Create(HclApp.ControlEngine);
                item.Style = TreeViewItemStyle.CheckBox;
                item.Caption = UniqueNames[i].Replace("\n", "");
                item.Commanding += OnChangeItemState;
                item.Content = (int) i;
                item.IsChecked = (fieldAxis[i] != 0);

                if (isMeasure == false)
		        {
			        treeView.AddItem(item);
		        }
		        else
		        {
			        measures.Add(item);
		        }
	        }

	        if(measures.Count > 0)
	        {
		        for (int i = 0; i < measures.Count; i++ )
		        {
			        treeView.AddItem(measures[i]);
		        }
	        }

	        return true;
        }

        /// <summary>
        /// Returns the first direct child whose caption matches name exactly, or null if none does;
        /// deeper descendants are not searched.
        /// </summary>
        private TreeViewItem FindChildItem(TreeViewItem parent, String name)
        {
            foreach (TreeViewItem item in parent.Children)
            {
                if (item.Caption == name)
                {
                    return item;
                }
            }

            return null;
        }
        #region TreeView Event
        private void OnChangeItemState(object sender, EventArgs e)
        {
            if (sender is TreeViewItem)
            {
                TreeViewItem item = (TreeViewItem)sender;
                // Items without a caption are ignored.
                if (item.Caption == null)
                {
                    return;
                }

                if (null != mPivotObjProxy)
                {
                    CHclPivotFieldListProxy listProxy = mPivotObjProxy.GetPivotFieldList();
                    int index = 0;
                    // PR 리스트를 인덱싱하는 변수.
                    int field = (int)item.Content;
                    // orgField keeps the tree position, because MatchedFieldInfo takes field by
                    // ref and may rewrite it, and also fills index.
                    int orgField = field;
                    mPivotObjProxy.MatchedFieldInfo(ref field,ref index);

                    // A checked box sends the field to the destination index returned by
                    // MatchedFieldInfo, and an unchecked box sends it to destination 0. In both
                    // cases End receives the negated deferred mode, so in deferred mode the change
                    // waits for the Update button.
                    if (item.IsChecked == true) 
                    {
                        mPivotLayoutMgrProxy.Start((int)Native.HclPivotLayoutMgrImpl.PivotLayoutModify.PmRearrange);
                        mPivotLayoutMgrProxy.SetSrcPivotField(orgField, field, -1, -1);
                        mPivotLayoutMgrProxy.SetDstPivotField(-1, index, -1);
                        mPivotLayoutMgrProxy.End(!listProxy.IsDelayedUpdateMode());
                   
                    } 
                    else
                    {
                        mPivotLayoutMgrProxy.Start((int)Native.HclPivotLayoutMgrImpl.PivotLayoutModify.PmRearrange);
                        mPivotLayoutMgrProxy.SetSrcPivotField(orgField, field, -1, -1);
                        mPivotLayoutMgrProxy.SetDstPivotField(-1, 0, -1);
                        mPivotLayoutMgrProxy.End(!listProxy.IsDelayedUpdateMode());
                    }
                }
            }
        }
        #endregion
    }
}
