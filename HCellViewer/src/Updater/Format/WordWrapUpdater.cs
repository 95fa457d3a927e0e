/*
 * Computes the checked state from the format info set and disposes the set before returning; a
 * missing frame, helper or set yields false.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hcl.Updater.Format;

internal class WordWrapUpdater : HclCheckableUpdater
{
  protected override bool OnIsChecked()
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null)
      return false;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return false;
    TalretecParameterSet parameterSet = uiHelper.GetFormatInfoSet();
    if (parameterSet == null)
      return false;
    bool isChecked = false;
    if (parameterSet.ItemExist(16385))
    {
      int int32 = parameterSet.GetInt(16385);
      // Item 16385 at 6, 8, 9 or 10 checks the item, and item 16386 at 4 or 5 does the same.
      if (int32 == 6 || int32 == 8 || (int32 == 9 || int32 == 10))
        isChecked = true;
    }
    if (parameterSet.ItemExist(16386))
    {
      int int32 = parameterSet.GetInt(16386);
      if (int32 == 4 || int32 == 5)
        isChecked = true;
    }
    // Only when neither of those matched does 16643 at 1 hand the result to 16387, so 16385 at 7
    // with 16643 and 16387 both at 1 gives true.
    if (!isChecked && parameterSet.ItemExist(16643) && parameterSet.GetInt(16643) == 1)
      isChecked = parameterSet.GetInt(16387) == 1;
    if (parameterSet != null)
    {
      parameterSet.Dispose();
      parameterSet = null;
    }
    return isChecked;
  }
}
