/*
 * Asks the photo engine site to zoom out one step and always reports success.
 */
using System;
using Talretec.Controls;

namespace HanPhoto.Actor
{
    class ZoomDecActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {            
            HanPhotoApp.Instance.PhotoEngineSite.ZoomOut();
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
