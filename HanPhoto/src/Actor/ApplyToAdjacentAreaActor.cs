/*
 * Copies a check box's state into the engine's contiguous setting, so the adjacent-area option
 * follows the box.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace HanPhoto.Actor
{
    class ApplyToAdjacentAreaActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Check check = args.Sender as Check;
            // IsChecked is a nullable bool, and .Value throws if the box is in the null state.
            HanPhotoApp.Instance.PhotoEngineSite.SetContiguousValue(check.IsChecked.Value);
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
