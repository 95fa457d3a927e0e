using System;
using BriraTor;

namespace XControl
{
    /// <summary>
    /// The app side that the native dialog engine calls back: common UI (message boxes, file
    /// dialogs) by method name, and the managed dialog that stands for a native dialog id.
    /// </summary>
    public interface IAgent
    {
        bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result);

        IDialogUI CreateDialogUI(string id, XControlDialogImpl impl);

        IntPtr GetActiveDialogHandle();

        bool IsFrameHandle(IntPtr handle);
    }
}
