namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Lets a dialog factory limit its search to some assemblies: Compare returns 0 for an
    /// assembly (by simple name) whose dialogs the factory may create.
    /// </summary>
    public interface IDlgAssemblyComparer
    {
        int Compare(string assemblyName);
    }
}
