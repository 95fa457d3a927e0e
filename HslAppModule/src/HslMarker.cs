using System;
using BriraTor;

namespace HslAppModule
{
    /// <summary>
    /// The HslMarker proxy for IDisposable
    /// </summary>
    public partial class HslMarker : IDisposable
    {
        /// <summary>
        /// The IHslMarker pointer
        /// </summary>
        unsafe IHslMarker* m_Native;
        /// <summary>
        /// The HslAxObjectManagerProxy proxy
        /// </summary>
        HslAxObjectManagerProxy m_AxObjectManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="native">The IHslMarker pointer</param>
        public unsafe HslMarker(IHslMarker* native)
        {
            // The native marker is only stored and later nulled, never released here, so its
            // lifetime belongs to the caller.
            this.m_Native = native;
            this.m_AxObjectManager = null;
        }

        /// <summary>
        /// Clearing m_Native only drops the reference; the native marker itself is not freed.
        /// </summary>
        private unsafe void FreeManagedResource()
        {
            if (m_AxObjectManager != null)
            {
                m_AxObjectManager.Dispose();
                m_AxObjectManager = null;
            }

            if (m_Native != null)
                m_Native = null;
        }

        private unsafe void FreeUnManagedResource()
        {
            if (m_Native != null)
                m_Native = null;
        }

        /// <summary>
        /// Gets a native pointer of HslMarker
        /// </summary>
        ///<returns>A native pointer of HslMarker</returns>
        public unsafe IHslMarker* GetNativeMarker()
        {
            return m_Native;
        }

        /// <summary>
        /// Sets a native pointer of HslMarker
        /// </summary>
        /// <param name="marker">A native pointer of HslMarker</param>
        public unsafe void SetNativeMarker(IHslMarker* marker)
        {
            m_Native = marker;
        }

        /// <summary>
        /// Gets HslThemeManager proxy
        /// </summary>
        /// <returns>The HslThemeManager proxy</returns>
        public HslThemeManagerProxy GetThemeManager()
        {
            // Returns a new proxy on every call, and the caller owns it and must dispose it.
            return new HslThemeManagerProxy(this);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The axis-object manager is disposed only on an explicit Dispose; a finalizer run
                // just clears the pointer.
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
        ~HslMarker()
        {
            this.Dispose(false);
        }
    }
}
