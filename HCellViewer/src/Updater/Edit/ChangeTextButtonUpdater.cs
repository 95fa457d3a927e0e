namespace Hcl.Updater.Edit
{

    class ChangeTextButtonUpdater : HclUpdater
    {
        /// <summary>
        /// Like similar buttons, this checks for a missing current frame.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            return HclApp.Instance.Current != null && HclApp.Instance.Current.IsEnabledAction(53796);
        }
    }
}
