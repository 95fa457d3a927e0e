/*
 * Sets the engine's zoom directly from the zoom-ratio slider's current value.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class ZoomRatioSliderActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Slider slider = args.Sender as Slider;
            // Unlike the blur and focus-size actors, this passes Cur to the engine without an int
            // cast.
            HanPhotoApp.Instance.PhotoEngineSite.Zoom(slider.Cur);
            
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
