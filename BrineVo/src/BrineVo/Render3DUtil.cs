namespace BrineVo
{
    /// <summary>
    /// The engine's 3D renderer, which the 3D shape panels need.
    /// </summary>
    public class Render3DUtil
    {
        /// <summary>
        /// Whether the 3D renderer has started; the 3D shape panels stay hidden until it has.
        /// </summary>
        public static bool IsStarted()
        {
            return Module1.Render3DIsStarted();
        }
    }
}
