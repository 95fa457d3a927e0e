namespace BrineVo
{
    /// <summary>
    /// Option of the hanja conversion; passed to the native utility unchanged.
    /// </summary>
    public enum ToHanjaOptionType
    {
    }
}
