/*
 * Serves as the base for an add-in. It requires a frame engine at construction and can optionally
 * take an adapter. Startup and shutdown are left to subclasses, and incoming app data gets no
 * reply by default.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public abstract class TalretecAddinBase
    {
        public ITalretecFrameEngine FrameEngine { get; private set; }

        public IAddinAdapter AddinAdapter { get; set; }

        public TalretecAddinBase(ITalretecFrameEngine engine)
        {
            // Both constructors reject a null engine, so FrameEngine is never null after
            // construction; the adapter, however, may be null.
            if (engine == null)
            {
                throw new ArgumentNullException("TalretecAddinBase 생성 실패");
            }

            FrameEngine = engine;
        }

        public TalretecAddinBase(ITalretecFrameEngine engine, IAddinAdapter adapter)
        {
            if (engine == null)
            {
                throw new ArgumentNullException("TalretecAddinBase 생성 실패");
            }

            FrameEngine = engine;
            AddinAdapter = adapter;
        }

        protected abstract bool OnStartup();

        protected abstract void OnShutdown();


        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        public virtual string OnReceiveAppData(string data, string senderFrameId)
        {
            return null;
        }
    }
}
