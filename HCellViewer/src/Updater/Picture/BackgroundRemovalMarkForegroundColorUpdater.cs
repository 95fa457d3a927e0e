/*
 * Binds an HclColorPickerUpdater to ParameterType.BACKGROUND_REMOVAL_MARK_FOREGROUND_COLOR through
 * its constructor and overrides nothing else.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;
using BrineVo;

namespace Hcl.Updater.Picture
{
    internal class BackgroundRemovalMarkForegroundColorUpdater : HclColorPickerUpdater
    {
        public BackgroundRemovalMarkForegroundColorUpdater() : base(ParameterType.BACKGROUND_REMOVAL_MARK_FOREGROUND_COLOR)
        {
        }
    }
}
