/*
 * Enables the button only when a current frame exists and enables action 54054.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HclAppModule;

namespace Hcl.Updater.Tool
{
    class MacroToolBoxButtonUpdater : HclUpdater
    {
        /// <summary>
        /// The base OnIsEnabled is not consulted here, unlike PictureArtEffectButtonUpdater, so the
        /// frame's action alone decides.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (null == (object)frame)
            {
                return false;
            }

            return frame.IsEnabledAction(54054);
        }
    }
}
