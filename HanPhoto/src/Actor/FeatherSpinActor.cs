/*
 * Passes the feather spin box's current value unchanged to the engine's feather setting. This is
 * the same setting FeatherSliderActor changes and the reset button returns to 3.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class FeatherSpinActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Spin spin = args.Sender as Spin;
            HanPhotoApp.Instance.PhotoEngineSite.SetFeatherValue(spin.Cur);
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
