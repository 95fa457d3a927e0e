using System;
using System.Runtime.InteropServices;

using BriraTor;

namespace HwordAppModule
{
    /// <summary>
    /// Wraps the document-properties handler pointer without owning it: Dispose(bool) is empty, so
    /// the native object is left alive after this wrapper is disposed.
    /// </summary>
    public class HwordDocPropertiesSetHandlerProxy : IDisposable
    {
        private unsafe IHwordDocPropertiesSetHandler* m_pDocPropertiesSetHandlerProxy = null;

        unsafe public HwordDocPropertiesSetHandlerProxy(IHwordDocPropertiesSetHandler* pHandler)
        {
            m_pDocPropertiesSetHandlerProxy = pHandler;
        }

        /// <summary>
        /// Whether the document is protected (only the commands allowed under protection run).
        /// </summary>
        public unsafe bool IsDocumentProtectionState()
        {
            // The stored pointer is cast to a status-manager pointer before the engine call.
            // GetDocPropertiesSetHandlerProxy builds this wrapper from a status-manager pointer,
            // so the cast returns it to the type it came from.
            return HwordAppModuleApi.HwordEngineApi.StatusIsDocumentProtection((IHwordStatusManager*)m_pDocPropertiesSetHandlerProxy);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public class HwordDrawShapeHandlerProxy : IDisposable
    {
        unsafe private IHwordDrawShapeHandler* m_pDrawShapeHandler = null;

        unsafe public HwordDrawShapeHandlerProxy(IHwordDrawShapeHandler* pHandler)
        {
            m_pDrawShapeHandler = null;
            m_pDrawShapeHandler = pHandler;
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public class HwordCharShapeHandlerProxy : IDisposable
    {
        private unsafe IHwordCharShapeHandler* m_pCharShapeHandler = null;

        unsafe public HwordCharShapeHandlerProxy(IHwordCharShapeHandler* pHandler)
        {
            m_pCharShapeHandler = pHandler;
        }
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public class HwordParaShapeHandlerProxy : IDisposable
    {
        unsafe private IHwordParaShapeHandler* m_pParaShapeHandler = null;

        unsafe public HwordParaShapeHandlerProxy(IHwordParaShapeHandler* pHandler)
        {
            m_pParaShapeHandler = pHandler;
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public class HwordTableShapeHandlerProxy : IDisposable
    {   
        unsafe private IHwordTableShapeHandler* m_pTableShapeHandler = null;

        unsafe public HwordTableShapeHandlerProxy(IHwordTableShapeHandler* pHandler)
        {
            m_pTableShapeHandler = pHandler;
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public class HwordFlagHandlerProxy : IDisposable
    {
        unsafe private IHwordFlagHandler* m_FlagHandlerProx = null;

        unsafe public HwordFlagHandlerProxy(IHwordFlagHandler* pHandler)
        {
            m_FlagHandlerProx = pHandler;
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Hands out handler wrappers for one native status manager. It owns those wrappers but not the
    /// native pointer itself.
    /// </summary>
    public class HwordStatusManagerProxy : IDisposable
    {
        unsafe private IHwordStatusManager* m_pStatusManagerProxy = null;
        private HwordDocPropertiesSetHandlerProxy m_DocPropertiesSetHandlerProxy = null;
        private HwordDrawShapeHandlerProxy m_DrawShapeHandlerProxy = null;
        private HwordCharShapeHandlerProxy m_CharShapeHandlerProxy = null;
        private HwordCharShapeHandlerProxy m_TextEffectCharShapeHandlerProxy = null;
        private HwordParaShapeHandlerProxy m_ParaShapeHandlerProxy = null;
        private HwordTableShapeHandlerProxy m_TableShapeHandlerProx = null;
        private HwordFlagHandlerProxy m_FlagHandlerProx = null;

        unsafe public HwordStatusManagerProxy(IHwordStatusManager* pProxy)
        {
            m_pStatusManagerProxy = pProxy;
            m_DocPropertiesSetHandlerProxy = null;
            m_DrawShapeHandlerProxy = null;
            m_CharShapeHandlerProxy = null;
            m_TextEffectCharShapeHandlerProxy = null;
            m_ParaShapeHandlerProxy = null;
            m_TableShapeHandlerProx = null;
        }

        /// <summary>
        /// The document-properties handler of this status manager, made on first use.
        /// </summary>
        public unsafe HwordDocPropertiesSetHandlerProxy GetDocPropertiesSetHandlerProxy()
        {
            // Created on the first call and cached, so later calls return the same wrapper. After
            // Dispose the field is null again, and the next call creates a new wrapper.
            if (m_DocPropertiesSetHandlerProxy == null)
                m_DocPropertiesSetHandlerProxy = new HwordDocPropertiesSetHandlerProxy((IHwordDocPropertiesSetHandler*)m_pStatusManagerProxy);
            return m_DocPropertiesSetHandlerProxy;
        }

        /// <summary>
        /// The class has no finalizer, so the child wrappers are disposed only through an explicit
        /// Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                freeResource();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each field is disposed and then set to null, so a second Dispose finds nothing left to
        /// release.
        /// </summary>
        private void freeResource()
        {
            if (m_DocPropertiesSetHandlerProxy != null)
            {
                m_DocPropertiesSetHandlerProxy.Dispose();
                m_DocPropertiesSetHandlerProxy = null;
            }

            if (m_DrawShapeHandlerProxy != null)
            {
                m_DrawShapeHandlerProxy.Dispose();
                m_DrawShapeHandlerProxy = null;
            }

            if (m_CharShapeHandlerProxy != null)
            {
                m_CharShapeHandlerProxy.Dispose();
                m_CharShapeHandlerProxy = null;
            }

            if (m_TextEffectCharShapeHandlerProxy != null)
            {
                m_TextEffectCharShapeHandlerProxy.Dispose();
                m_TextEffectCharShapeHandlerProxy = null;
            }

            if (m_ParaShapeHandlerProxy != null)
            {
                m_ParaShapeHandlerProxy.Dispose();
                m_ParaShapeHandlerProxy = null;
            }

            if (m_TableShapeHandlerProx != null)
            {
                m_TableShapeHandlerProx.Dispose();
                m_TableShapeHandlerProx = null;
            }
        }
    }

    public class HwordNativeUtilFuncCaller : IDisposable
    {
        public HwordNativeUtilFuncCaller()
        {
            
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only a native result of exactly 1 counts as installed; 0 or any other value gives false.
        /// </summary>
        static public bool IsInstalledHword()   
        {
           return CNeedUpdateLanguageNative.IsInstalledHword() == 1;
        }

        /// <summary>
        /// Used both to match the prefix and, through its length of 11, to cut the prefix off in
        /// ConvertNetfficeProtocolToUrl.
        /// </summary>
        private const string NetfficeScheme = "netffice://";

        /// <summary>
        /// Whether path is a link of the suite's cloud drive (netffice://...).
        /// </summary>
        static public bool IsNetfficeProtocol(string path)
        {
            return path != null && path.StartsWith(NetfficeScheme, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Turns a netffice:// link into the drive's URL (the drive URL the cloud session gives,
        /// followed by the link's path); 1 on success, 0 when the link or the drive URL is missing,
        /// url then left as it was.
        /// </summary>
        static public uint ConvertNetfficeProtocolToUrl(string path, ref string url)
        {
            if (!IsNetfficeProtocol(path))
                return 0;
            // The drive URL is requested anew on every call; nothing is cached here.
            string driveUrl = new BrineVo.NetfficeUtilProxy().GetNetfficeDriveUrl();
            if (string.IsNullOrEmpty(driveUrl))
                return 0;
            url = driveUrl.TrimEnd('/') + "/" + path.Substring(NetfficeScheme.Length).TrimStart('/');
            return 1;
        }

        /// <summary>
        /// Decodes the percent-escapes of a VFS path in place.
        /// </summary>
        static public void DecodeVfsPath(ref string path)
        {
            // Null or empty input stays as it is. Otherwise each %XX escape is decoded, so 'a%20b'
            // becomes 'a b', while a '+' is kept as it is.
            if (!string.IsNullOrEmpty(path))
                path = Uri.UnescapeDataString(path);
        }
    }

    public partial class CHwordRulerProxy : IDisposable
    {
        private HwordFrameProxy m_Frame;
        /// <summary>
        /// Window handle of the ruler made by InitNativeRuler. It is null until then and is not
        /// cleared after the window is destroyed.
        /// </summary>
        unsafe private void* m_hWnd;

        [DllImport("user32.dll")]
        private static extern unsafe int IsWindow(void* hWnd);

        [DllImport("user32.dll")]
        private static extern unsafe int DestroyWindow(void* hWnd);

        unsafe public CHwordRulerProxy(HwordFrameProxy frame)
        {
            m_Frame = frame;
            m_hWnd = null;
        }

        ~CHwordRulerProxy()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Both branches destroy the ruler window; only an explicit Dispose also drops the frame
        /// reference.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_Frame = null;
                HwordProxy_DestroyRuler();
            }
            else
            {
                HwordProxy_DestroyRuler();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns IntPtr.Zero and creates nothing when the frame has no native frame or the view
        /// has no native app view. Otherwise the new ruler's handle is kept so Dispose can destroy
        /// it. A second call replaces the kept handle, so only the last ruler is destroyed by
        /// Dispose.
        /// </summary>
        unsafe public IntPtr InitNativeRuler(HwordViewProxy view, int rulerStyle, IntPtr parent, int width, int height)
        {
            if (m_Frame.GetNativeFrame() == null) return IntPtr.Zero;

            void* pCreateRuler;

            CHwordFrameAppView* pNativeView = view.GetNativeAppView();

            if (pNativeView == null)
                return IntPtr.Zero;

            // parent is passed on as the raw parent window handle, and rulerStyle goes through
            // unchanged.
            pCreateRuler = AppSDKWrapper_CreateHwordRuler(pNativeView, parent.ToPointer(), rulerStyle);
            m_hWnd = pCreateRuler;

            return new IntPtr(pCreateRuler);
        }

        unsafe private void HwordProxy_DestroyRuler()
        {
            // IsWindow returns 0 for a null or already destroyed handle. DestroyWindow is
            // therefore skipped when InitNativeRuler never made a ruler, or when Dispose runs a
            // second time.
            if (IsWindow(m_hWnd) != 0)
            {
                DestroyWindow(m_hWnd);
            }
        }
    }
}
