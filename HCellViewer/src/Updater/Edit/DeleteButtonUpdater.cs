/*
 * Enables the widget only when a current frame exists and that frame reports action 53552 as
 * enabled.
 */
namespace Hcl.Updater.Edit
{
    class DeleteButtonUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;
            return frame.IsEnabledAction(53552);
        }
    }
}
