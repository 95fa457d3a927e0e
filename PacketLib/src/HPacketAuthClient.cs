/*
 * Requests a product authorization from a server and caches the outcome in the registry. A request
 * first loads the cached flag and timestamp from the auth key. It then resolves the server host
 * named by the update key's "Path" value to an IPv4 address and sends an identity built from a
 * SHA-1 hash of product and serial. Server event codes are turned into auth values or numbered
 * errors: 1000s for request steps and 2000s for registry access. An authorized reply stores the
 * current Unix time, while any other nonzero reply clears the flag.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

using System.Net;
using System.Security.Cryptography;
using Microsoft.Win32;
using Drameza.Update;
using System.Reflection;
using System.IO;


namespace PacketLib
{
    /// <summary>
    /// Exposed to COM with an automatic dispatch interface, so script clients can call members
    /// late-bound.
    /// </summary>
    [ComVisible(true)]
    [Guid("6AADABC0-CCCF-4a72-A062-CB341D178F04")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class HPacketAuthClient : IHPacketAuthClient
    {
        /// <summary>
        /// Days a cached authorization stays fresh; zero until SetCheckInterval is called.
        /// </summary>
        int                 days_interval;
        bool                reg_auth;
        /// <summary>
        /// Unix seconds of the last authorized reply, as read back by checkRegistry.
        /// </summary>
        int                 ts_lastCheck;
        /// <summary>
        /// Registry error recorded by checkRegistry; RequestAuth's out parameter shares this name,
        /// so the method reaches the field through this.
        /// </summary>
        int                 res_errCode;
        int sec_timeout = 30;
        string path_updateRegKey = "";
        string path_updateBetaRegKey = "";
        string path_authRegKey = "";

        public HPacketAuthClient()
        {
            // Every default path sits under HKEY_LOCAL_MACHINE, so a write refused for lack of
            // rights comes back as 2003.
            string parent = "HKEY_LOCAL_MACHINE\\SOFTWARE\\TALRETEC\\";
            path_authRegKey = parent + "Shared\\TalretecUpdate\\";
            path_updateRegKey = parent + "Shared\\TalretecUpdate\\_protocol\\tcp\\";
            path_updateBetaRegKey = parent + "Shared\\TalretecUpdate\\_protocol\\tcp_beta\\";
        }
        
        /// <summary>
        /// Replaces only the main update key; the beta fallback path keeps its default.
        /// </summary>
        public void SetUpdateRegKey(string key)
        {
            path_updateRegKey = key;
        }

        public void SetAuthRegKey(string key)
        {
            path_authRegKey = key;
        }
        public void SetCheckInterval(int days)
        {
            days_interval = days;
        }
        public void RequestAuth(string product, string serial,out int res_auth, out int res_errCode)
        {
            // Called to load reg_auth, ts_lastCheck and any registry error into the fields; its
            // return value is not used.
            checkRequired(); // force check

            // Values returned when an early exit leaves them untouched.
            res_auth = -1;
            res_errCode = 0;

            int res_graceCount = 0;

            // A registry read failure stops the request before any network work.
            if (this.res_errCode != 0)
            {
                res_errCode = this.res_errCode;
                return;
            }
            string res_ip = "";
            int res_port =49478;

            try
            {
                string value = (string)Registry.GetValue(path_updateRegKey, "Path", null);
                // When neither key holds a Path value, the null host makes GetIP throw, which
                // lands in 1001.
                if (value == null) value = (string)Registry.GetValue(path_updateBetaRegKey, "Path", null);
                res_ip = GetIP(value);
            }
            catch (Exception ex)
            {
                res_errCode = 1001;
                return;
            }

            PacketComm comm = new PacketComm();

            if (comm.OpenServer(res_ip, res_port) == false)
            {
                res_errCode = 1002;
                return;
            }

            // For example, product "A" and serial "7" hash the text "A/7".
            string unique_id = createUniqueId(product+"/"+serial);
            int res_eventCode = 0;

            if (comm.GetAuth(unique_id, product, serial, 1, ts_lastCheck, false, out res_auth, out res_eventCode, out res_graceCount, sec_timeout) < 0)
            {
                res_errCode = 1003;
                return;
            }
            // Events 101 and 102 are not errors: they set the auth value to 3 or 5 and go on to
            // the registry update.
            if (res_eventCode != 0)
            {
                if (res_eventCode == 1) { res_errCode = 1004; return; }
                if (res_eventCode == 2) { res_errCode = 1005; return; }
                if (res_eventCode == 101) { res_errCode = 0; res_auth = 3; }
                else if (res_eventCode == 102) { res_errCode = 0; res_auth = 5; }
                else { res_errCode = 1000; return; } // Unknown Error
            }

            // Each setRegistry call overwrites res_errCode, so only the last write's result is
            // returned.
            if (res_auth == 1)
            { // authorized
                res_errCode = setRegistry(path_authRegKey, "Auth", "True");
                res_errCode = setRegistry(path_authRegKey, "Auth_TimeStamp", currentTimestamp());
            }
            else if (res_auth != 0)
            {
                res_errCode = setRegistry(path_authRegKey, "Auth", "False");
                // Keeps the previous good timestamp in _Auth_TimeStamp before zeroing the live
                // one; with zero stored, the next checkRequired sees an elapsed span far beyond
                // any interval.
                if(ts_lastCheck>0) res_errCode = setRegistry(path_authRegKey, "_Auth_TimeStamp", ts_lastCheck);
                res_errCode = setRegistry(path_authRegKey, "Auth_TimeStamp", 0);
            }
        }
        /// <summary>
        /// Maps write exceptions to codes: 2001 I/O, 2002 bad argument, 2003 access denied, 2000
        /// anything else, 0 on success. An int value is stored as a DWORD, which checkRegistry
        /// casts back.
        /// </summary>
        int setRegistry(string keyName, string valueName, object value)
        {
            int rslt = 0;
            try
            {
                Registry.SetValue(keyName, valueName, value);
            }
            catch (IOException)
            {
                rslt = 2001;
            }
            catch (ArgumentException)
            {
                rslt = 2002;
            }
            catch (System.Security.SecurityException)
            {
                rslt = 2003;
            }
            catch (UnauthorizedAccessException)
            {
                rslt = 2003;
            }
            catch (Exception ex)
            {
                rslt = 2000;
            }
            return rslt;
        }

        int currentTimestamp()
        {
            // Milliseconds are cut to whole seconds by integer division: 1,700,000,000,999 ms
            // gives 1,700,000,000.
            return (int)((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds / 1000);
        }

        /// <summary>
        /// Returns -1 and sets the error field on failure. Missing values under an existing key
        /// default to "False" and 0. A missing key yields null, which leaves reg_auth unchanged and
        /// sets ts_lastCheck to 0. A timestamp that is not a DWORD fails the cast and is reported
        /// as 2000.
        /// </summary>
        int checkRegistry()
        {
            int res = 0;
            try
            {

                Object value = null;
                value = Registry.GetValue(path_authRegKey, "Auth", "False");
                if (value != null)
                    reg_auth = ((String)value).Equals("True");

                value = Registry.GetValue(path_authRegKey, "Auth_TimeStamp", 0);
                if (value != null)
                    ts_lastCheck = (int)value;
                else ts_lastCheck = 0;
            }
            catch (IOException)
            {
                res_errCode = 2001;
                res = -1; // registry error
            }
            catch (ArgumentException)
            {
                res_errCode = 2002;
                res = -1; // registry error
            }
            catch (System.Security.SecurityException)
            {
                res_errCode = 2003;
                res = -1; // registry error
            }
            catch (Exception e)
            {
                res_errCode = 2000;
                res = -1;  // registry error
            }
            return res;
        }
        /// <summary>
        /// True when the registry read failed, the cached flag is not "True", or whole days since
        /// the last check exceed the interval. For example, 200,000 elapsed seconds give 2 days,
        /// which exceeds an interval of 1 but not one of 2.
        /// </summary>
        bool checkRequired()
        {
            if (checkRegistry() < 0) 
                return true; // check required

            int now_ts = currentTimestamp();

            int diff = (now_ts - ts_lastCheck) / 86400;

            bool bTime = diff > days_interval;

            return !(reg_auth) || bTime;
        }

        public string GetIP(string hostname)
        {
            // Returns the first IPv4 address; if the host has none, FirstOrDefault yields null and
            // ToString throws.
            return Dns.GetHostEntry(hostname).AddressList.FirstOrDefault(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).ToString();
        }
        /// <summary>
        /// Produces "hash;HPacketAuthClient/version;localIPv4", where the hash is 40 lowercase hex
        /// characters from x2 formatting.
        /// </summary>
        string createUniqueId(string seed)
        {
            string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            string producer = "HPacketAuthClient/" + version;
            string ip = GetIP(Dns.GetHostName());

            string hash="";
            using (var sha = new SHA1Managed())
            {
                byte[] textData = Encoding.UTF8.GetBytes(seed);
                byte[] hashData = sha.ComputeHash(textData);
                hash = string.Join("", hashData.Select(b => b.ToString("x2")).ToArray());
            }

            return hash + ";" + producer + ";"+ ip;
        } 

    }
}
