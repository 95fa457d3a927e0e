namespace Hwp._parameterset
{
    /// <summary>
    /// The parameter sets the status bar's zoom updaters read from a view (HwpViewProxy.GetProperties).
    /// </summary>
    public static class ParameterSetID
    {
        public const int HPARAMETER_VIEWSETTING = HwpEngineWrapper.ParameterSetID.HPARAMETER_VIEWSETTING;
    }
}
