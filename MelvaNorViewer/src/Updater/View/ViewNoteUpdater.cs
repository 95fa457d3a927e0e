/*
 * Checked exactly when the active layout type equals 3.
 */
namespace Hsl.Updater.View
{
    internal class ViewNoteUpdater : ViewLayoutTypeUpdater
    {
        protected override bool OnIsChecked()
        {
            return IsChecked(3);
        }
    }
}
