namespace Hcl
{
    /// <summary>
    /// What a protected sheet still allows, as asked of HclDocProxy.GetEnableSheetProtection.
    /// </summary>
    internal enum ProtectionAllowImpl
    {
        /// <summary>Only unlocked cells may be selected.</summary>
        SELECTUNLOCKED = 0x2,
    }
}
