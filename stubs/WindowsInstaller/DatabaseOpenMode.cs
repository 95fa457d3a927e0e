// Stand-in for Windows Installer (msi.dll): the open mode of Microsoft.Deployment.WindowsInstaller.Database.
namespace Microsoft.Deployment.WindowsInstaller
{
    public enum DatabaseOpenMode
    {
        Direct = 2
    }
}
