using System;

namespace HclAppModule
{
    /// <summary>
    /// The marker of a frame: where actors find the document they work on.
    /// </summary>
    public class HclMarker : IDisposable
    {
        HclDocProxy m_Doc;

        public HclMarker(HclDocProxy doc)
        {
            m_Doc = doc;
        }

        public HclDocProxy GetDocProxy()
        {
            return m_Doc;
        }

        protected virtual void Dispose(bool disposing)
        {
            m_Doc = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
