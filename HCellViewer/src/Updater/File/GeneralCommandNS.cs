namespace Hcl.Updater.File
{
    /// <summary>
    /// General commands of the engine that are asked through the UI helper.
    /// </summary>
    internal static class GeneralCommandNS
    {
        internal enum eCOMMAND_UIHELPER
        {
            CMD_CAN_SET_PRINT_AREA = 0x7100,
        }
    }
}
