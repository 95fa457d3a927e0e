using System.Runtime.InteropServices;

using HclAppModule;
using AlbeNia;

internal partial class Module1
{
    /// <summary>
    /// The frame site's GetSaveAsFilename: the managed frame shows the save-as dialog with the
    /// engine's filter and title; the chosen path goes back in *path as a string the engine frees
    /// with HclFreeString.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool GetSaveAsFilename2(HclFrameSiteProxy* proxy, ushort** path, uint* saveAttr, int* filterIndex, ushort* initialFileName, ushort* fileFilter, ushort* dialogTitle)
    {
        string chosen = null;
        uint attr = *saveAttr;
        int index = *filterIndex;
        if (!GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).GetSaveAsFilename(ref chosen, ref attr, ref index, MarshalUtil.ToNetString(initialFileName), MarshalUtil.ToNetString(fileFilter), MarshalUtil.ToNetString(dialogTitle)))
        {
            return false;
        }
        *path = NewString(chosen);
        *saveAttr = attr;
        *filterIndex = index;
        return true;
    }
}
