using System;
using AlbeNia;

namespace HslAppModule
{
    /// <summary>The owner-drawn gallery items (their bitmaps and captions).</summary>
    public partial class HslUIImageManager
    {
        /// <summary>The bitmap of an owner-drawn item; IntPtr.Zero when none is drawn.</summary>
        public unsafe IntPtr GetDrawItem(int actionID, int groupIndex, int itemIndex, int width, int height, float scale, int state)
        {
            CHslUIImageManager* native = this.GetNative();
            return (native != null) ? new IntPtr(Module1.GetDrawItem(native, actionID, groupIndex, itemIndex, width, height, scale, state)) : IntPtr.Zero;
        }

        /// <summary>Whether the owner-drawn items of the gallery must be drawn again.</summary>
        public unsafe bool IsResetOwnerDraw(int actionID, int groupIndex, int itemIndex, int width, int height)
        {
            CHslUIImageManager* native = this.GetNative();
            return native != null && Module1.IsResetOwnerDraw(native, actionID, groupIndex, itemIndex, width, height);
        }

        public unsafe string GetOwnerDrawItemCaption(int actionID, int groupIndex, int itemIndex)
        {
            CHslUIImageManager* native = this.GetNative();
            return (native != null) ? MarshalUtil.ToNetString(Module1.GetOwnerDrawItemCaption(native, actionID, groupIndex, itemIndex)) : null;
        }
    }
}
