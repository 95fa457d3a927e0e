namespace Hcl.Actor
{
    /// <summary>
    /// Checks shared by the Hcl actors.
    /// </summary>
    internal static class HclActorHelper
    {
        /// <summary>
        /// Whether the DRM module lets the command run on the current document.
        /// </summary>
        public static bool CheckDRMExecute(HclCommand command)
        {
            if (command == null)
            {
                return false;
            }
            return command.IsDRMCheckExecute();
        }
    }
}
