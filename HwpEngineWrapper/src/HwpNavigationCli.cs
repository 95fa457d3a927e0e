/*
 * A process-wide object reached only through Instance, since the constructor is private; the first
 * read creates it. InitializeLifetimeService returns null, giving remote proxies an infinite
 * lease, and Dispose and the finalizer release nothing.
 */
using std;
using System;

using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace HwpEngineWrapper
{
    public class HwpNavigationCli : MarshalByRefObject, IDisposable
    {
        static HwpNavigationCli s_Instance = null;
        public static HwpNavigationCli Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HwpNavigationCli();
                }

                return s_Instance;
            }
        }

        private HwpNavigationCli()
        {
        }

        ~HwpNavigationCli()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(Boolean disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// LinkDemand requires the immediate caller to hold unmanaged-code permission when it links
        /// to this override.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override Object InitializeLifetimeService()
        {
            return null;
        }
    }
}
