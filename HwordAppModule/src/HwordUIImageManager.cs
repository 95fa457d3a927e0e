/*
 * Gives owner-drawn UI controls a base image manager whose virtual members a derived class
 * overrides. Here GetDrawItem returns a zero handle, IsResetOwnerDraw returns false,
 * GetPresetItemCount returns 0, both Clean overloads do nothing, and the native manager pointer is
 * null.
 */
using System;

namespace HwordAppModule
{
    public class HwordUIImageManager : IDisposable
    {
        public HwordUIImageManager()
        {
            
        }

        /// <summary>
        /// Nothing is held, so Dispose has nothing to free.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns IntPtr.Zero, the null handle, whatever size or item is asked for.
        /// </summary>
        public virtual IntPtr GetDrawItem(int ActionID, int groupIndex, int itemIndex, int imageWidth, int imageHeight, int ctrlID)
        {
            return System.IntPtr.Zero;
        }

        public virtual bool IsResetOwnerDraw(int ActionID, int groupIndex, int itemIndex, int ctrlID)
        {
            return false;
        }
        public virtual int GetPresetItemCount(int presetType)
        {
            return 0;
        }

        public virtual void Clean(uint actionID)
        {
            
        }

        public virtual void Clean()
        {
            
        }

        protected unsafe CHwordUIImageManager* GetNativeUIImageManager()
        {
            return null;
        }
    }
}
