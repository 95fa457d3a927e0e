// Stand-in for the native side of the office framework site in the office utility engine
// (TalretecOfficeUtil): the proxy object whose gcroot cells hold the managed framework, the cell
// itself (4 bytes, an index into the process-wide table of NativeState), the native marker and
// context-menu types it passes along, and the path placeholders the engine resolves.
using System;
using System.Runtime.InteropServices;
using N = TalretecOfficeUtil.Natives;

public unsafe struct NativeCellF
{
    public int index;

    public static void Set(NativeCellF* cell, object target) => TalretecOfficeUtil.NativeState.Attach(cell, target);

    public static object Get(NativeCellF* cell) => TalretecOfficeUtil.NativeState.Of<object>(cell);
}

/// <summary>The framework site; its services sit in cells at offsets 4, 8, 20, 28, 32, 36 and 44.</summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
public unsafe struct OfficeFrameworkSiteProxy
{
    /// <summary>The managed framework a native site holds (its recent-files cell at 44); null without a site.</summary>
    public static object ManagedSite(IntPtr site) => site == IntPtr.Zero ? null : NativeCellF.Get((NativeCellF*)((byte*)site + 44));
}

public struct ITalretecMarker { public int unused; }

public struct IContextMenuData { public int unused; }

internal static unsafe partial class NativeMethods
{
    /// <summary>
    /// Expands the folder placeholders: ${UserData} is the user's application data folder for the
    /// suite, ${UserSharedData} its Shared folder, ${SharedData} the Shared folder beside the
    /// program folder.
    /// </summary>
    public static ushort* PathUtil_PathToAbsolute(ushort* path)
    {
        string text = N.Text(path);
        if (text == null) return null;
        string userData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Talretec";
        text = text.Replace("${UserSharedData}", userData + "\\Shared")
                   .Replace("${UserData}", userData)
                   .Replace("${SharedData}", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + "\\..\\Shared");
        return N.Str(text);
    }
}

namespace TalretecOfficeUtil
{
    /// <summary>
    /// The native office framework site that the wrappers hold by pointer (from
    /// SiteCreator.CreateOfficeFrameworkSite) and hand on; nothing is called on it.
    /// </summary>
    public struct IOfficeFrameworkSite
    {
        public int unused;
    }
}
