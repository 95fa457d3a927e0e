namespace BrineVo
{
    /// <summary>
    /// The programs whose add-in modules the native add-in manager counts.
    /// </summary>
    public enum AddonModuleProgramType
    {
        INDEPENDENT = 0,
        e_Module_Hcell = 1
    }

    public class AddonManagerUtilProxy
    {
        /// <summary>
        /// Static pass-through; no native object is kept.
        /// </summary>
        public static uint GetEnabledModuleCount(AddonModuleProgramType type)
        {
            return NativeMethods.AddonManagerUtil_GetEnabledModuleCount((int)type);
        }
    }
}
