using Talretec.Static;

namespace Hwp
{
    internal sealed partial class HwpAppMain
    {
        /// <summary>
        /// Read by HwpFrame.OpenDocument: while set, word-processor formats other than HWP are
        /// refused. Nothing in this build sets it.
        /// </summary>
        public static bool g_IsCCLMode = false;

        /// <summary>
        /// Runs once per process: frame engine, shell registration, native app engine, DRM module.
        /// Later calls (a command line handed over by another instance) return true at once.
        /// </summary>
        bool InitApp(CommandParser commandParser)
        {
            if (isInitApp)
                return true;

            if (!InitFrameEngine(commandParser))
                return false;

            HwpApp.PreProcessShellCommand(commandParser);

            HwpApp.Instance.CreateInstance();
            bool embedded = commandParser.ShellCommand == CommandParser.ShellCommandType.appEmbedded;
            if (!HwpApp.Instance.InitAppEngine(embedded, commandParser.IsSingleProcessType()))
                return false;
            if (!HwpApp.Instance.PostInitAppEngine())
                return false;

            HwpApp.Instance.RegisterDRMModule();
            HwpApp.Instance.CreateClipboardViewer();

            isInitApp = true;
            return true;
        }
    }
}
