namespace BrineVo
{
    internal unsafe partial class Module1 : TalretecOfficeUtil.Natives
    {
        /// <summary>
        /// The managed site held in a gcroot cell of the native framework site proxy.
        /// </summary>
        internal static IOfficeFrameworkSiteCli GetFrameworkSite(NativeCellF* cell)
        {
            return (IOfficeFrameworkSiteCli)NativeCellF.Get(cell);
        }
    }
}
