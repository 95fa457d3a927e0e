/*
 * Feeds the blur slider's current value to the engine's blur intensity. BlurSpinActor drives the
 * same setter from a spin box.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class BlurSliderActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Slider slider = args.Sender as Slider;
            // The int cast drops any fraction, so a Cur of 7.9 sends 7.
            HanPhotoApp.Instance.PhotoEngineSite.SetBlurIntensity((int)slider.Cur);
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
