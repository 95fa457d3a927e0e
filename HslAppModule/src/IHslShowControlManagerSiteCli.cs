using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The remote show-control callbacks of the native show control manager.
    /// </summary>
    public interface IHslShowControlManagerSiteCli
    {
        void Notification(int state);
        void StatusChangeNotification(int state, int data);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsConnectRemoteService();
    }
}
