/*
 * Supplies the selected index of a select-editable list from the UIHelper's art-effect index. It
 * returns -1, meaning no selection, when either the frame or the helper is missing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;

namespace Hcl.Updater.Picture
{
    internal class PictureArtEffectListUpdater : HclSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return -1;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            return uiHelper.GetPictrueArtEffectIndex();
        }
    }
}
