using System;
using BrineVo;

namespace HslAppModule
{
    /// <summary>
    /// The HslApp proxy for IDisposable
    /// </summary>
    public partial class HslAppProxy : IDisposable
    {
        /// <summary>
        /// The HslApp pointer
        /// </summary>
        unsafe CHslApp* m_Native;
        /// <summary>
        /// The HslAppSite proxy
        /// </summary>
        unsafe HslAppSiteProxy* m_Site;
        /// <summary>
        /// The HslAppPropertySite interface
        /// </summary>
        IHslAppPropertySiteCli m_AppPropertySite;
        /// <summary>
        /// The HslAppPropertySite proxy
        /// </summary>
        unsafe HslAppPropertySiteProxy* m_NativeAppPropertySite;
        /// <summary>
        /// The OfficeFrameworkSite proxy
        /// </summary>
        unsafe TalretecOfficeUtil.IOfficeFrameworkSite* m_OfficeFrameworkSite;
        /// <summary>
        /// The HslShapeEngineResSite proxy
        /// </summary>
        unsafe Talretec.Shape.IShapeEngineResSite* m_ShapeEngineResSite;
        /// <summary>
        /// The HslUIEngineResSite proxy
        /// </summary>
        unsafe Talretec.Shape.UI.IUIEngineResSite* m_UIEngineResSite;
        /// <summary>
        /// The HslEditorResSite proxy
        /// </summary>
        unsafe Talretec.Shape.Editor.IEditorResSite* m_EditorResSite;
        /// <summary>
        /// The HslTableResSite proxy
        /// </summary>
        unsafe Talretec.Shape.Table.ITableResSite* m_TableResSite;
        /// <summary>
        /// The HslChartResSite proxy
        /// </summary>
        unsafe Talretec.Shape.Chart.IChartResSite* m_ChartResSite;
        /// <summary>
        /// The HslDiagramEngineResSite proxy
        /// </summary>
        unsafe Talretec.Shape.Diagram.IDiagramEngineResSite* m_DiagramEngineResSite;
        /// <summary>
        /// The ClipboardSites vector pointer
        /// </summary>
        unsafe std.de* m_ClipboardSites;
        /// <summary>
        /// Whether if it is initialized
        /// </summary>
        bool m_IsInit;
        /// <summary>
        /// The instance pointer of proxy for Singleton
        /// </summary>
        public static HslAppProxy s_instance = null;
        /// <summary>
        /// The object for synchronization
        /// </summary>
        public static System.Object mLock = new System.Object();
        /// <summary>
        /// Default constructor
        /// </summary>
        public unsafe HslAppProxy()
        {
            // The resource-site pointers start null and are filled only by CreateInstance.
            this.m_Native = null;
            this.m_Site = null;
            this.m_AppPropertySite = null;
            this.m_NativeAppPropertySite = null;
            this.m_ShapeEngineResSite = null;
            this.m_UIEngineResSite = null;
            this.m_EditorResSite = null;
            this.m_TableResSite = null;
            this.m_ChartResSite = null;
            this.m_DiagramEngineResSite = null;
            this.m_IsInit = false;

            // The native app is fetched directly and is not created here.
            this.m_Native = Module1.HslGetApp();

            // Allocates a 12-byte block as three 4-byte ints and zeroes them, giving an empty
            // vector with null begin, end and capacity pointers.
            var vectorPointer = (std.de*)Module1.@new(0xcu);
            if( vectorPointer != null )
            {
                *((int*)vectorPointer + 0x0) = 0;
                *((int*)vectorPointer + 0x1) = 0;
                *((int*)vectorPointer + 0x2) = 0;
            }
            this.m_ClipboardSites = vectorPointer;
        }

        private void FreeManagedResource()
        {
            // mLock is static and is a plain object, which is not IDisposable, so this only nulls
            // the lock for every user of the class.
            if (mLock != null) 
            {
                System.IDisposable disposable = mLock as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                mLock = null;
            }

            FreeUnManagedResource();
        }

