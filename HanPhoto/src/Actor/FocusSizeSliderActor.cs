/*
 * Sends the focus-size slider's value to the engine. FocusSizeSpinActor drives the same setter
 * from a spin box.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class FocusSizeSliderActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Slider slider = args.Sender as Slider;
            // The int cast drops any fraction, so 12.6 becomes 12.
            HanPhotoApp.Instance.PhotoEngineSite.SetFocusSize((int)slider.Cur);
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
