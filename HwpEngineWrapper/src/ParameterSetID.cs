namespace HwpEngineWrapper
{
    /// <summary>
    /// Ids of the engine parameter sets the app fills.
    /// </summary>
    public static class ParameterSetID
    {
        public const int CharShape = 0x8001;
        public const int InsertNumber = 0x8010;
        public const int ViewOptions = 0x8011;
        public const int HPARAMETER_VIEWSETTING = 0x8012;
    }
}
