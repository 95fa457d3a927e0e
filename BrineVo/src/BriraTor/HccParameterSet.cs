namespace BriraTor
{
    /// <summary>
    /// Parameter sets of the shape engine.
    /// </summary>
    public class HccParameterSet
    {
        /// <summary>
        /// Set ids, numbered in the shape engine's range from 0xA000.
        /// </summary>
        public enum ID
        {
            SHADOW = 0xA000,
            TransBgFillMethod = 0xA001,
            Linear = 0xA002
        }
    }
}