        private unsafe void FreeUnManagedResource()
        {
            // ExitInstance runs before the native app is finalized.
            ExitInstance();
            if (m_Native != null)
            {
                Module1.HslAppInternalFinalize(m_Native, (uint)0);
                m_Native = null;
            }
        }

        /// <summary>
        /// Gets the instance of proxy for Singleton.
        /// </summary>
        public static HslAppProxy GetInstance()
        {
            // Not guarded by mLock, so concurrent first calls could create two instances.
            if (s_instance == null)
            {
                s_instance = new HslAppProxy();
            }
            return s_instance;
        }

        /// <summary>
        /// Creates the new HslFrame
        /// </summary>
        ///<returns>The HslFrame proxy</returns>
        public unsafe HslFrameProxy CreateNewFrame()
        {
            // Creates an instance for m_Native, and returns null if that fails, before any frame
            // is created.
            var hslApp = Module1.CreateHslAppInstance(m_Native);
            if (hslApp == null)
                return null;

            var nativeFrame = Module1.CreateNativeFrame();
            if (nativeFrame != null)
            {
                // The native frame is registered with the app before the proxy wraps it.
                Module1.HslAppInsertFrame(m_Native, nativeFrame);
            }
            else
            {
                return null;
            }

            HslFrameProxy frame = new HslFrameProxy(this);
            frame.InitNative(nativeFrame);

            return frame;
        }

        /// <summary>
        /// Destroys the HslFrame proxy
        /// </summary>
        /// <param name="frame">The HslFrame proxy</param>
        public void DestroyFrame(HslFrameProxy frame)
        {
            if (frame != null)
            {
                frame.Destroy();
            }
        }

        /// <summary>
        /// Gets HslPrinterManager proxy
        /// </summary>
        /// <returns>The HslPrinterManager</returns>
        public HslPrinterManager GetPrinterManager()
        {
            return new HslPrinterManager();
        }

        /// <summary>
        /// Creates instance of HslApp
        /// </summary>
        public unsafe void CreateInstance(IOfficeFrameworkSiteCli officeFrameworkSite, IShapeEngineResSiteCli shapeEngineResSite, IUIEngineResSiteCli uiEngineResSite, IEditorResSiteCli editorResSite, ITableResSiteCli tableResSite, IChartResSiteCli chartResSite, IDiagramEngineResSiteCli diagramEngineResSite)
        {
            // m_IsInit makes repeated calls do nothing, so the sites are created only once.
            if (!m_IsInit)
            {
                IntPtr itemOfficeFramworkSite = SiteCreator.CreateOfficeFrameworkSite(officeFrameworkSite);
                m_OfficeFrameworkSite = (TalretecOfficeUtil.IOfficeFrameworkSite*)itemOfficeFramworkSite.ToPointer();

                IntPtr itemShapeEngineResSite = SiteCreator.CreateShapeEngineResSite(shapeEngineResSite);
                m_ShapeEngineResSite = (Talretec.Shape.IShapeEngineResSite*)itemShapeEngineResSite.ToPointer();

                IntPtr itemUIEngineResSite = SiteCreator.CreateUIEngineResSite(uiEngineResSite);
                m_UIEngineResSite = (Talretec.Shape.UI.IUIEngineResSite*)itemUIEngineResSite.ToPointer();

                IntPtr itemEditorResSite = SiteCreator.CreateEditorResSite(editorResSite);
                m_EditorResSite = (Talretec.Shape.Editor.IEditorResSite*)itemEditorResSite.ToPointer();

                // The table site is built from the office framework site, so the office framework
                // site must be created first.
                IntPtr itemTableResSite = SiteCreator.CreateTableResSite(tableResSite, itemOfficeFramworkSite);
                m_TableResSite = (Talretec.Shape.Table.ITableResSite*)itemTableResSite.ToPointer();

                IntPtr itemChartResSite = SiteCreator.CreateChartResSite(chartResSite);
                m_ChartResSite = (Talretec.Shape.Chart.IChartResSite*)itemChartResSite.ToPointer();

                IntPtr itemDiagramEngineResSite = SiteCreator.CreateDiagramEngineResSite(diagramEngineResSite);
                m_DiagramEngineResSite = (Talretec.Shape.Diagram.IDiagramEngineResSite*)itemDiagramEngineResSite.ToPointer();

                // Uses a fresh HslGetApp result instead of m_Native.
                Module1.SetHslAppProperty(Module1.HslGetApp(), m_OfficeFrameworkSite);

                m_IsInit = true;
            }
        }

