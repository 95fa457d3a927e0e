namespace Hwp
{
    /// <summary>
    /// Control characters of the engine's text stream (a line break inside a paragraph, a paragraph end).
    /// </summary>
    public enum ControlChar
    {
        LINEFEED = 0x0A,
        CARRIAGE_RETURN = 0x0D,
    }
}
