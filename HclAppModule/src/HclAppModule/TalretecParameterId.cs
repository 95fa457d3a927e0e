namespace HclAppModule
{
    /// <summary>
    /// The ids of the engine's own parameter sets that the app builds.
    /// </summary>
    public enum TalretecParameterId
    {
        /// <summary>The recently used functions of the formula bar.</summary>
        RECENTFUNCLIST = HclEngineWrapper.TalretecParId.TALRETEC_RECENT_FUNC
    }
}
