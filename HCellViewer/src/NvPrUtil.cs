using BriraTor;

namespace Hcl
{
    /// <summary>
    /// Reads the check items of a shape's non-visual property set (UIHelper.GetNvPrSet), such as
    /// the locked aspect ratio.
    /// </summary>
    internal static class NvPrUtil
    {
        /// <summary>
        /// The item as a check state; null when the set does not hold it.
        /// </summary>
        public static bool? GetCheck(TalretecParameterSet set, int itemId)
        {
            if (set == null || !set.ItemExist(itemId))
            {
                return null;
            }
            return set.GetInt(itemId) != 0;
        }
    }
}
