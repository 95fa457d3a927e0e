using System;
using System.Collections.Generic;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Hands out the updater of each name (one instance per name) and asks the frames to refresh
    /// their widgets through them.
    /// </summary>
    public sealed class UpdaterManager : IDisposable
    {
        private Dictionary<string, IUpdater> updaters = new Dictionary<string, IUpdater>();
        private UpdaterFactory updaterFactory;
        private bool disposed;

        public UpdaterManager(Engine engine)
        {
            this.Engine = engine;
            this.updaterFactory = new UpdaterFactory();
        }

        private Engine Engine { get; set; }

        /// <summary>
        /// Setting another factory drops the updaters made by the old one.
        /// </summary>
        public UpdaterFactory UpdaterFactory
        {
            get { return this.updaterFactory; }
            set
            {
                this.updaterFactory = value;
                this.updaters.Clear();
            }
        }

        /// <summary>
        /// Returns the updater of the name, creating it on first use; null when none exists.
        /// </summary>
        public IUpdater GetAt(string updaterName)
        {
            if (string.IsNullOrEmpty(updaterName) || this.updaterFactory == null)
                return null;

            IUpdater updater;
            if (!this.updaters.TryGetValue(updaterName, out updater))
            {
                updater = this.updaterFactory.Create(updaterName);
                this.updaters.Add(updaterName, updater);
            }
            return updater;
        }

        /// <summary>
        /// Refreshes the widgets for the flag bits: the current frame, or every frame when
        /// allFrames is true (frames that are not current keep the bits until they are).
        /// </summary>
        public void Update(int flag, FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Loaded, bool allFrames = true)
        {
            if (this.Engine == null || this.Engine.FrameSite == null)
                return;

            if (allFrames && this.Engine.FrameSite.Frames != null)
            {
                foreach (FrameWindow frame in new List<FrameWindow>(this.Engine.FrameSite.Frames.Values))
                {
                    frame.UpdateUsingPriority(flag, updatePriority);
                }
            }
            else
            {
                this.Engine.FrameSite.Update(flag, updatePriority);
            }
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            foreach (IUpdater updater in this.updaters.Values)
            {
                IDisposable disposable = updater as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            this.updaters.Clear();
            this.Engine = null;
            this.disposed = true;
        }
    }
}
