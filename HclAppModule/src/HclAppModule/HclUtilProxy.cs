using System;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// Engine services without a frame: the file dialog filters and the file type a filter
    /// stands for, and the range picker the formula bar relays keys to.
    /// </summary>
    public static class HclUtilProxy
    {
        static unsafe string Take(ushort* text)
        {
            if (text == null)
                return null;
            string result = Marshal.PtrToStringUni((IntPtr)text);
            Module1.HclFreeString(text);
            return result;
        }

        public static unsafe string GetOpenFilter()
        {
            return Take(Module1.HclGetFileFilter(false, false));
        }

        public static unsafe string GetSaveFilter()
        {
            return Take(Module1.HclGetFileFilter(true, false));
        }

        /// <summary>The file type (HclFileType) of the save filter at the one-based index.</summary>
        public static int GetSaveFileType(int filterIndex)
        {
            return Module1.HclGetSaveFileType(filterIndex, false);
        }

        /// <summary>The filter of the cloud document dialogs, for opening or for saving.</summary>
        public static unsafe string GetDramezaDocsFileFilter(bool open)
        {
            return Take(Module1.HclGetFileFilter(!open, true));
        }

        public static int GetDramezaDocsSaveFileType(int filterIndex)
        {
            return Module1.HclGetSaveFileType(filterIndex, true);
        }

        /// <summary>Whether another sheet may be activated now (not while a range is being picked).</summary>
        public static unsafe bool IsChangeActiveSheet()
        {
            return !Module1.HclIsRangePickerRunning(Module1.HclGetApp());
        }

        public static unsafe void ClearPickRange()
        {
            Module1.HclClearPickRange(Module1.HclGetApp());
        }

        public static unsafe void EndPickRange()
        {
            Module1.HclEndPickRange(Module1.HclGetApp());
        }

        /// <summary>Hands a key to the running range picker; false when none takes it.</summary>
        public static unsafe bool RelayKeyDownRangePicker(int virtualKey)
        {
            return Module1.HclRelayKeyDownRangePicker(Module1.HclGetApp(), virtualKey);
        }
    }
}
