/*
 * Declares a number-editable updater that inherits HclNumberEditableUpdater unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class BackgroundRemovalMarkThicknessUpdater : HclNumberEditableUpdater
    { 
    }
}
