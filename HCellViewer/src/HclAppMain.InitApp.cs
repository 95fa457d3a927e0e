namespace Hcl
{
    sealed partial class HclAppMain
    {
        /// <summary>
        /// Starts the frame engine, then the native spreadsheet engine with its DRM module, once
        /// per process; a later call returns true at once. The shell's Embedding and Automation
        /// switches start the engine for OLE embedding or automation.
        /// </summary>
        private bool InitApp(HclCommandParser commandParser)
        {
            if (isInitApp)
                return true;

            if (commandParser.IsXlMode)
                automationMode = HCLAUTO_MODE.HCLAUTO_EXCEL_MODE;

            if (!InitFrameEngine())
                return false;

            if (!HclApp.Instance.CreateAppEngine())
                return false;

            bool embedded = commandParser.ShellCommand == Talretec.Static.CommandParser.ShellCommandType.appEmbedded;
            bool automated = commandParser.ShellCommand == Talretec.Static.CommandParser.ShellCommandType.appAutomated;
            HclApp.Instance.InitAppEngine(embedded, automated, (int)automationMode);

            if (!HclApp.Instance.PostInitAppEngine())
                return false;

            HclApp.Instance.RegisterDRMModule();

            isInitApp = true;
            return true;
        }
    }
}
