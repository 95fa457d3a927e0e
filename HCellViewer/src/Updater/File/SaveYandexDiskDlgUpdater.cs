/*
 * Enables the widget according to the SUPPORT_DROPBOX app property, passing true by reference as
 * the starting value.
 */
namespace Hcl.Updater.File
{
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class SaveYandexDiskDlgUpdater : HclFileUpdater
    {
        protected override bool OnIsEnabled()
        {
            bool bEnable = true;
            HclApp.Instance.AppProperty.GetProperty(PropertyType.SUPPORT_DROPBOX, ref bEnable); // 현재 Dropbox와 동일한 속성 사용
            return bEnable;
        }
    }
}