        /// <summary>
        /// Initializes instance of HslApp
        /// </summary>
        /// <param name="isViewer">Whether it runs as a viewer</param>
        /// <returns>true: Success, false: Fail</returns>
        public unsafe bool InitInstance(bool isViewer)
        {
            // InitInstance reads the site pointers, so CreateInstance must run first or null sites
            // are passed. The 1f value is a fixed argument.
            return (Module1.InitInstance(Module1.HslGetApp(), Module1.GetHslAppInstance(), m_ShapeEngineResSite, m_UIEngineResSite, m_EditorResSite, m_TableResSite, m_ChartResSite, m_DiagramEngineResSite, 1f, isViewer, false) != 0);
        }

        /// <summary>
        /// Registers DocumentObject
        /// </summary>
        /// <returns>true: Success, false: Fail</returns>
        public unsafe bool RegisterDocObject()
        {
            if (m_Native == null)
                return false;

            return Module1.RegisterDocObject(m_Native);
        }
        /// <summary>
        /// Registers OLE Objects
        /// </summary>
        /// <param name="isRegister">The register flag</param>
        /// <returns>true: Success, false: Fail</returns>
        public unsafe bool RegisterServer(bool isRegister, bool isTest)
        {
            if (m_Native == null)
                return false;

            return (Module1.RegisterServer(m_Native, isRegister, isTest) != false);
        }

        /// <summary>
        /// Registers DocType, Server
        /// </summary>
        /// <returns>true: Success, false: Fail</returns>
        public unsafe bool RegisterClassObjects()
        {
            if (m_Native == null)
                return false;

            return Module1.RegisterClassObjects(m_Native);
        }

        /// <summary>
        /// SetEmbedded by isEmbedded
        /// </summary>
        /// <param name="isEmbedded">The isEmbedded</param>
        public unsafe void SetEmbedded(bool isEmbedded)
        {
            if (m_Native != null)
                Module1.SetEmbedded(m_Native, isEmbedded);
        }

        /// <summary>
        /// Sets automation
        /// </summary>
        public unsafe void SetAutomated(bool isAutomated)
        {
            if (m_Native != null)
                Module1.SetAutomated(m_Native, isAutomated);
        }

        /// <summary>
        /// Clears memory
        /// </summary>
        public unsafe void ClearMemory()
        {
            if (m_Native != null)
                Module1.ClearMemory(m_Native);
        }

        /// <summary>
        /// Recover the data when it is applied
        /// </summary>
        /// <returns> true if the data will be recovered. Otherwise, return false </returns>
        public unsafe bool RecoverAutoSave()
        {
            if (m_Native == null)
                return false;

            // Any non-zero native result counts as success.
            return (Module1.RecoverAutoSave(m_Native) != 0) ? true : false;
        }

        /// <summary>
        /// Releases all resources
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                FreeManagedResource();
            }
            else
            {
                FreeUnManagedResource();
            }
        }
        /// <summary>
        /// Releases all resources (Dispose the object after using)
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources
        /// </summary>
        ~HslAppProxy()
        {
            this.Dispose(false);
        }
    }
}
