/*
 * Base for list-style collections of product updates. On top of ArrayList it carries package name,
 * release project, release delta and download folder, and requires subclasses to report the
 * possible begin and end delta and to write the update version.
 */
using System.Collections;
using EvriLor.Update.UpdateControl.Util;

namespace EvriLor.Update.UpdateControl.Filter
{
    abstract public class ProductListBase : ArrayList
    {
        public bool m_network_fail;

        public string PackageName { get; protected set; }

        public string ReleaseProject { get; protected set; }

        public int ReleaseDelta { get; protected set; }

        public string DownloadRoot { get; protected set; }

        public abstract int GetPossibleBeginDelta();

        public abstract int GetPossibleEndDelta();

        public virtual bool GetOnlySelfUpdate()
        {
            return false;
        }

        /// <summary>
        /// Unlike the external package base, this default never reports a download error;
        /// subclasses can override it.
        /// </summary>
        public virtual bool GetDownloadError()
        {
            return false;
        }

        public abstract void WriteUpdateVersion();

        protected ProductListBase()
        {
            PackageName = string.Empty;
            ReleaseProject = string.Empty;
            ReleaseDelta = 0;
            DownloadRoot = Path.GetDownloadTempPath();
        }
    }
}
