/*
 * Declares an updater that overrides nothing, so it behaves exactly like the base HclUpdater.
 */
namespace HCell.Updater
{
	internal class ExtractTextFromPictureUpdater : Hcl.Updater.HclUpdater
	{
	}
}
