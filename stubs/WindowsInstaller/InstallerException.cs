// Stand-in for Windows Installer (msi.dll): the error Microsoft.Deployment.WindowsInstaller raises
// when an installer call fails.
using System.Runtime.InteropServices;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class InstallerException : ExternalException
    {
        public InstallerException(string msg)
            : base(msg)
        {
        }
    }
}
