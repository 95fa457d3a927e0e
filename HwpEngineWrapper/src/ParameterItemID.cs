namespace HwpEngineWrapper
{
    /// <summary>
    /// Item ids of the engine parameter sets (set_item).
    /// </summary>
    public static class ParameterItemID
    {
        public const int CharShape_ShowType = 0x4001;
        public const int InsertNumber_Code = 0x4002;
        public const int ViewOptions_ZoomType = 0x4003;
        public const int ViewOptions_ZoomRatio = 0x4004;
    }
}
