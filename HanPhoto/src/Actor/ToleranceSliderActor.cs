/*
 * Passes the tolerance slider's current value to the engine without a cast. ToleranceSpinActor
 * sets the same value, and the reset button returns it to 15.0.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class ToleranceSliderActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Slider slider = args.Sender as Slider;
            HanPhotoApp.Instance.PhotoEngineSite.SetToleranceValue(slider.Cur);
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
