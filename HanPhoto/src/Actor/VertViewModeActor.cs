/*
 * Sets the photo engine's view mode to 0 on each run and always returns true; it holds no state,
 * so Dispose does nothing.
 */
using System;
using Talretec.Controls;

namespace HanPhoto.Actor
{
    class VertViewModeActor : IActor
    {

        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            // Mode 0, as passed to the engine's SetViewMode.
            HanPhotoApp.Instance.PhotoEngineSite.SetViewMode(0);
            return true;
        }

        #endregion

        #region IDisposable 멤버

        public void Dispose()
        {
        }

        #endregion
    }
}
