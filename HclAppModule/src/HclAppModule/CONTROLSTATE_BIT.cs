namespace HclAppModule
{
    /// <summary>
    /// The bits of the formula bar controls UIHelper.GetEqBarControlsState reports enabled.
    /// </summary>
    public static class CONTROLSTATE_BIT
    {
        public const int NameEnabled = 0x01;
        public const int FunctionEnabled = 0x02;
        public const int EditCancelEnabled = 0x04;
        public const int EditConfirmEnabled = 0x08;
        public const int DialogEnabled = 0x10;
        public const int ExpandEnabled = 0x20;
        public const int EditEnabled = 0x40;
    }
}
