/*
 * Actor that asks the shared photo engine site to show the image at its actual size, and always
 * reports success to the caller.
 */
using System;
using Talretec.Controls;

namespace HanPhoto.Actor
{
    class ActualSizeActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            HanPhotoApp.Instance.PhotoEngineSite.ActualSize();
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
