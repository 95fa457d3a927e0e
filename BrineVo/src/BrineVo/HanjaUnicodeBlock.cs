namespace BrineVo
{
    /// <summary>
    /// Unicode block of a Chinese character, numbered as the native hanja utility returns it.
    /// </summary>
    public enum HanjaUnicodeBlock
    {
        None = 0,
        CjkUnifiedIdeographs = 1,
        CjkUnifiedIdeographsExtensionA = 2,
        CjkCompatibilityIdeographs = 3,
    }
}
