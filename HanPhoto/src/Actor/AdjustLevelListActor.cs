/*
 * Handles a selection in a list nested inside an expander. The expander's Id names the adjustment,
 * and the selected row index becomes the step passed to HanPhotoSimpleAdjust.ProgressAdjustView,
 * with the expand flag set to true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace HanPhoto.Actor
{
    class AdjustLevelListActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            List list = args.Sender as List;

            // The list must sit directly inside an Expander whose Id is an ExpanderId member name.
            // Otherwise the cast gives null or Enum.Parse throws.
            Expander expander = list.Parent as Expander;
            ExpanderId id = (ExpanderId)Enum.Parse(typeof(ExpanderId), expander.Id);
            HanPhotoSimpleAdjust hanPhotoSimpleAdjust = new HanPhotoSimpleAdjust();

            hanPhotoSimpleAdjust.ProgressAdjustView((int)id, list.SelectedIndex, true);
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
