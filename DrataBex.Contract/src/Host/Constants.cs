using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using DrataBex.Host.Contract.Base;
using QRCoder;

namespace DrataBex.Host.Contract
{
    /// <summary>
    /// Shared values and helpers of the DrataBex channel (pipe address, agent lookup, QR pairing
    /// image, payload decryption).
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Name of the agent process and of its executable in the application folder.
        /// </summary>
        public const string AgentName = "DrataBex.Agent";

        private const string PipeRoot = "net.pipe://localhost/DrataBex/";

        /// <summary>
        /// Named pipe address of the host channel of one application for one user.
        /// </summary>
        public static string getHostURL(string appName, string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                userName = Environment.UserName;
            }

            return PipeRoot + appName + "/" + userName;
        }

        /// <summary>
        /// True when the agent program can be reached: it runs already or sits in the application folder.
        /// </summary>
        public static bool IsConnectionEnable()
        {
            if (IsRunningProcessByName(AgentName))
            {
                return true;
            }

            return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AgentName + ".exe"));
        }

        /// <summary>
        /// True when at least one process of that name runs.
        /// </summary>
        public static bool IsRunningProcessByName(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            return processes != null && processes.Length > 0;
        }

        /// <summary>
        /// QR image that a device scans to pair with this user's channel for the given function type.
        /// </summary>
        public static Bitmap CreateQRCode(int type)
        {
            string text = PipeRoot + Environment.UserName + "?type=" + type;

            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q))
            using (QRCode code = new QRCode(data))
            {
                return code.GetGraphic(4);
            }
        }

        /// <summary>
        /// Decrypts a Base64 AES-256 payload of the agent; the key and IV derive from <paramref name="iv"/>
        /// (the channel address).
        /// </summary>
        public static string AESDecrypt256(string data, string iv)
        {
            return Aes256.Decrypt(data, iv);
        }
    }
}
