/*
 * Makes the button's enabled state depend on both the base updater and whether the current frame
 * enables one action.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    class PictureArtEffectButtonUpdater : HclUpdater
    {
        /// <summary>
        /// Returns false at once when the base check fails or when there is no frame; only then is
        /// the frame's action 45650 consulted.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (false == base.OnIsEnabled())
            {
                return false;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == (object)frame)
            {
                return false;
            }

            return frame.IsEnabledAction(45650);
        }
    }
}
