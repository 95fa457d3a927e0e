namespace BrineVo
{
    public partial class SymbolCodeMapManagerProxy
    {
        /// <summary>
        /// The access manager of one code table type; type 0 is the user code table.
        /// </summary>
        private unsafe void* GetAccessMgr(int type)
        {
            return map == null ? null : NativeMethods.SymbolMap_GetAccessMgr(map, type);
        }

        private unsafe void ReleaseNative()
        {
            if (map != null)
            {
                NativeMethods.delete(map, 8u);
                map = null;
            }
        }
    }
}
