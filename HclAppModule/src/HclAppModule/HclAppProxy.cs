/*
 * Wraps the native application object returned by Module1.HclGetApp and forwards managed calls to
 * it through raw pointers. The constructor obtains that object and allocates the clipboard site
 * vector. CreateInstance turns each managed site interface into a native site through SiteCreator
 * and stores the pointers, and InitInstance later passes those stored pointers to native code, so
 * CreateInstance must run first. CreateInstance, InitInstance, RegisterClassObjects,
 * RegisterDocObject and RegisterServer call through m_Native without a null check, so callers
 * should confirm IsValidNativeInstance first; the other forwarding methods skip the call when it
 * is null.
 */
using BrineVo;
using TalretecOfficeUtil;
using System;

// Framework API
using System.Windows;
using Talretec.Shape;
using Talretec.Shape.UI;
using Talretec.Shape.Editor;
using Talretec.Shape.Table;
using Talretec.Shape.Chart;
using Talretec.Shape.Diagram;

namespace HclAppModule
{
public partial class HclAppProxy : IDisposable
{
    /// <summary>
    /// Native application object, fetched once in the constructor; every forwarding method goes
    /// through it.
    /// </summary>
    unsafe CHclApp * m_Native;
    unsafe HclAppSiteProxy * m_Site;

    /// <summary>
    /// Native site pointers filled in by CreateInstance; they stay null until it runs.
    /// </summary>
    unsafe IOfficeFrameworkSite * m_OfficeFrameworkSite;
    unsafe IShapeEngineResSite * m_ShapeEngineResSite;
    unsafe IUIEngineResSite * m_UIEngineResSite;
    unsafe IEditorResSite * m_EditorResSite;
    unsafe ITableResSite * m_TableResSite;
    unsafe IChartResSite * m_ChartResSite;
    unsafe IDiagramEngineResSite * m_DiagramEngineResSite;

    /// <summary>
    /// Allocated in the constructor and stays null if the native allocation returned null.
    /// </summary>
    unsafe SiteVector * m_ClipboardSites;
    unsafe IDlgManagerSite * m_DlgManagerSite;

    // +++ +++ +++
    unsafe public HclAppProxy()
    {
        m_Native = null;
        m_Site = null;

        m_Native = Module1.HclGetApp();

        // The block is default-initialised only when the allocation succeeded, but the pointer is
        // stored either way.
        SiteVector * sites = (SiteVector *)Module1.@new(12u);
        if (sites != null)
            *sites = default(SiteVector);
        m_ClipboardSites = sites;
    }

    #region Dispose Pattern..

    /// <summary>
    /// Both branches run DisposeManaged, so a finalizer-driven call and an explicit Dispose release
    /// the same things.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            DisposeManaged();
        else
        {
            DisposeManaged();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
    // --- --- ---


    unsafe public void CreateInstance(IOfficeFrameworkSiteCli officeFrameworkSite, IShapeEngineResSiteCli shapeEngineResSite, IUIEngineResSiteCli uiEngineResSite, IEditorResSiteCli editorResSite, ITableResSiteCli tableResSite, IChartResSiteCli chartResSite, IDiagramEngineResSiteCli diagramEngineResSite)
    {
        // Each managed site becomes a native site handle, which ToPointer converts and the code
        // casts to the matching native interface type.
        var nativeOfficeFrameworkSite = SiteCreator.CreateOfficeFrameworkSite(officeFrameworkSite);
        m_OfficeFrameworkSite = (IOfficeFrameworkSite *)nativeOfficeFrameworkSite.ToPointer();

        var nativeShapeEngineResSite = SiteCreator.CreateShapeEngineResSite(shapeEngineResSite);
        m_ShapeEngineResSite = (IShapeEngineResSite *)nativeShapeEngineResSite.ToPointer();

        var nativeUIEngineResSite = SiteCreator.CreateUIEngineResSite(uiEngineResSite);
        m_UIEngineResSite = (IUIEngineResSite *)nativeUIEngineResSite.ToPointer();

        var nativeEditorResSite = SiteCreator.CreateEditorResSite(editorResSite);
        m_EditorResSite = (IEditorResSite *)nativeEditorResSite.ToPointer();

        // The table site is the only one built with the framework site as a second argument, so
        // the framework site must be created before it.
        var nativeTableResSite = SiteCreator.CreateTableResSite(tableResSite, nativeOfficeFrameworkSite);
        m_TableResSite = (ITableResSite *)nativeTableResSite.ToPointer();

        var nativeChartResSite = SiteCreator.CreateChartResSite(chartResSite);
        m_ChartResSite = (IChartResSite *)nativeChartResSite.ToPointer();

        var nativeDiagramEngineResSite = SiteCreator.CreateDiagramEngineResSite(diagramEngineResSite);
        m_DiagramEngineResSite = (IDiagramEngineResSite *)nativeDiagramEngineResSite.ToPointer();

        // Only the framework site goes to the native app here; the six resource sites are passed
        // later by InitInstance.
        m_Native->SetOfficeFrameworkSite(m_OfficeFrameworkSite);
    }

    unsafe public void InitInstance(bool embedded, bool automated, int automationMode)
    {
        // Passes the module instance from Module1.GetHclAppInstance plus the six resource site
        // pointers stored by CreateInstance, which are still null if CreateInstance has not run.
        m_Native->InitInstance(embedded, automated, automationMode, Module1.GetHclAppInstance(), m_ShapeEngineResSite, m_UIEngineResSite, m_EditorResSite, m_TableResSite, m_ChartResSite, m_DiagramEngineResSite);
    }

    unsafe public void DelayInitialize()
    {
        if (m_Native != null)
            m_Native->DelayInitializeInstance();
    }

    unsafe public void RegisterClassObjects()
    {
        // Suspend runs only when the registration result is non-negative.
        if (m_Native->RegisterClassObjects(4u, 0u) >= 0)
            m_Native->Suspend(1);
    }
    unsafe public void RegisterDocObject()
    {
        m_Native->RegisterDocObject();
    }
    unsafe public bool RegisterServer(bool bRegister)
    {
        // The flag goes to native code as a char of 1 or 0, and any non-zero result maps to true.
        return m_Native->RegisterServer((char)(bRegister ? 1 : 0)) != 0;
    }

    unsafe public bool IsValidNativeInstance()
    {
        return m_Native != null;
    }

    unsafe public bool RegisterDRMModule()
    {
        // Returns false without calling native code when no native app exists.
        return m_Native != null && (m_Native->RegisterDRMModule() != 0);
    }

    unsafe public void ClearMemory()
    {
        if (m_Native != null)
            m_Native->DestoryMemory();
    }

    unsafe public void SetViewerMode(bool viewer)
    {
        if (m_Native != null)
            m_Native->SetViewerMode(viewer);
    }
}
}
