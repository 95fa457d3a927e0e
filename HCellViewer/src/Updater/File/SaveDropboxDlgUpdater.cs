/*
 * Enables the widget according to the SUPPORT_DROPBOX app property, starting from true before
 * GetProperty is called.
 */
namespace Hcl.Updater.File
{
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class SaveDropboxDlgUpdater : HclFileUpdater
    {
        protected override bool OnIsEnabled()
        {
            bool bEnable = true;
            HclApp.Instance.AppProperty.GetProperty(PropertyType.SUPPORT_DROPBOX, ref bEnable);
            return bEnable;
        }
    }
}
