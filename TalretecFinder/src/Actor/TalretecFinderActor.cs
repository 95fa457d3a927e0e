using System;

using Talretec.Controls;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Base class for the finder's commands: Run calls OnInit, then OnRun, and refreshes the view
    /// only when OnRun returns true.
    /// </summary>
    class TalretecFinderActor : IActor, IDisposable
    {
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;
        }

        public bool Run(RunEventArgs args)
        {
            if (OnInit() == false)
                return false;

            bool ret = OnRun(args);
            if (ret == true && TalretecFinderApp.Instance.View != null)
            {
                TalretecFinderApp.Instance.View.Update(-1);
            }

            return ret;
        }

        protected virtual bool OnInit()
        {
            return true;
        }

        protected virtual bool OnRun(RunEventArgs args)
        {
            return true;
        }
    }
}
