/*
 * Connects the managed frame to the native engine frame through small native blocks, each holding
 * a GC handle of a managed callback object. The constructor creates the native frame and the frame
 * and automation site blocks, links them and registers the frame site with its callback entries,
 * then builds the managed helpers. SetEqEditSite swaps the formula bar's edit site and releases
 * the previous block first. DisposeManaged undoes all of this, detaching and freeing every site
 * block before the native frame itself is destroyed.
 */
using BrineVo;
using System;
using System.Runtime.InteropServices;

namespace HclAppModule
{
public partial class HclFrameProxy
{
    /// <summary>
    /// Native block that holds the handle of the automation site; DisposeManaged releases that
    /// handle and frees the block.
    /// </summary>
    unsafe NativeRefHandle * m_AutomationSite;

    /// <summary>
    /// Creates the native frame of the application with its workbook, and the native sites
    /// through which the engine calls back into the managed frame: each site keeps a handle of
    /// its managed counterpart, the frame site keeps the automation site at +8, and the native
    /// frame gets the frame site with the entry points it calls. The document, marker and
    /// helpers wrap the new native frame.
    /// </summary>
    unsafe public HclFrameProxy(IHclFrameSiteCli site, IFrameAutomationSiteCli automationSite)
    {
        m_Site = site;
        m_Native = Module1.HclCreateFrame(Module1.HclGetApp());

        // When this allocation returns null, no handle is taken and the frame site is never
        // registered.
        HclFrameSiteProxy * nativeSite = (HclFrameSiteProxy *)Module1.@new((uint)sizeof(HclFrameSiteProxy));
        if (nativeSite != null)
            nativeSite->site = ((IntPtr)GCHandle.Alloc(site)).ToInt32();
        m_NativeSite = nativeSite;

        NativeRefHandle * nativeAutomationSite = (NativeRefHandle *)Module1.@new((uint)sizeof(NativeRefHandle));
        if (nativeAutomationSite != null)
            nativeAutomationSite->handle = ((IntPtr)GCHandle.Alloc(automationSite)).ToInt32();
        m_AutomationSite = nativeAutomationSite;

        if (nativeSite != null)
        {
            // The frame site stores the automation block's address, so the native side reaches the
            // automation site through the frame site.
            nativeSite->automation = (int)nativeAutomationSite;
            // Registration needs both a native frame and a managed site; without them the engine
            // gets no frame site and no entry points.
            if (m_Native != null && site != null)
            {
                Module1.HclSetFrameSite(m_Native, nativeSite);
                Module1.HclSetFrameSiteEntries(m_Native,
                    (delegate*<HclFrameSiteProxy*, int, bool>)&Module1.CloseFrame2,
                    (delegate*<HclFrameSiteProxy*, ushort**, uint*, int*, ushort*, ushort*, ushort*, bool>)&Module1.GetSaveAsFilename2,
                    (delegate*<HclFrameSiteProxy*, void>)&Module1.UpdateCaption2,
                    (delegate*<HclFrameSiteProxy*, ushort*, void>)&Module1.SetStatusBarText2);
            }
        }

        m_Doc = new HclDocProxy(this);
        m_Marker = new HclMarker(m_Doc);
        m_UIImageManager = new UIImageManager(this);
        m_UIHelper = new UIHelper(this);
        m_TranslateManager = new TranslateManager(this);
    }

    /// <summary>
    /// Sets the formula bar's edit box as the site the engine edits cell text through.
    /// </summary>
    unsafe public void SetEqEditSite(IHclEqEditSiteCli eqEditSite)
    {
        // The old block is first detached from the native frame, and only then is its handle
        // released and the block freed.
        if (m_NativeEqEditSite != null)
        {
            if (m_Native != null)
                Module1.HclSetEqEditSite(m_Native, null);
            Module1.FreeEqEditHandle((NativeSlotHandle *)((byte *)m_NativeEqEditSite + 4));
            Module1.delete(m_NativeEqEditSite, (uint)sizeof(HclEqEditSiteProxy));
            m_NativeEqEditSite = null;
        }
        // A null site only clears the old one, which is how DisposeManaged uses it.
        m_EqEditSite = eqEditSite;
        if (eqEditSite == null)
            return;
        HclEqEditSiteProxy * nativeSite = (HclEqEditSiteProxy *)Module1.@new((uint)sizeof(HclEqEditSiteProxy));
        if (nativeSite != null)
            nativeSite->site = ((IntPtr)GCHandle.Alloc(eqEditSite)).ToInt32();
        m_NativeEqEditSite = nativeSite;
        if (m_Native != null && nativeSite != null)
            Module1.HclSetEqEditSite(m_Native, nativeSite);
    }

    /// <summary>
    /// Helpers go first and the marker before the document it wraps; the native frame goes last.
    /// </summary>
    unsafe void DisposeManaged()
    {
        if (m_TranslateManager != null)
        {
            m_TranslateManager.Dispose();
            m_TranslateManager = null;
        }
        if (m_UIHelper != null)
        {
            m_UIHelper.Dispose();
            m_UIHelper = null;
        }
        if (m_UIImageManager != null)
        {
            m_UIImageManager.Dispose();
            m_UIImageManager = null;
        }
        if (m_Marker != null)
        {
            m_Marker.Dispose();
            m_Marker = null;
        }
        if (m_Doc != null)
        {
            m_Doc.Dispose();
            m_Doc = null;
        }
        // Releases the edit site block before the frame site, while the native frame still exists
        // to be detached from.
        SetEqEditSite(null);
        if (m_NativeSite != null)
        {
            // The frame is told to drop the site before the site's handle and block are freed.
            if (m_Native != null)
                Module1.HclSetFrameSite(m_Native, null);
            Module1.FreeFrameSiteHandle((NativeIntHandle *)((byte *)m_NativeSite + 4));
            Module1.delete(m_NativeSite, (uint)sizeof(HclFrameSiteProxy));
            m_NativeSite = null;
        }
        if (m_AutomationSite != null)
        {
            Module1.FreeFrameAutomationHandle(m_AutomationSite);
            Module1.delete(m_AutomationSite, (uint)sizeof(NativeRefHandle));
            m_AutomationSite = null;
        }
        if (m_Native != null)
        {
            // Destroyed only after every site block has been detached and freed.
            Module1.HclDestroyFrame(m_Native);
            m_Native = null;
        }
        m_Site = null;
    }
}
}
