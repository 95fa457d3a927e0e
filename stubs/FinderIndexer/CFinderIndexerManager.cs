// Stand-in for the native document indexer object (CFinderIndexerManager) that TalretecFinder's
// TalretecFinderManagerProxy creates and calls. Its memory holds the key of its plain state
// (FinderIndexState): the index, the indexing thread and the last search's results.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FinderIndexer
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CFinderIndexerManager
    {
        static readonly Dictionary<int, FinderIndexState> s_States = new Dictionary<int, FinderIndexState>();
        static int s_NextId;

        int m_Id;

        FinderIndexState State
        {
            get
            {
                lock (s_States)
                    return s_States[m_Id];
            }
        }

        static string Text(ushort* p) => p == null ? null : new string((char*)p);

        public static CFinderIndexerManager* Create()
        {
            var native = (CFinderIndexerManager*)Marshal.AllocHGlobal(sizeof(CFinderIndexerManager));
            lock (s_States)
            {
                native->m_Id = ++s_NextId;
                s_States.Add(native->m_Id, new FinderIndexState());
            }
            return native;
        }

        public static void Destroy(CFinderIndexerManager* native)
        {
            if (native == null)
                return;
            native->Close();
            lock (s_States)
                s_States.Remove(native->m_Id);
            Marshal.FreeHGlobal((IntPtr)native);
        }

        public void SetOfficeFrameworkSite(void* site) { State.FrameworkSite = (IntPtr)site; }

        /// <summary>The indexer's own libraries are part of this stand-in, so they are always there.</summary>
        public bool InitIndexer() => true;

        public bool CheckUserFolder() => State.CheckUserFolder();

        public bool InitIndexSearch() => State.Load();

        public bool FlushIndexSearch() => State.Flush();

        public bool StartIndexThread(ushort** folders, int count, IntPtr hwnd)
        {
            var list = new string[count];
            for (int i = 0; i < count; i++)
                list[i] = Text(folders[i]);
            return State.StartIndexing(list, hwnd);
        }

        public bool IsIndexingState() => State.IsIndexing;

        public void StopIndexThread() { State.StopIndexing(); }

        /// <summary>A copy of the folder being indexed, which the caller frees; null when none is.</summary>
        public ushort* GetIndexingPath()
        {
            string path = State.IndexingPath;
            return path == null ? null : (ushort*)Marshal.StringToHGlobalUni(path);
        }

        public bool IsIndexedFolder(ushort* folder) => State.IsIndexedFolder(Text(folder));

        public void Search(ushort* keyword, int tab, IntPtr hwnd) { State.Search(Text(keyword), tab, hwnd); }

        public bool IsResultThreadStateOn() => State.IsResultThreadOn;

        public int GetResultCount(int list) => State.GetResultCount(list);

        public bool GetResultItem(int list, int index, FinderResultItem* item) => State.GetResultItem(list, index, item);

        public ushort* GetPreviewData(int list, int index) => State.GetPreview(list, index);

        public void Close() { State.Close(); }
    }
}
