/*
 * Base for list-style collections of external packages. It extends ArrayList and adds a package
 * name, release project, download folder and download-error flag, which subclasses set, and it
 * requires subclasses to supply WriteUpdateVersion.
 */
using System.Collections;
using EvriLor.Update.UpdateControl.Util;

namespace EvriLor.Update.UpdateControl.Filter
{
    abstract public class ExternalPackageListBase : ArrayList
    {
        public bool DownloadError { get; protected set; }

        public bool m_network_fail;
        public string PackageName { get; protected set; }
        public string ReleaseProject { get; protected set; }
        public string DownloadRoot { get; protected set; }
        

        public virtual bool GetDownloadError()
        {
            return DownloadError;
        }
        public abstract void WriteUpdateVersion();



        /// <summary>
        /// Starts with empty name and project, no error, and the folder from
        /// Path.GetDownloadTempPath.
        /// </summary>
        protected ExternalPackageListBase()
        {
            PackageName = string.Empty;
            ReleaseProject = string.Empty;
            DownloadRoot = Path.GetDownloadTempPath();
            DownloadError = false;
        }




    }
}
