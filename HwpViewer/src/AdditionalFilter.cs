namespace Hwp
{
    /// <summary>
    /// Which extra filters the engine's filter list (HWP_GETFILTEREXTLIST, item PI_doNeed) adds.
    /// </summary>
    public enum AdditionalFilter
    {
        /// <summary>
        /// The filters of the formats the client can import.
        /// </summary>
        AF_CLIENT = 1,
    }
}
