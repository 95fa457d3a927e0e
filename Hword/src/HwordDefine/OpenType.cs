namespace HwordDefine
{
    /// <summary>
    /// Which frame a document opens in.
    /// </summary>
    public enum OpenType
    {
        NONE = 0,
        DOCUMENT = 1,
        OPEN_CURFRAME = 2,
        OPEN_NEWFRAME = 3,
    }
}
