/*
 * Shows the action history as a list in a workspace panel, with buttons to sort by time or by
 * frequency, reverse the order and clear the history. Child controls are looked up and handlers
 * attached only when Initialized fires, and the panel then registers with HclActionHistoryProxy as
 * a site. The proxy pushes changes back through Update, whose flags either sync the button states,
 * rebuild the whole list or append one item through InsertHistoryItem. The button handlers never
 * change the list or check states directly; they send the request to the proxy. Dispose
 * unregisters from the proxy before it detaches events and disposes the controls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HclAppModule;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Office.UI;

namespace Hcl.Workspace
{
    /// <summary>
    /// 작업 워크시트
    /// </summary>
    class ActionWS : WorkspaceItem, IHclActionHistorySiteCli
    {

        //
        // 정렬 방법들
        const int HNXLACTHIS_SORT_TIME			= 1;
        /// <summary>
        /// Values sent to SetSortType and compared with GetSortType: 1 is time, 2 is count, and
        /// Update treats any value other than 1 as count.
        /// </summary>
        const int HNXLACTHIS_SORT_COUNT			= 2;
        //

        //
        // 업데이트 정보
        const uint HNXLACTHIS_UPDATE_NONE		= 0x00000000;
        /// <summary>
        /// Flag bits read from ActionHistoryUpdateInfo.flag; CHANGE is 3, the ADDED and DELETED
        /// bits together, so Update also inserts pInfo.added for it, and ALL is the top bit and is
        /// tested before ADDED.
        /// </summary>
        const uint HNXLACTHIS_UPDATE_ADDED	      	= 0x00000001;
        const uint HNXLACTHIS_UPDATE_DELETED	      	= 0x00000002;
        const uint HNXLACTHIS_UPDATE_CHANGE	      	= 0x00000003;
        const uint HNXLACTHIS_UPDATE_BUTTON	      	= 0x00000004;
        const uint HNXLACTHIS_UPDATE_ALL		        = 0x80000000;
        //
        private ActionHistoryUpdateInfo updateInfo;

        #region Native 포인터
        public IntPtr NativeSite { get; set; }
        #endregion

        #region Field
        /// <summary>
        /// These stay null until OnInitialized fills them; Update and the command handlers use them
        /// without null checks, so they depend on Initialized having fired.
        /// </summary>
        List                     list;
        Talretec.Controls.Widgets.Button       	    sortByTime; 
        Talretec.Controls.Widgets.Button	      	    sortByFrequency;
        Talretec.Controls.Widgets.Button	      	    reverseSort; 
        Talretec.Controls.Widgets.Button          	clearActionList;	

        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool disposed = false;
        #endregion

        #region Constructor


        /// <summary>
        /// Only the Initialized handler is attached here, because the child controls are looked up
        /// when that event fires.
        /// </summary>
        public ActionWS() 
            :base(HclApp.ControlEngine)
        {
            updateInfo = new ActionHistoryUpdateInfo();
            Initialized += OnInitialized;

        }

        /// <summary>
        /// Runs its cleanup once; base.Dispose runs for both values of disposing, and disposed is
        /// set only after it returns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                // Removed as a site first, so the proxy stops calling Update before the controls
                // below are disposed.
                HclActionHistoryProxy.Instance.RemoveSite(this);
                // Must run while the fields are still set, since it detaches only from fields that
                // are not null.
                UnregisterEvent();
               
                if (null != updateInfo)
                {
                    updateInfo = null;
                }

                if (null != list)
                {
                    list.Dispose();
                    list = null;
                }
                if (null != sortByTime)
                {
                    sortByTime.Dispose();
                    sortByTime = null;
                }
                if (null != sortByFrequency)
                {
                    sortByFrequency.Dispose();
                    sortByFrequency = null;
                }
                if (null != reverseSort)
                {
                    reverseSort.Dispose();
                    reverseSort = null;
                }
                if (null != clearActionList)
                {
                    clearActionList.Dispose();
                    clearActionList = null;
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Each null check covers a panel disposed before Initialized fired, when the fields were
        /// never looked up.
        /// </summary>
        private void UnregisterEvent()
        {
            Initialized -= OnInitialized;

            if (null != list)
            {
                list.Commanding -= list_Commanding;
            }
            if (null != sortByTime)
            {
                sortByTime.Commanding -= sortByTime_Commanding;
            }
            if (null != sortByFrequency)
            {
                sortByFrequency.Commanding -= sortByFrequency_Commanding;
            }
            if (null != reverseSort)
            {
                reverseSort.Commanding -= reverseSort_Commanding;
            }
            if (null != clearActionList)
            {
                clearActionList.Commanding -= clearActionList_Commanding;
            }
        }
        
        // UI초기화
        private void OnInitialized(object sender, EventArgs e)
        {
            // The as casts yield null when an id is not found or has another type, and the lines
            // below dereference the results without checking.
            list = Find("IDC_ActionList", true) as List;
            sortByTime = Find("IDC_SortByTime", true) as Talretec.Controls.Widgets.Button;
            sortByFrequency = Find("IDC_SortByFrequency", true) as Talretec.Controls.Widgets.Button;
            reverseSort = Find("IDC_ReverseSort", true) as Talretec.Controls.Widgets.Button;
            clearActionList = Find("IDC_ClearActionList", true) as Talretec.Controls.Widgets.Button;

            #region List Binding
            list.SetNoList(HclApp.StringManager.GetString("IDS_NOLIST_WS_ACTION", false));
            list.Commanding += new EventHandler(list_Commanding);
            #endregion

            sortByTime.Commanding += new EventHandler(sortByTime_Commanding);
            sortByFrequency.Commanding += new EventHandler(sortByFrequency_Commanding);
            reverseSort.Commanding += new EventHandler(reverseSort_Commanding);
            clearActionList.Commanding += new EventHandler(clearActionList_Commanding);

            // Registration comes last, so any Update from the proxy finds every control already
            // looked up and wired.
            HclActionHistoryProxy.Instance.AddSite(this);
        }

        /// <summary>
        /// INTERFACE IMPLEMENT [ IHclActionHistorySiteCli ]
        /// </summary>
        /// <param name="pInfo"></param>
        public void Update(ActionHistoryUpdateInfo pInfo)
        {
            // The button state is synced first and its bit is cleared, so a button-only
            // notification returns before the list is touched.
            if( (pInfo.flag & HNXLACTHIS_UPDATE_BUTTON) != 0)
            {
                if (HclActionHistoryProxy.Instance.IsSortReverse() == true)
    	        {
		            reverseSort.IsChecked = true;
	            }
	            else
    	        {
		            reverseSort.IsChecked = false;
	            }

                // The time and frequency buttons are always set opposite to each other, so exactly
                // one shows as checked.
                if (HclActionHistoryProxy.Instance.GetSortType() == HNXLACTHIS_SORT_TIME)
	            {
		            sortByTime.IsChecked = true;
		            sortByFrequency.IsChecked = false;
	            }
	            else
	            {
		            sortByTime.IsChecked = false;
		            sortByFrequency.IsChecked = true;
	            }

                pInfo.flag &= ~HNXLACTHIS_UPDATE_BUTTON;
            }

            // For example, flag 0x5 (ADDED plus BUTTON) becomes 0x1 after the button bit is
            // cleared and goes on to insert one item, while 0x4 alone becomes 0 and returns here.
            if (0 == pInfo.flag)
            {
                return;
            }

            // ALL rebuilds the list by enumerating the history until the handle becomes zero;
            // NextActionHistory advances the handle. Otherwise only the ADDED bit inserts a single
            // item. A DELETED notification alone changes nothing here.
            if ((pInfo.flag & HNXLACTHIS_UPDATE_ALL) != 0)
            {
                // Cleared first so a rebuild never keeps or duplicates entries from the previous
                // contents.
                list.Clear();	// 리스트를 모두 지운다.


                // A zero handle from EnumActionHistory means nothing to enumerate, so the loop is
                // skipped and the list stays empty.
                IntPtr handle = HclActionHistoryProxy.Instance.EnumActionHistory();

                while (handle != IntPtr.Zero)
                {
                    // Returns the current id and advances the handle through ref; when it sets the
                    // handle to zero, the id just returned is still inserted before the loop ends.
                    Int32 aid = HclActionHistoryProxy.Instance.NextActionHistory(ref handle);

                    InsertHistoryItem(aid);
                }
            }
            else
            {
                if ((pInfo.flag & HNXLACTHIS_UPDATE_ADDED) != 0)
                {
                    // added carries the action id of the new entry.
                    InsertHistoryItem(pInfo.added);
                }
            }

            // The flag is reset to 0 so the caller's info object is left with nothing pending.
            pInfo.flag = 0;

        }
        #endregion

        #region ContextMenu Event
        void clearActionList_Commanding(object sender, EventArgs e)
        {
            // With items present, only a Yes answer calls RemoveAllActions, and the list itself is
            // not touched here; with an empty list an OK message is shown instead.
            if (list.Count > 0)
            {
                
                string message = HclApp.StringManager.GetString("IDS_ACTHIS_DELETE_ALL_QUESTION", true);
                string title = HclApp.StringManager.GetString("IDS_WS_Action", true);
                if (MessageBox.Show(base.Engine, message, title,
                    MessageBox.ButtonStyle.YesNo,
                    MessageBox.IconStyle.Question) == MessageBox.Result.Yes)
                {
                    HclActionHistoryProxy.Instance.RemoveAllActions();
                }
            }
            else
            {
                string message = HclApp.StringManager.GetString("IDS_WSINFOMSG_ACTION_DELETE", false);
                string title = HclApp.StringManager.GetString("IDS_WS_Action", true);
                MessageBox.Show(base.Engine, message, title, 
                    MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Question);
            }
        }

        void reverseSort_Commanding(object sender, EventArgs e)
        {
	        if(list.Count > 0)
	        {
                // The checked state is not flipped here. The inverse is sent to the proxy, and the
                // button is updated when the proxy reports back with the BUTTON flag.
                HclActionHistoryProxy.Instance.SetSortReverse(!(reverseSort.IsChecked == true));
	        }
	        else
	        {
                // In these empty-list branches the message and title variables are passed to Show
                // in swapped order.
                string message = HclApp.StringManager.GetString("IDS_WS_Action", false);
                string title = HclApp.StringManager.GetString("IDS_WSINFOMSG_ACTION_REVERSE", false);
                MessageBox.Show(base.Engine, title, message, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
	        }
        }

        void sortByFrequency_Commanding(object sender, EventArgs e)
        {
	        if(list.Count > 0)
	        {
                // The buttons are not checked here; their states change only when Update receives
                // the BUTTON flag.
                HclActionHistoryProxy.Instance.SetSortType(HNXLACTHIS_SORT_COUNT);
	        }
	        else
	        {
                string message = HclApp.StringManager.GetString("IDS_WS_Action", false);
                string title = HclApp.StringManager.GetString("IDS_WSINFOMSG_ACTION_COUNT", false);
                MessageBox.Show(base.Engine, title, message, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
            }
        }

        void sortByTime_Commanding(object sender, EventArgs e)
        {
            if (list.Count > 0)
            {
                // Same pattern as frequency sorting: an empty list gets a message and the sort
                // type is left unchanged.
                HclActionHistoryProxy.Instance.SetSortType(HNXLACTHIS_SORT_TIME);
            }
            else
            {
                string message = HclApp.StringManager.GetString("IDS_WS_Action", false);
                string title = HclApp.StringManager.GetString("IDS_WSINFOMSG_ACTION_TIME", false);
                MessageBox.Show(base.Engine, title, message, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
            }
        }

        void list_Commanding(object sender, EventArgs e)
        {
            // SelectedIndex is negative when nothing is selected, and the command is then ignored.
            if (list.SelectedIndex >= 0)
            {
                // Current is dereferenced without a null check, so this relies on a current frame
                // existing when an item is chosen.
                HclFrame app = HclApp.Instance.Current;

                // Tag holds the action id set in InsertHistoryItem, and this cast assumes every
                // item was created there.
                int ms = (int)list.SelectedItem.Tag;
                HclActionHistoryProxy.Instance.Execute(ms, app.FrameProxy.GetMarker());
            }
        }
        #endregion

        /// <summary>
        /// 리스트 아이템 생성
        /// </summary>
        /// <param name="aid"></param>
        private void InsertHistoryItem(Int32 aid)
        {
            // Time and count start at 0 and keep that value unless GetActionHistoryInfo writes
            // them through the ref parameters.
            string title    = HclCommandManager.GetCommandCaption(aid);
            int itemTime    = 0;
            int itemCount   = 0;

            HclActionHistoryProxy.Instance.GetActionHistoryInfo(aid, ref itemTime, ref itemCount);

            // For example, an action with time 5 and count 3 gets the caption "Name [t:5 c: 3]".
            title += " [t:" + itemTime + " c: " + itemCount;


            title += "]";

            // The id is stored in Tag as a boxed int, which list_Commanding unboxes with an int
            // cast.
            Data data = new Data(title);
            data.Image = HclCommandManager.GetCommandSmallImage(aid);
            data.Tag = aid;

            // In reverse order new items go to the top. This keeps an ALL rebuild and later single
            // additions in the same order as the reverse button.
            if (reverseSort.IsChecked == true)
            {
                list.Insert(0, data);
            }
            else
            {
                list.Add(data);
            }
        }
        #region get/set

        #endregion
    }
}
