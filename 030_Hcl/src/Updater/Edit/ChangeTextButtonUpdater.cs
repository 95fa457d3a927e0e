namespace Hcl.Updater.Edit
{

    class ChangeTextButtonUpdater : HclUpdater
    {
        /// <summary>
        /// Unlike similar buttons, this does not check for a missing current frame.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            return HclApp.Instance.Current.IsEnabledAction(53796);
        }
    }
}
