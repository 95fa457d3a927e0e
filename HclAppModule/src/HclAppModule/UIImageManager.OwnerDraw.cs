using System;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// The pictures the engine draws for the owner-drawn gallery items (styles, presets) of a
    /// control, by group and item, and their captions.
    /// </summary>
    public partial class UIImageManager
    {
        /// <summary>The bitmap of the item at the size asked for; IntPtr.Zero when the engine draws none.</summary>
        public unsafe IntPtr GetDrawItem(int ctrlId, int groupIndex, int itemIndex, int width, int height, int hashCode)
        {
            HclUIImageManager* native = GetNative();
            return native != null ? (IntPtr)native->GetDrawItem(ctrlId, groupIndex, itemIndex, width, height, hashCode) : IntPtr.Zero;
        }

        /// <summary>Whether the item has to be drawn again (its size changed or the engine redrew it).</summary>
        public unsafe bool IsResetOwnerDraw(int ctrlId, int groupIndex, int itemIndex, int width, int height)
        {
            HclUIImageManager* native = GetNative();
            return native != null && native->IsResetOwnerDraw(ctrlId, groupIndex, itemIndex, width, height);
        }

        public unsafe string GetOwnerDrawItemCaption(int ctrlId, int groupIndex, int itemIndex)
        {
            HclUIImageManager* native = GetNative();
            ushort* caption = native != null ? native->GetOwnerDrawItemCaption(ctrlId, groupIndex, itemIndex) : null;
            return caption != null ? Marshal.PtrToStringUni((IntPtr)caption) : string.Empty;
        }
    }
}
