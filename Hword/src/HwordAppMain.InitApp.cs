namespace Hword
{
    public sealed partial class HwordAppMain
    {
        /// <summary>
        /// Starts the frame engine and then the native app engine with its DRM module, once per
        /// process; a later call returns true at once. The shell's Embedding switch is handed to
        /// CreateNativeInstance, which starts the same native app for it.
        /// </summary>
        private bool InitApp(Talretec.Static.CommandParser commandParser)
        {
            if (IsInitApp)
                return true;

            if (!InitFrameEngine())
                return false;

            bool embedded = commandParser.ShellCommand == Talretec.Static.CommandParser.ShellCommandType.appEmbedded;
            if (!HwordApp.Instance.CreateNativeInstance(embedded))
                return false;

            HwordApp.Instance.InitAppEngine();
            if (!HwordApp.Instance.PostInitAppEngine())
                return false;

            HwordApp.Instance.RegisterDRMModule();

            IsInitApp = true;
            return true;
        }
    }
}
