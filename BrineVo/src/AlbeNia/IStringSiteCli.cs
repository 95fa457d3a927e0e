namespace AlbeNia
{
    /// <summary>
    /// The site a native dialog reads its strings from; the app's framework object is passed as
    /// it. No code here calls a member of it.
    /// </summary>
    public interface IStringSiteCli
    {
    }
}
