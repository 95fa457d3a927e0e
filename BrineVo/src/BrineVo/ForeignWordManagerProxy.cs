/*
 * Wraps the native foreign-word manager, taken from its shared instance at construction and
 * deleted by NativeDispose on an explicit Dispose. Open loads the native data and Close unloads
 * it. IsValidSearch treats a flat list of result strings as whole records of field-size entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TalretecOfficeUtil.Orthography;

namespace BrineVo
{
    public partial class ForeignWordManagerProxy : IDisposable
    {
        unsafe ForeignWordManager* m_Native;

        public unsafe ForeignWordManagerProxy()
        {
            m_Native = ForeignWordManager.GetInstance();
        }

        /// <summary>
        /// Clears m_Native after deleting, so a repeated call does nothing.
        /// </summary>
        unsafe void NativeDispose()
        {
            if (m_Native != null)
            {
                ForeignWordManager* native = m_Native;
                ForeignWordManager.Delete(native);
                m_Native = null;
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Open()
        {
            return m_Native->Load(0);
        }

        public unsafe void Close()
        {
            m_Native->Unload();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsOpened()
        {
            return m_Native->IsLoaded();
        }

        public unsafe int GetCurCount()
        {
            return (int)m_Native->GetMaxCount();
        }

        public unsafe List<string> GetSearchResult(string keyword)
        {
            return GetSearchResult(keyword, 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsValidSearch(List<string> searchResultSectors)
        {
            // The result is valid only when the list is non-null, the field size is at least 1,
            // and the count is a whole multiple of the field size; with a field size of 3, 6
            // entries pass and 7 fail. A zero field size returns false before the modulo, which
            // avoids division by zero.
            int fieldSize = (int)m_Native->GetFieldSize();

            if (searchResultSectors != null && fieldSize >= 1)
            {
                return (searchResultSectors.Count % fieldSize == 0) ? true : false;
            }

            return false;
        }

        public unsafe int GetSectorSize()
        {
            return (int)m_Native->GetFieldSize();
        }
        public unsafe void ResetDelimiter()
        {
            m_Native->ResetDelimiter();
        }



        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Native deletion happens only on the explicit path; when disposing is false, nothing
            // is freed.
            if (disposing)
            {
                NativeDispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
