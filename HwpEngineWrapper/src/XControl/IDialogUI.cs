using BriraTor;

namespace XControl
{
    /// <summary>
    /// The managed dialog as the native dialog code sees it: controls driven by id and method
    /// name, and the end of the dialog.
    /// </summary>
    public interface IDialogUI
    {
        string GetID();

        bool Invoke(string id, string method, ref TalretecParameterSet args, ref TalretecParameterSet result);

        void OnOkByNative();

        void OnCancelByNative();
    }
}
