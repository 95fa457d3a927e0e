namespace Hsl.Updater
{
    /// <summary>
    /// Checkable updater whose checked state comes from the current frame's action state for this
    /// updater's ActionId.
    /// </summary>
    internal class HslCheckableUpdater : HslUpdater
    {
        protected virtual bool OnIsChecked()
        {
            var hslFrame = HslApp.Instance.Current;
            // With no current frame the item reads as unchecked rather than failing.
            if (hslFrame == null)
            {
                return false;
            }

            return hslFrame.IsCheckedAction(ActionId);
        }
    }
}
