/*
 * Sets the engine's view mode to 2, the same value the straighten workspace applies when it opens,
 * and always reports success.
 */
using System;
using Talretec.Controls;

namespace HanPhoto.Actor
{
    class SingleViewModeActor : IActor
    {

        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            HanPhotoApp.Instance.PhotoEngineSite.SetViewMode(2);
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
