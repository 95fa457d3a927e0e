namespace HclAppModule
{
    /// <summary>
    /// The range of action ids the engine gives the actions of add-on modules.
    /// </summary>
    public class AddonActionManagerProxy
    {
        /// <summary>The first action id of add-on actions.</summary>
        public static unsafe int GetAddonActionIdStart()
        {
            return Module1.GetAddonActionIdStart(Module1.GetAddonActionManager());
        }
    }
}
