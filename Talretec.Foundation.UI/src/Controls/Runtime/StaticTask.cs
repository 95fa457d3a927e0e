namespace Talretec.Controls.Runtime
{
    /// <summary>
    /// Shared values of the tasks the framework runs for the apps.
    /// </summary>
    public static class StaticTask
    {
        /// <summary>
        /// What a command or message box ended with, as the ids Framework's message boxes return.
        /// </summary>
        public enum CommandResult
        {
            cancel = Framework.IDCANCEL,
        }
    }
}
