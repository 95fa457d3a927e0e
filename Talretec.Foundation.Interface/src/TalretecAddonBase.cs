/*
 * Provides the abstract base for add-ons, holding a required frame engine and an optional resource
 * adapter, with startup, shutdown and app-data hooks for subclasses to supply.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public abstract class TalretecAddonBase
    {
        /// <summary>
        /// Only the constructors set this, and both reject null, so it is never null after
        /// construction.
        /// </summary>
        public ITalretecFrameEngine FrameEngine { get; private set; }
        public IAddonAdapter AddonAdapter { get; set; }

        public TalretecAddonBase(ITalretecFrameEngine engine)
        {
            if (engine == null)
            {
                throw new ArgumentNullException("TalretecAddonBase 생성 실패");
            }
            this.FrameEngine = engine;
        }

        /// <summary>
        /// The adapter is stored without a check, so it may be null.
        /// </summary>
        public TalretecAddonBase(ITalretecFrameEngine engine, IAddonAdapter adapter)
        {
            if (engine == null)
            {
                throw new ArgumentNullException("TalretecAddonBase 생성 실패");
            }
            this.FrameEngine = engine;
            this.AddonAdapter = adapter;
        }

        /// <summary>
        /// Returns null for any input unless a subclass overrides it.
        /// </summary>
        public virtual string OnReceiveAppData(string data, string senderFrameId)
        {
            return null;
        }

        protected abstract bool OnStartup();
        protected abstract void OnShutdown();
    }
}
