namespace BrineVo
{
    /// <summary>
    /// Input kind checked by HanjaUtilProxy.IsValid; passed to the native utility unchanged.
    /// </summary>
    public enum HanjaInputType
    {
    }
}
