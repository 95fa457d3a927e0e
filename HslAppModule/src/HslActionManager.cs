using System;
using BriraTor;

namespace HslAppModule
{
    /// <summary>
    /// The HslActionManager proxy for Singleton.
    /// </summary>
    public partial class HslActionManager : IActionManagerCli, IDisposable
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        private HslActionManager()
        {
        }

        /// <summary>
        /// Gets the instance of proxy manager for Singleton.
        /// </summary>
        public static HslActionManager GetInstance()
        {
            // This lazy creation is not synchronized, so concurrent first calls could create two
            // instances.
            if (s_instance == null)
            {
                s_instance = new HslActionManager();
            }
            return s_instance;
        }

        private void FreeManagedResource()
        {
        }

        private void FreeUnManagedResource()
        {
        }

        /// <summary>
        /// Releases all resources
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both release helpers are empty, so disposing has no effect apart from suppressing
            // finalization.
            if (disposing)
            {
                FreeManagedResource();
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

        private static HslActionManager s_instance = null;
    }
}
