namespace BrineVo
{
    /// <summary>
    /// Input kind of HanjaUtilProxy.SearchMatchWord.
    /// </summary>
    public enum InputHanjaType
    {
    }
}
