// Stand-in for the native objects of the HWP engine (app, frame, documents, views, marker, actions,
// rulers, sub views, clipart template manager, compare manager): each native struct holds the index
// of its plain state (EngineStates.cs) in the process-wide table of TalretecOfficeUtil.NativeState,
// as a native object holds its members.
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

namespace HwpEngineNative
{
    /// <summary>The engine objects' states as the HwpEngineWrapper wrapper reaches them.</summary>
    public static unsafe class NativeHeap
    {
        public static S State<S>(void* p) where S : class => NativeState.Of<S>(p);

        /// <summary>Frees the struct and drops its state.</summary>
        public static void Delete(void* p) => NativeState.Free(p);
    }
}

/// <summary>The native application object.</summary>
public struct CHwpApp { public int cell; }
/// <summary>The native frame (a main window with its document tabs).</summary>
public struct CHwpFrame { public int cell; }
/// <summary>The native app document (the frame's hold on one document).</summary>
public struct CHwpAppDoc { public int cell; }
/// <summary>The native HWP document.</summary>
public struct CHwpDocument { public int cell; }
/// <summary>The native view container of a document.</summary>
public struct CHwpViewCon { public int cell; }
/// <summary>The native app view (a document view inside a frame, with its rulers).</summary>
public struct CHwpAppView { public int cell; }
/// <summary>The native document view.</summary>
public struct CHwpView { public int cell; }
/// <summary>The native marker (caret and selection) of a view.</summary>
public struct CHwpMarker { public int cell; }
/// <summary>The native action manager.</summary>
public struct CHwpActionManager { public int cell; }
/// <summary>The native action.</summary>
public struct CHwpAction { public int cell; }
/// <summary>The native action context (the action id and its target).</summary>
public struct CHwpActionContext { public int cell; }
/// <summary>The native ruler window.</summary>
public struct CHwpRuler { public int cell; }
/// <summary>The native ruler tab button window.</summary>
public struct CHwpRulerTabButton { public int cell; }
/// <summary>The native sub view (outline list) of a document.</summary>
public struct IHwpSubView { public int cell; }
/// <summary>The cell through which the engine calls a sub view's managed site.</summary>
public struct CHwpSubViewSite { public int cell; }
/// <summary>The native document compare manager.</summary>
public struct CHwpFrameCompMgr { public int cell; }
/// <summary>The native clipart (draw template) manager; the wrapper allocates 3880 bytes for it.</summary>
[StructLayout(LayoutKind.Sequential, Size = 3880)]
public struct CHwpDrawTemplateMgr { public int cell; }
/// <summary>The native meta tag enumerator; the wrapper frees it as 8 bytes.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct HwpMetatagNative { public int cell; public int position; }
/// <summary>The native frequent-component list.</summary>
public struct HwpFrequentComponentNative { public int cell; }
/// <summary>The native form object.</summary>
public struct IHwpFormObject { public int cell; }
/// <summary>The native script manager.</summary>
public struct IHwpScriptManager { public int cell; }

namespace std
{
    /// <summary>The native list of downloaded clipart items; the wrapper allocates it as 12 zeroed bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct ItemBuffer { public int first, last, end; }
}

/// <summary>The C runtime helpers the wrapper calls.</summary>
public static class compat
{
    public static ushort towupper(ushort c) => char.ToUpperInvariant((char)c);
}
