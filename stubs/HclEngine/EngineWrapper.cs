// Stand-in for the engine-side enumerations of the spreadsheet engine (HclEngine) that
// HclAppModule and the app name: the engine's parameter types (the wrapper's ParameterType has
// the same values) and the parameter ids of the engine's own parameter sets.
namespace HclEngineWrapper
{
    public enum HclParameterType { }

    public enum TalretecParId
    {
        /// <summary>The recently used functions of the formula bar.</summary>
        TALRETEC_RECENT_FUNC = 0x7001,
    }
}
