namespace HslAppModule
{
    /// <summary>
    /// Has no state or behaviour.
    /// </summary>
    public class HslBasePath
    {
        public HslBasePath() { }
    }
}
