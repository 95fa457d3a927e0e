/*
 * Selects blur style 0 on the photo engine. CircleButtonActor selects style 1, so the two buttons
 * switch the engine's blur style between these two values.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class RectangleButtonActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Button button = args.Sender as Button;
            HanPhotoApp.Instance.PhotoEngineSite.SetBlurStyle(0);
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
