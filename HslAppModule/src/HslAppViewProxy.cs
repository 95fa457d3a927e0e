using System;

namespace HslAppModule
{
    /// <summary>
    /// The HslAppView proxy for IDisposable
    /// </summary>
    public partial class HslAppViewProxy : IDisposable
    {
        /// <summary>
        /// The HslAppView pointer
        /// </summary>
        unsafe CHslFrameAppView* m_Native;
        /// <summary>
        /// The HslFrame proxy
        /// </summary>
        HslFrameProxy m_Frame;
        /// <summary>
        /// The IHslViewUI pointer
        /// </summary>
        unsafe IHslViewUI* m_View;

        /// <summary>
        /// Drops the frame reference without disposing it, because the frame is not owned by this
        /// view. m_View is never touched here.
        /// </summary>
        private void FreeManageResource()
        {
            m_Frame = null;

            FreeUnManageResource();
        }

        /// <summary>
        /// Gets the HslFrame proxy
        /// </summary>
        ///<returns>The HslFrame proxy</returns>
        public HslFrameProxy GetFrame()
        {
            return m_Frame;
        }

        /// <summary>
        /// Gets the HslMarker
        /// </summary>
        ///<returns>The HslMarker</returns>
        public HslMarker GetMarker()
        {
            // Returns null either when no frame is attached or when the frame has no marker yet.
            if (m_Frame == null)
                return null;

            return m_Frame.GetMarker();
        }

        /// <summary>
        /// Releases all resources
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the frame reference is dropped; the frame itself is left alive for its
                // owner to dispose.
                m_Frame = null;

                FreeUnManageResource();
            }
            else
            {
                FreeUnManageResource();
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
        ~HslAppViewProxy()
        {
            this.Dispose(false);
        }
    }
}
