/*
 * Uses the same enabling test as the insert updater: a frame must be open, and the shared
 * CurrentData item must exist and have isModify false.
 */
namespace Hcl.Updater.Translate
{
    class TranslateOverwriteUpdater : HclUpdater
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
