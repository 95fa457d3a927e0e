using System;

namespace BrineVo
{
    /// <summary>
    /// Wraps the app's managed sites in the native sites that the engines call. Each native site
    /// holds the managed site in a cell; the framework site holds it in the cell of every service
    /// (offsets 4, 8, 20, 28, 32, 36 and 44) that the Module1 bridges read.
    /// </summary>
    public class SiteCreator
    {
        private static readonly int[] s_FrameworkCells = { 4, 8, 20, 28, 32, 36, 44 };

        /// <summary>
        /// A resource site: the cell of the managed site, and for the table site the framework
        /// site it is built on.
        /// </summary>
        private struct ResSiteProxy
        {
            public NativeCellF site;
            public IntPtr officeFrameworkSite;
        }

        public static unsafe IntPtr CreateOfficeFrameworkSite(IOfficeFrameworkSiteCli officeFrameworkSite)
        {
            OfficeFrameworkSiteProxy* proxy = Module1.Alloc<OfficeFrameworkSiteProxy>();
            foreach (int offset in s_FrameworkCells)
                NativeCellF.Set((NativeCellF*)((byte*)proxy + offset), officeFrameworkSite);
            return new IntPtr(proxy);
        }

        public static IntPtr CreateShapeEngineResSite(IShapeEngineResSiteCli shapeEngineResSite)
        {
            return CreateResSite(shapeEngineResSite, IntPtr.Zero);
        }

        public static IntPtr CreateUIEngineResSite(IUIEngineResSiteCli uiEngineResSite)
        {
            return CreateResSite(uiEngineResSite, IntPtr.Zero);
        }

        public static IntPtr CreateEditorResSite(IEditorResSiteCli editorResSite)
        {
            return CreateResSite(editorResSite, IntPtr.Zero);
        }

        /// <summary>
        /// officeFrameworkSite is the native site CreateOfficeFrameworkSite returned.
        /// </summary>
        public static IntPtr CreateTableResSite(ITableResSiteCli tableResSite, IntPtr officeFrameworkSite)
        {
            return CreateResSite(tableResSite, officeFrameworkSite);
        }

        public static IntPtr CreateChartResSite(IChartResSiteCli chartResSite)
        {
            return CreateResSite(chartResSite, IntPtr.Zero);
        }

        public static IntPtr CreateDiagramEngineResSite(IDiagramEngineResSiteCli diagramEngineResSite)
        {
            return CreateResSite(diagramEngineResSite, IntPtr.Zero);
        }

        private static unsafe IntPtr CreateResSite(object site, IntPtr officeFrameworkSite)
        {
            ResSiteProxy* proxy = Module1.Alloc<ResSiteProxy>();
            NativeCellF.Set(&proxy->site, site);
            proxy->officeFrameworkSite = officeFrameworkSite;
            return new IntPtr(proxy);
        }
    }
}
