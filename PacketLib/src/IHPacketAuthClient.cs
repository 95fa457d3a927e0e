/*
 * COM contract that lets clients set the registry key paths and request an authorization with its
 * result and error codes.
 */
using System;
using System.Runtime.InteropServices;

namespace PacketLib
{
    [ComVisible(true)]
    [Guid("47EEB4BC-C5CB-4c80-BF99-2140E74D2015")]
    public interface IHPacketAuthClient
    {
        void SetUpdateRegKey(string key);
        void SetAuthRegKey(string key);

        void RequestAuth(string product, string serial, out int res_auth, out int res_errCode);
    }
}
