using BrineVo;
using FinderIndexer;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TalretecFinder.AppModule
{
    /// <summary>
    /// Wraps the native document indexer: its setup, the indexing thread over the chosen folders,
    /// the search and its four result lists (total, documents, files, folders) and the preview.
    /// Every call degrades to a neutral result (false, empty, null) once the native object is gone.
    /// </summary>
    public class TalretecFinderManagerProxy : IDisposable
    {
        public unsafe TalretecFinderManagerProxy(IOfficeFrameworkSiteCli officeFrameworkSite)
        {
            this.m_Native = CFinderIndexerManager.Create();
            // The framework site is handed to the native indexer for its messages; without one the
            // indexer runs silent.
            if (officeFrameworkSite != null)
            {
                this.m_OfficeFrameworkSite = SiteCreator.CreateOfficeFrameworkSite(officeFrameworkSite);
                this.m_Native->SetOfficeFrameworkSite(this.m_OfficeFrameworkSite.ToPointer());
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InitIndexerManager()
        {
            CFinderIndexerManager* native = this.m_Native;
            return native != null && native->InitIndexer();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckUserFolder()
        {
            CFinderIndexerManager* native = this.m_Native;
            return native != null && native->CheckUserFolder();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InitIndexSearch()
        {
            CFinderIndexerManager* native = this.m_Native;
            return native != null && native->InitIndexSearch();
        }

        /// <summary>
        /// Empties the whole index (a new version of the program reads none of the old one).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FlushIndexSearch()
        {
            CFinderIndexerManager* native = this.m_Native;
            return native != null && native->FlushIndexSearch();
        }

        /// <summary>
        /// Empties the index before it is built again; false while an indexing thread still runs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FlushForReIndex()
        {
            CFinderIndexerManager* native = this.m_Native;
            return native != null && !native->IsIndexingState() && native->FlushIndexSearch();
        }

        /// <summary>
        /// Starts indexing the folders on the native thread, which posts Def.WM_PROGRESS_RANGE_SET,
        /// WM_CURPATH_CHANGED, WM_PROGRESS_CHANGED and WM_INDEXING_COMPLETED to the window.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartIndexThread(List<string> folderDirList, [MarshalAs(UnmanagedType.SysInt)] IntPtr hwnd)
        {
            CFinderIndexerManager* native = this.m_Native;
            if (native == null || folderDirList == null)
                return false;

            // The folder names are copied into native strings for the call and freed after it.
            IntPtr[] folders = new IntPtr[folderDirList.Count];
            try
            {
                for (int i = 0; i < folders.Length; i++)
                    folders[i] = Marshal.StringToHGlobalUni(folderDirList[i]);
                fixed (IntPtr* p = folders)
                {
                    return native->StartIndexThread((ushort**)p, folders.Length, hwnd);
                }
            }
            finally
            {
                foreach (IntPtr folder in folders)
                    Marshal.FreeHGlobal(folder);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsIndexingState()
        {
            CFinderIndexerManager* native = this.m_Native;
            return native != null && native->IsIndexingState();
        }

        /// <summary>
        /// Asks the indexing thread to stop and waits for it; the index keeps what it held before.
        /// </summary>
        public unsafe void StopIndexThread()
        {
            CFinderIndexerManager* native = this.m_Native;
            if (native != null)
                native->StopIndexThread();
        }

        /// <summary>
        /// The folder the indexing thread is in; null when it indexes none.
        /// </summary>
        public unsafe string GetIndexingPath()
        {
            CFinderIndexerManager* native = this.m_Native;
            if (native == null)
                return null;
            ushort* path = native->GetIndexingPath();
            if (path == null)
                return null;
            string result = new string((char*)path);
            Marshal.FreeHGlobal((IntPtr)path);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsIndexedFolder(string folderDir)
        {
            CFinderIndexerManager* native = this.m_Native;
            if (native == null || string.IsNullOrEmpty(folderDir))
                return false;
            fixed (char* p = folderDir)
            {
                return native->IsIndexedFolder((ushort*)p);
            }
        }

        /// <summary>
        /// Searches the index on the native result thread, which posts Def.WM_COUNTRESULT_COMPLETED
        /// to the window when the lists are full.
        /// </summary>
        public unsafe void Search(string searchWord, int tabType, [MarshalAs(UnmanagedType.SysInt)] IntPtr hwnd)
        {
            CFinderIndexerManager* native = this.m_Native;
            if (native == null)
                return;
            fixed (char* p = searchWord)
            {
                native->Search((ushort*)p, tabType, hwnd);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsResultThreadStateOn()
        {
            CFinderIndexerManager* native = this.m_Native;
            return native != null && native->IsResultThreadStateOn();
        }

        /// <summary>
        /// Appends the results of one list (0 total, 1 documents, 2 files, 3 folders) to the
        /// parallel lists: index i of each describes the same result. A missing text stays null.
        /// </summary>
        public unsafe void GetResultList(int tabType, List<string> nameList, List<string> sizeList, List<string> formatList,
            List<string> authorList, List<string> tooltipList, List<string> pathList, List<string> modifiedDateList,
            List<nint> imgHBitmapList)
        {
            CFinderIndexerManager* native = this.m_Native;
            if (native == null)
                return;

            int count = native->GetResultCount(tabType);
            for (int i = 0; i < count; i++)
            {
                FinderResultItem item = default(FinderResultItem);
                if (!native->GetResultItem(tabType, i, &item))
                    continue;
                nameList.Add(ToString(item.name));
                sizeList.Add(ToString(item.size));
                formatList.Add(ToString(item.format));
                authorList.Add(ToString(item.author));
                tooltipList.Add(ToString(item.tooltip));
                pathList.Add(ToString(item.path));
                modifiedDateList.Add(ToString(item.modifiedDate));
                imgHBitmapList.Add(item.hBitmap);
            }
        }

        /// <summary>
        /// The text of the index-th result of a list, as the list was filled; null when there is
        /// no such result.
        /// </summary>
        public unsafe string GetPreviewData(int tabType, int index)
        {
            CFinderIndexerManager* native = this.m_Native;
            if (native == null)
                return null;
            return ToString(native->GetPreviewData(tabType, index));
        }

        /// <summary>
        /// Stops the indexing and result threads and frees the last results; the proxy stays
        /// usable until it is disposed.
        /// </summary>
        public unsafe void Close()
        {
            CFinderIndexerManager* native = this.m_Native;
            if (native != null)
                native->Close();
        }

        private static unsafe string ToString(ushort* text)
        {
            return text == null ? null : new string((char*)text);
        }

        private unsafe void ReleaseNativeResources()
        {
            CFinderIndexerManager* native = this.m_Native;
            if (native != null)
            {
                CFinderIndexerManager.Destroy(native);
                this.m_Native = null;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            this.ReleaseNativeResources();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~TalretecFinderManagerProxy()
        {
            this.Dispose(false);
        }

        private unsafe CFinderIndexerManager* m_Native;

        private IntPtr m_OfficeFrameworkSite;
    }
}
