/*
 * Wraps a native draw-template manager that is created lazily: GetNative allocates and constructs
 * it on first use and caches the pointer, while the constructor only allocates a zeroed item
 * buffer. Download path, section name and category type are plain fields set through setters, and
 * IsDownloadedItem compares a section name with the stored one. Dispose and the finalizer both run
 * ReleaseNative, and Dispose suppresses finalization so the finalizer does not repeat it.
 */
using std;
using System;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	// CHwpDrawTemplateMgr의 Wrapping Class
	public partial class HwpDrawTemplateMgr : IDisposable
	{
        unsafe private CHwpDrawTemplateMgr* m_Native;

        unsafe private std.ItemBuffer* m_DownloadedItems;

        private string m_DownloadPath;
        private string m_DownloadSectionName;
        private int m_DownloadCategoryType;

        /// <summary>
        /// Static, so these two pointers are shared by every instance rather than held by one.
        /// </summary>
        unsafe public static ushort* g_PVStreamName;
        unsafe public static ushort* g_PVImageStreamName;

        unsafe public HwpDrawTemplateMgr()
		{
			m_Native = null;
            // The 12-byte block is cleared as three ints before use; if the allocation returns
            // null, m_DownloadedItems stays null.
            std.ItemBuffer* pItems = (std.ItemBuffer*)HwpEngine.OperatorNew(12);
            if (pItems != null)
            {
                int* pFields = (int*)pItems;
                pFields[0] = 0;
                pFields[1] = 0;
                pFields[2] = 0;
            }
            m_DownloadedItems = pItems;
            m_DownloadPath = null;
            m_DownloadSectionName = null;
            m_DownloadCategoryType = 0;
        }

        ~HwpDrawTemplateMgr()
        {
            Dispose(false);
        }

        public void SetDownloadPath(string path)
        {
            m_DownloadPath = path;
        }

        public void SetDownloadSectionName(string sectionName)
        {
            m_DownloadSectionName = sectionName;
        }

        public void SetDownloadCategoryType(int categoryType)
        {
            m_DownloadCategoryType = categoryType;
        }

        unsafe private CHwpDrawTemplateMgr* GetNative()
        {
            if (m_Native == null)
            {
                // If ConstructDrawTemplateMgr throws, constructed stays false and the finally
                // block frees the raw block with the same size; the exception propagates and
                // m_Native stays null, so the next call tries again. A null allocation also leaves
                // m_Native null.
                CHwpDrawTemplateMgr* pMgr = (CHwpDrawTemplateMgr*)HwpEngine.OperatorNew(3880);
                CHwpDrawTemplateMgr* pResult = null;
                bool constructed = false;
                try
                {
                    if (pMgr != null)
                        pResult = HwpEngine.ConstructDrawTemplateMgr(pMgr);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        HwpEngine.OperatorDelete(pMgr, 3880);
                }
                m_Native = pResult;
            }

            return m_Native;
        }

        unsafe private bool IsDownloadedItem(string sectionName)
        {
            // Exact, case-sensitive match: with "Basic" stored, "Basic" gives true while "basic"
            // or null gives false, and nothing matches before SetDownloadSectionName is called.
            if (m_DownloadSectionName != null && sectionName != null && m_DownloadSectionName == sectionName)
            {
                return true;
            }

            return false;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(Boolean disposing)
        {
            if (true == disposing)
            {
                ReleaseNative();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
