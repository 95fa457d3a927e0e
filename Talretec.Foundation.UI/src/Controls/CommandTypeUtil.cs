namespace Talretec.Controls
{
    public static class CommandTypeUtil
    {
        /// <summary>
        /// True for a preview run (the value is shown but not yet applied).
        /// </summary>
        public static bool IsPrevious(CommandType commandType)
        {
            return commandType == CommandType.Previous;
        }

        /// <summary>
        /// True for a command sent by the chat assistant.
        /// </summary>
        public static bool IsChatbot(CommandType commandType)
        {
            return commandType == CommandType.CHATCOMMAND;
        }
    }
}
