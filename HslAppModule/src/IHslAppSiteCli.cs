using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The app-level callbacks of the native app: frames it creates, the smart tag, help and the external add-ins.
    /// </summary>
    public interface IHslAppSiteCli
    {
        HslFrameProxy CreateFrame([MarshalAs(UnmanagedType.U1)] bool isShow, [MarshalAs(UnmanagedType.U1)] bool isNewDoc);
        IHslSmartTagCtrlCli CreateSmartTag();
        void DoHTMLHelp(string relativeHelp);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsUseableExternalAddin(int addinType);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ExecuteExternalAddinCommand(int addinType, int commandId, int value);
        void OnNotifyFileSaveComplete(string filePath);
    }
}
