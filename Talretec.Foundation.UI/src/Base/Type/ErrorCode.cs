namespace Talretec.Base.Type
{
    /// <summary>
    /// Reason given to Debug.AssertThrow.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// An argument that must not be null was null.
        /// </summary>
        NullArgument,
    }
}
