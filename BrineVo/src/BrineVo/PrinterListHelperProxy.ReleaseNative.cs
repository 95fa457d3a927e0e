/*
 * Tears down the native printer-list helper and drops the site reference.
 */
namespace BrineVo
{
    public partial class PrinterListHelperProxy
    {
        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.PrinterListHelper* helper = m_Native;
            if (helper != null)
            {
                // Destruct runs first, then the block is freed with the structure's size.
                NativeMethods.PrinterListHelper_Destruct(helper);
                NativeMethods.delete(helper, (uint)sizeof(TalretecOfficeUtil.PrinterListHelper));
                m_Native = null;
            }
            // The site is cleared even when no native helper exists.
            m_Site = null;
        }
    }
}
