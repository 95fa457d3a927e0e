/*
 * Selects blur style 1 on the photo engine. RectangleButtonActor selects style 0, so the two
 * buttons switch the engine's blur style between these two values.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class CircleButtonActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Button button = args.Sender as Button;
            HanPhotoApp.Instance.PhotoEngineSite.SetBlurStyle(1);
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
