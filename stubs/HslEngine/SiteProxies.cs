// Stand-in layouts of the native site objects that HslAppModule creates and hands to the
// presentation engine (HslEngine): each starts with its interface pointer and keeps the
// managed site's gcroot cell at +4; the frame site holds the automation site's pointer at +8.
using System.Runtime.InteropServices;

namespace HslAppModule
{
    [StructLayout(LayoutKind.Sequential)] public struct HslAppSiteProxy { public int vtable; public int site; }
    [StructLayout(LayoutKind.Sequential)] public struct HslAppPropertySiteProxy { public int vtable; public int site; public int font; }
    [StructLayout(LayoutKind.Sequential)] public struct HslFrameSiteProxy { public int vtable; public int site; public System.IntPtr automation; public int tooltip; }
    [StructLayout(LayoutKind.Sequential)] public struct HslAutoSaveProxy { public int vtable; public int site; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct HslPresenterSiteProxy { public int vtable; public int site; public void UnInit() { SiteCell.Free(ref site); } }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct HslRecordShowSiteProxy { public int vtable; public int site; public void Destroy() { SiteCell.Free(ref site); } }
    [StructLayout(LayoutKind.Sequential)] public struct HslShowPreviewSiteProxy { public int vtable; public int site; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct HslShowControlManagerSiteProxy { public int vtable; public int site; public void UnInit() { SiteCell.Free(ref site); } }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct HslViewScrollSiteProxy { public int vtable; public int site; public void Destroy() { SiteCell.Free(ref site); } }

    /// <summary>A gcroot cell: the GCHandle of the managed site as a 32-bit value (TalretecOfficeUtil.GcRootCell).</summary>
    public static class SiteCell
    {
        public static int Alloc(object target) => TalretecOfficeUtil.GcRootCell.Alloc(target);

        public static void Free(ref int cell) => TalretecOfficeUtil.GcRootCell.Free(ref cell);
    }
}
