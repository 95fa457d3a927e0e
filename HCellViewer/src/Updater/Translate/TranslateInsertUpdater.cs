/*
 * Enables its command only when a frame is open and TranslateResultUpdater.CurrentData holds an
 * item whose isModify flag is false; in every other case the command stays disabled.
 */
namespace Hcl.Updater.Translate
{
    class TranslateInsertUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (HclApp.Instance.Current == null)
                return false;

            HclAppModule.TranslateData currentData = TranslateResultUpdater.CurrentData;
            if (currentData == null)
                return false;

            if (currentData.isModify)
                return false;

            return true;
        }
    }
}
