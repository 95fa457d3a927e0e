/*
 * A process-wide wrapper reached through Instance, which builds one object on the first read; the
 * constructor is public, so other instances can still be made. The native pointer starts null and
 * Dispose touches nothing.
 */
using std;
using System;

using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace HwpEngineWrapper
{
    public class HwpFrequentComponentCli : MarshalByRefObject, IDisposable
    {
        static HwpFrequentComponentCli s_Instance = null;
        unsafe private HwpFrequentComponentNative* m_FrequentComponent;

        unsafe public HwpFrequentComponentCli()
        {
            m_FrequentComponent = null;
		}
		
        ~HwpFrequentComponentCli()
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

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override Object InitializeLifetimeService()
        {
            return null;
        }


        public static HwpFrequentComponentCli Instance
        {
            get 
            {
                if (s_Instance == null) 
                {
                    s_Instance = new HwpFrequentComponentCli();
                }
            
                return s_Instance;
            }
        }
    }
}
