/*
 * Feeds the blur spin box's current value to the engine's blur intensity, the same setter
 * BlurSliderActor uses. The int cast drops any fraction.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class BlurSpinActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Spin spin = args.Sender as Spin;
            HanPhotoApp.Instance.PhotoEngineSite.SetBlurIntensity((int)spin.Cur);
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
