/*
 * Implementers take a title through SetTitle and report a name through GetName.
 */
namespace Hwp.Dlg
{
    public interface IDialogPageOwner
    {
        void SetTitle(string name);
        string GetName();
    }
}
