/*
 * Base for view items that are checked when the active layout type equals a given value.
 * Subclasses call IsChecked with their layout number.
 */
namespace Hsl.Updater.View
{
    internal class ViewLayoutTypeUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Returns false when there is no frame or layout manager; otherwise it is a plain equality
        /// test against viewType.
        /// </summary>
        protected bool IsChecked(int viewType)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return false;
            }

            var LayoutManager = hslFrame.LayoutManager;
            if (LayoutManager == null)
            {
                return false;
            }

            if (LayoutManager.GetActiveLayoutType() == viewType)
            {
                return true;
            }

            return false;
        }
    }
}
