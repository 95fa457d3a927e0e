/*
 * Enables clipboard list commands only when a frame with a layout manager exists and the clipboard
 * manager holds at least one item. The delete-all updater inherits this rule unchanged, and the
 * paste-all updater repeats it in its own class.
 */
namespace HCell.Updater
{
    internal class ClipboardListUpdater : Hcl.Updater.HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
                return false;

            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            if (frame.LayoutManager == null)
                return false;

            // A count of 0 or less disables the command.
            if (BrineVo.ClipboardManagerProxy.GetInstance().GetItemCount() <= 0)
                return false;

            return true;
        }
    }

	/// <summary>
	/// Adds nothing, so delete-all is enabled under exactly the list rule.
	/// </summary>
	internal class ClipboardDeleteAllUpdater : ClipboardListUpdater
	{
	}

	internal class ClipboardPasteAllUpdater : Hcl.Updater.HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (base.OnIsEnabled() == false)
				return false;

			Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.LayoutManager == null)
				return false;

			if (BrineVo.ClipboardManagerProxy.GetInstance().GetItemCount() <= 0)
				return false;

			return true;
		}
	}
}
