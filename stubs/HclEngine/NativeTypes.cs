// Stand-in for the native object types of the spreadsheet engine (HclEngine) that HclAppModule
// holds by pointer: the app, its frames and the views and managers a frame owns, the engine's
// interfaces (IHcl*), the frame UI objects whose widgets the wrapper drives, and the handles and
// records it passes along. Each engine object keeps, in a managed state object found through its
// first field, the plain state the wrapper's calls read and write.
using System.Runtime.InteropServices;
using HclEngine;

public struct HBITMAP__ { public int unused; }
public unsafe struct _GUID { public uint Data1; public ushort Data2, Data3; public fixed byte Data4[8]; }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct tagSCROLLINFO { public uint cbSize, fMask; public int nMin, nMax; public uint nPage; public int nPos, nTrackPos; }
public struct ITalretecParameterSet { public int vtable; }
public struct IDlgManagerSite { public int vtable; }
/// <summary>A colour as the engine packs it: red in the low byte, then green, then blue.</summary>
public struct CTalretecColor { public uint rgb; }
/// <summary>The list of clipboard sites an app holds: a vector (first, last, end of storage).</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct SiteVector { public int m_First, m_Last, m_End; }
/// <summary>A string list element of the frame's document list: 24 bytes.</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct StringVector { }
public enum EUpdateLayout { Normal, Preview, PageLayout }

// engine interfaces and views
public struct IHclViewScroll { public int vtable; }
public struct CHclFrameAppView { public int state; }
/// <summary>A shape of the select-object workspace: 20 bytes, its child list at +8.</summary>
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct CHclWSShapeIdData { }
public unsafe struct CHclAddonActionManager { public int state; public CHclAddonActionManager* ago; }

// gcroot cells: a GCHandle kept as a 32-bit value
public struct NativeIntHandle { public int handle; }
public struct NativePreviewHandle { public int handle; }
public struct NativeViewHandle { public int handle; }
public struct NativeSiteHandle { public int handle; }
public struct NativeShapeHandle { public int handle; }
public struct NativeViewSiteHandle { public int handle; }
public struct NativeRefHandle { public int handle; }
public struct SpinComboData { public int handle; }
public struct ComboHandle { public int handle; }
public struct FontNameComboHandle { public int handle; }
public struct SpinHandle { public int handle; }
public struct StringHandle { public int handle; }
public struct DataHandle { public int handle; }

namespace msclr.interop.details
{
    public struct HandleHolder { public int handle; }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ElementVector { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ElementAllocator { }
}

namespace HclAppModule
{
    /// <summary>
    /// A frame UI object (control of a native dialog or bar) whose widget the wrapper drives: the
    /// widget's gcroot cell sits at +68 and a colour result at +92.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 96)]
    public struct FrameUIObject
    {
        public int vtable;
        /// <summary>The combo-box interface part; its owner object pointer sits at +4.</summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)] public struct XFrameComboBox { }
    }
    // property implementations: the widget's gcroot cell sits at +4
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct ComboPropImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct ComboComboPropImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct FontNameComboPropImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct SpinComboPropImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct SpinPropImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct SpinSpinPropImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct ComboSpinPropImpl { }

    // native site objects HclAppModule creates and hands to the engine: each starts with its
    // interface pointer and keeps the managed site's gcroot cell at +4
    [StructLayout(LayoutKind.Sequential)] public struct HclAppSiteProxy { public int vtable; public int site; }
    [StructLayout(LayoutKind.Sequential)] public struct HclFrameSiteProxy { public int vtable; public int site; public int automation; }
    [StructLayout(LayoutKind.Sequential)] public struct HclEqEditSiteProxy { public int vtable; public int site; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct HclPreviewSiteProxy { public int vtable; public int site; public int proxy; }
    [StructLayout(LayoutKind.Sequential)] public struct HclViewScrollSiteProxy { public int vtable; public int site; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct HclViewSiteProxy { public int vtable; public int site; public int view; public int scroll; }
    [StructLayout(LayoutKind.Sequential)] public struct HclSmartTagSiteProxy { public int vtable; public int site; }
}
