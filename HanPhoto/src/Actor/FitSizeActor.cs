/*
 * Asks the photo engine site to fit the image to the window, and always reports success.
 */
using System;
using Talretec.Controls;

namespace HanPhoto.Actor
{
    class FitSizeActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            HanPhotoApp.Instance.PhotoEngineSite.FitWindow();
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
