/*
 * Sends the focus-size spin box's value, cast to int so any fraction is dropped, to the same
 * engine setter FocusSizeSliderActor uses.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class FocusSizeSpinActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Spin spin = args.Sender as Spin;
            HanPhotoApp.Instance.PhotoEngineSite.SetFocusSize((int)spin.Cur);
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
