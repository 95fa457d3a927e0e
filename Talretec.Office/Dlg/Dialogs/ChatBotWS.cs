using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Passes the app's answers to the chat bot page (the assistant workspace of the current
    /// frame).
    /// </summary>
    public static class ChatBotWS
    {
        /// <summary>
        /// Prefix of the commands that are answers for the chat bot page.
        /// </summary>
        public const string CommandPrefix = "TalretecChatBot_";

        /// <summary>
        /// Sends "TalretecChatBot_&lt;name&gt;" with its arguments to the page as message
        /// &lt;name&gt;. False when there is no engine, no open assistant or the command is not
        /// one of these answers.
        /// </summary>
        public static bool ChatBotCommand(Engine engine, string commandName, string commandArgs)
        {
            if (engine == null || engine.OfficeAIManager == null || string.IsNullOrEmpty(commandName) ||
                commandName.StartsWith(CommandPrefix) == false)
            {
                return false;
            }

            if (engine.FrameSite == null || engine.FrameSite.CurrentFrame == null)
            {
                return false;
            }

            IOfficeAIWidget widget = engine.OfficeAIManager.OfficeAIWorkspace;
            if (widget == null)
            {
                return false;
            }

            widget.SendMessage(commandName.Substring(CommandPrefix.Length), commandArgs ?? string.Empty);
            return true;
        }
    }
}
