using System;
using System.Collections.Generic;

namespace HclAppModule
{
    /// <summary>
    /// The engine's history of the actions run (how often and when each ran), which the action
    /// pane lists and runs again. The panes added as sites are told of each change.
    /// </summary>
    public class HclActionHistoryProxy
    {
        const uint UPDATE_ADDED = 0x00000001;
        const uint UPDATE_BUTTON = 0x00000004;
        const uint UPDATE_ALL = 0x80000000;

        private static HclActionHistoryProxy s_instance = null;
        private readonly List<IHclActionHistorySiteCli> m_Sites = new List<IHclActionHistorySiteCli>();

        private HclActionHistoryProxy()
        {
            Module1.HclActionRecorded = OnActionRecorded;
        }

        public static HclActionHistoryProxy Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new HclActionHistoryProxy();
                }
                return s_instance;
            }
        }

        private static unsafe CHclActionHistory* Native
        {
            get { return Module1.HclGetActionHistory(Module1.HclGetApp()); }
        }

        /// <summary>Adds a pane and fills it with the whole history.</summary>
        public void AddSite(IHclActionHistorySiteCli site)
        {
            if (site == null || m_Sites.Contains(site))
                return;
            m_Sites.Add(site);
            site.Update(new ActionHistoryUpdateInfo { flag = UPDATE_ALL | UPDATE_BUTTON });
        }

        public void RemoveSite(IHclActionHistorySiteCli site)
        {
            m_Sites.Remove(site);
        }

        void Notify(uint flag, int added)
        {
            foreach (IHclActionHistorySiteCli site in m_Sites.ToArray())
                site.Update(new ActionHistoryUpdateInfo { flag = flag, added = added });
        }

        public unsafe int GetSortType()
        {
            return Module1.HclActionHistoryGetSortType(Native);
        }

        public unsafe void SetSortType(int sortType)
        {
            Module1.HclActionHistorySetSortType(Native, sortType);
            Notify(UPDATE_ALL | UPDATE_BUTTON, 0);
        }

        public unsafe bool IsSortReverse()
        {
            return Module1.HclActionHistoryIsSortReverse(Native);
        }

        public unsafe void SetSortReverse(bool reverse)
        {
            Module1.HclActionHistorySetSortReverse(Native, reverse);
            Notify(UPDATE_ALL | UPDATE_BUTTON, 0);
        }

        /// <summary>
        /// A handle on the first entry in the sort order; IntPtr.Zero when the history is empty.
        /// </summary>
        public unsafe IntPtr EnumActionHistory()
        {
            return (IntPtr)Module1.HclActionHistoryEnum(Native);
        }

        /// <summary>The action id of the entry at handle; handle moves on (IntPtr.Zero after the last).</summary>
        public unsafe int NextActionHistory(ref IntPtr handle)
        {
            void* position = (void*)handle;
            int actionId = Module1.HclActionHistoryNext(Native, &position);
            handle = (IntPtr)position;
            return actionId;
        }

        public unsafe void GetActionHistoryInfo(int actionId, ref int time, ref int count)
        {
            int t = time, c = count;
            Module1.HclActionHistoryGetInfo(Native, actionId, &t, &c);
            time = t;
            count = c;
        }

        public unsafe void RemoveAllActions()
        {
            Module1.HclActionHistoryRemoveAll(Native);
            Notify(UPDATE_ALL, 0);
        }

        /// <summary>Runs the action again on the marker's workbook; the engine records it once more.</summary>
        public bool Execute(int actionId, HclMarker marker)
        {
            return HclActionManager.GetInstance().ExecuteAction(marker, actionId);
        }

        /// <summary>Tells the panes of an action the engine has just run and recorded.</summary>
        internal void OnActionRecorded(int actionId)
        {
            Notify(UPDATE_ADDED, actionId);
        }
    }
}
