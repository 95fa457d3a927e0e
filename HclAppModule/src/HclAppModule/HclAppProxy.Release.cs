using System;

namespace HclAppModule
{
public partial class HclAppProxy
{
    /// <summary>
    /// Frees what this proxy allocated: the native sites it created and the clipboard site list.
    /// The native application belongs to the module and stays.
    /// </summary>
    unsafe void DisposeManaged()
    {
        if (m_ClipboardSites != null)
        {
            Module1.cmu(*(void **)m_ClipboardSites);
            Module1.delete(m_ClipboardSites, 12u);
            m_ClipboardSites = null;
        }
        if (m_Site != null)
        {
            if (m_Native != null)
                m_Native->SetSite(null);
            Module1.FreeSiteHandle((NativeCopyHandle *)((byte *)m_Site + 4));
            Module1.delete(m_Site, (uint)sizeof(HclAppSiteProxy));
            m_Site = null;
        }
        m_Native = null;
    }
}
}
