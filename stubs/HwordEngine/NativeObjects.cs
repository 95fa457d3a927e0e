// Stand-in for the native objects of the Hword engine (app, frame, document, view, marker, status
// manager, frame manager and the managed-site cells): each native struct holds the index of its
// plain state in the process-wide table of TalretecOfficeUtil.NativeState, as a native object holds
// its members.
using TalretecOfficeUtil;

namespace HwordAppModuleApi
{
    /// <summary>The engine's allocation of a native struct with state, as the HwordAppModule wrapper calls it.</summary>
    public static unsafe class NativeHeap
    {
        public static T* New<T>(object state) where T : unmanaged => NativeState.New<T>(state);

        /// <summary>Frees the struct and drops its state.</summary>
        public static void Delete(void* p) => NativeState.Free(p);
    }
}

/// <summary>The native application object.</summary>
public struct CHwordApp { public int cell; }
/// <summary>The native frame object.</summary>
public struct CHwordFrame { public int cell; }
/// <summary>The native document object.</summary>
public struct CHwordDoc { public int cell; }
/// <summary>The native view of a document inside a frame.</summary>
public struct CHwordFrameAppView { public int cell; }
/// <summary>The native marker (caret and selection) of a view.</summary>
public struct CHwordMarker { public int cell; }
/// <summary>The native status manager of a marker.</summary>
public struct IHwordStatusManager { public int cell; }
/// <summary>The native document-properties handler of a status manager.</summary>
public struct IHwordDocPropertiesSetHandler { public int cell; }
public struct IHwordDrawShapeHandler { public int cell; }
public struct IHwordCharShapeHandler { public int cell; }
public struct IHwordParaShapeHandler { public int cell; }
public struct IHwordTableShapeHandler { public int cell; }
public struct IHwordFlagHandler { public int cell; }
/// <summary>The native image manager of the UI.</summary>
public struct CHwordUIImageManager { public int cell; }
/// <summary>The native translate manager.</summary>
public struct CHwordTranslateManager { public int cell; }
/// <summary>The cell through which the engine calls a frame view's managed site.</summary>
public struct HwordFrameViewSiteProxy
{
    public int cell;
    public void Dispose() { }
}

namespace HWPVwMgr
{
    /// <summary>The native frame manager.</summary>
    public struct HwordFrameManager { public int cell; }
    /// <summary>The cell through which the engine calls the frame manager's managed site.</summary>
    public struct HwordFrameManagerSiteProxy { public int cell; }
}
