/*
 * Checked exactly when the active layout type equals 1.
 */
namespace Hsl.Updater.View
{
    internal class ViewNormalShowUpdater : ViewLayoutTypeUpdater
    {
        protected override bool OnIsChecked()
        {
            return IsChecked(1);
        }
    }
}
