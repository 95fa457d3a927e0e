/*
 * Forwards printer-list operations from managed callers to a native helper held in m_Native. Every
 * method first checks that pointer and, when it is null, skips the native call and returns a fixed
 * fallback instead: false, 0, -1, the enum default or IntPtr.Zero, depending on the method.
 * Dispose and the finalizer both route to ReleaseNative, and GC.SuppressFinalize after an explicit
 * Dispose keeps the finalizer from calling it again.
 */
using System;

namespace BrineVo
{
    public partial class PrinterListHelperProxy : IDisposable
    {
        private static int _MAX_PRTNAME_LENGTH = 256;

        private unsafe PrinterListHelperSiteProxy* m_Site;
        private unsafe TalretecOfficeUtil.PrinterListHelper* m_Native;

        ~PrinterListHelperProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// The window handle is passed on as a raw HWND pointer; with no native helper the call is
        /// skipped.
        /// </summary>
        public unsafe void Init(IntPtr window)
        {
            if (m_Native != null)
            {
                NativeMethods.PrinterListHelper_Init(m_Native, (HWND__*)window.ToPointer(), 1);
            }
        }

        public unsafe void RunAddPrintWizard()
        {
            // Copying m_Native into a local lets the null check and the call use the same pointer
            // value; each method below follows this pattern.
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                NativeMethods.PrinterListHelper_RunAddPrintWizard(helper);
            }
        }

        public unsafe bool ExecuteContextMenu(int index, int ctrlId)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper == null)
            {
                return false;
            }
            return NativeMethods.PrinterListHelper_ExecuteContextMenu(helper, index, ctrlId);
        }

        public unsafe PrinterType GetPrinterType(int index)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper == null)
            {
                // With no helper the enum's default, its zero value, comes back, so callers cannot
                // tell it apart from a real type whose value is 0.
                return default(PrinterType);
            }
            return (PrinterType)NativeMethods.PrinterListHelper_GetPrinterType(helper, index);
        }

        public unsafe IntPtr CreateSystemPrinterMenu(int index)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper == null)
            {
                // IntPtr.Zero is returned when there is no helper; otherwise the native menu
                // pointer is wrapped unchanged.
                return IntPtr.Zero;
            }
            return new IntPtr(NativeMethods.PrinterListHelper_CreateSystemPrinterMenu(helper, index));
        }

        public unsafe int GetVirtualIndex(int index)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper == null)
            {
                // -1 marks a missing helper, so callers should check for it before using the
                // result as an index.
                return -1;
            }
            return NativeMethods.PrinterListHelper_GetVirtualIndex(helper, index);
        }

        public unsafe void Refresh(int index)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                NativeMethods.PrinterListHelper_Refresh(helper, index);
            }
        }

        public unsafe void DeleteVirtualPrinter(int index, bool show)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                NativeMethods.PrinterListHelper_DeleteVirtualPrinter(helper, index, show);
            }
        }

        public unsafe void SetDMDefaultSource(int target, int defaultSource, int old)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                // defaultSource and old are narrowed to short; in the default unchecked context a
                // value such as 40000 wraps to -25536.
                NativeMethods.PrinterListHelper_SetDMDefaultSource(helper, target, (short)defaultSource, (short)old);
            }
        }

        public unsafe bool IsHaveVirtualPrinter(int index)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper == null)
            {
                return false;
            }
            // Any nonzero native result counts as true; for example, 2 gives true.
            return NativeMethods.PrinterListHelper_IsHaveVirtualPrinter(helper, index) != 0;
        }

        public unsafe void ClearVirtualPrinterPLCInfo()
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                NativeMethods.PrinterListHelper_ClearVirtualPrinterPLCInfo(helper);
            }
        }

        public unsafe int GetVirtualPrinterCount()
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper == null)
            {
                // The fallback here is 0, but GetRealPrinterCount uses -1, so a missing helper
                // looks the same as having no virtual printers.
                return 0;
            }
            return NativeMethods.PrinterListHelper_GetVirtualPrinterCount(helper);
        }

        public unsafe void SetVirtualPrinterCount(int count)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                NativeMethods.PrinterListHelper_SetVirtualPrinterCount(helper, count);
            }
        }

        public unsafe int GetRealPrinterCount()
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper == null)
            {
                // -1 separates a missing helper from a genuine count of zero real printers.
                return -1;
            }
            return NativeMethods.PrinterListHelper_GetRealPrinterCount(helper);
        }

        public unsafe void ClearOrderedNativeNameList()
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                NativeMethods.PrinterListHelper_ClearOrderedNativeNameList(helper);
            }
        }

        public unsafe void SetOrderedPrinterType(int index, PrinterType type)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                // The enum is passed as its unsigned numeric value.
                NativeMethods.PrinterListHelper_SetOrderedPrinterType(helper, index, (uint)type);
            }
        }

        public unsafe void SetLoaded(bool load)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                // The bool is flattened to 1 or 0 for the native int parameter.
                NativeMethods.PrinterListHelper_SetLoaded(helper, load ? 1 : 0);
            }
        }

        public unsafe void InitList(int index)
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                NativeMethods.PrinterListHelper_InitList(helper, index);
            }
        }

        public unsafe void InitPLCInfo()
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                NativeMethods.PrinterListHelper_InitPLCInfo(helper);
            }
        }

        /// <summary>
        /// disposing is not consulted, so the same release runs from Dispose and from the
        /// finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
