/*
 * Inherits HclTFOHideInEditingUpdater unchanged, so CheckTFOHide also runs on the widget when it
 * is shown.
 */
namespace Hcl.Updater.Edit
{

    class ConvertKoreanDlgUpdater : HclTFOHideInEditingUpdater
    {
    }
}
