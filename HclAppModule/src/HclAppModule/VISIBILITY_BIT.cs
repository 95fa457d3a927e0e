namespace HclAppModule
{
    /// <summary>
    /// The bits of the formula bar controls UIHelper.GetEqBarControlsState reports visible.
    /// </summary>
    public static class VISIBILITY_BIT
    {
        public const int NameVisible = 0x01;
        public const int FunctionVisible = 0x02;
        public const int EditCancelVisible = 0x04;
        public const int EditConfirmVisible = 0x08;
        public const int ExpandVisible = 0x10;
    }
}
