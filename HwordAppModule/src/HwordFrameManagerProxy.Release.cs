using HWPVwMgr;

namespace HwordAppModule
{
    public partial class HwordFrameManagerProxy
    {
        /// <summary>
        /// Drops the managed site and frees the native site and frame manager, once.
        /// </summary>
        private unsafe void ReleaseStrongReference()
        {
            m_Site = null;
            if (m_NativeSite != null)
            {
                HwordAppModuleApi.NativeHeap.Delete(m_NativeSite);
                m_NativeSite = null;
            }
            if (m_Native != null)
            {
                HwordAppModuleApi.NativeHeap.Delete(m_Native);
                m_Native = null;
            }
        }
    }
}
