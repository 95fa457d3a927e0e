/*
 * Two updaters enable a widget only while the current frame has a DocProxy whose
 * IsFindReplaceDXFAssigned returns true; the find updater passes true and the replace updater
 * passes false.
 */
using HclAppModule;
using HclEngineWrapper;
namespace Hcl.Updater.CellFormat
{
    class FNRFindDXFRemoveUpdater : HclUpdater
    {
		protected override bool OnIsEnabled()
		{
			if (HclApp.Instance.Current == null || HclApp.Instance.Current.DocProxy == null)
			{
				return false;
			}
			return HclApp.Instance.Current.DocProxy.IsFindReplaceDXFAssigned(true);
		}
	}
    class FNRReplaceDXFRemoveUpdater : HclUpdater
    {
		protected override bool OnIsEnabled()
		{
			if (HclApp.Instance.Current == null || HclApp.Instance.Current.DocProxy == null)
			{
				return false;
			}
			return HclApp.Instance.Current.DocProxy.IsFindReplaceDXFAssigned(false);
		}
	}
}
