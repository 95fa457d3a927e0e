namespace HwpEngineWrapper
{
    /// <summary>
    /// Ids of the extra buttons of the file dialogs.
    /// </summary>
    public static class ToolCommandID
    {
        public const int TOOL_OPEN = 1;
        public const int TOOL_READONLY = 2;
        public const int TOOL_COPYOPEN = 3;
        public const int TOOL_PASSWORD = 4;
        public const int TOOL_SAVESETTING = 5;
        public const int TOOL_SAVE = 6;
        public const int TOOL_SAVEAUTO = 7;
    }
}
