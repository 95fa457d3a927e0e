using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;

namespace EvriLor.Update.UpdateControl.Util
{
    /// <summary>
    /// Identifies this machine in the reports sent to the update server.
    /// </summary>
    internal class SystemInfo
    {
        static readonly string REG_KEY_UNIQUEID = "UniqueID";

        /// <summary>
        /// The id kept in the update key, made once so that every report of this machine carries
        /// the same one.
        /// </summary>
        public static string GetUniqueID()
        {
            RegistryKey key = null;
            RegistryConfig.OpenWriteUpdateHKLM(ref key);
            if (key == null)
                return string.Empty;
            object value = key.GetValue(REG_KEY_UNIQUEID);
            if (value == null)
            {
                value = Guid.NewGuid().ToString("B").ToUpper();
                key.SetValue(REG_KEY_UNIQUEID, value, RegistryValueKind.String);
            }
            return value.ToString();
        }

        /// <summary>
        /// The first IPv4 address of this host, or an empty string.
        /// </summary>
        public static string GetIP()
        {
            try
            {
                foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                        return address.ToString();
                }
            }
            catch
            {
            }
            return string.Empty;
        }
    }
}
