/*
 * Checks a downloaded file in two stages. First, VerifyFile asks WinVerifyTrust to check the
 * Authenticode signature, with no UI and no revocation check. Only a zero result goes on to the
 * second stage, where the signer certificate's subject is split into its parts and matched against
 * the allowed O= and CN= lists. VerifyFile builds the native structures by hand and keeps the file
 * info in unmanaged memory, which it releases in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace EvreRio
{
    /// <summary>
    /// The download check of HttpService: a downloaded file must carry a valid Authenticode
    /// signature (checked by the system's trust provider, WinVerifyTrust) whose signer's subject
    /// names one of the organizations (O=) and one of the common names (CN=) the update server
    /// gave.
    /// </summary>
    internal class UpdateMain
    {
        /// <summary>
        /// retValue: the WinVerifyTrust result (0 for a valid signature), -1 when the system
        /// cannot check signatures, 1 when the signer is not one of the listed ones.
        /// </summary>
        public bool CheckDigitalSignature(string filePath, out int retValue, List<string> signO, List<string> signCN)
        {
            try
            {
                retValue = VerifyFile(filePath);
            }
            catch (Exception)
            {
                // Any exception from the native call or its marshalling becomes -1, so the caller
                // gets a plain false instead of an exception.
                retValue = -1;
            }
            if (retValue != 0)
                return false;

            List<string> subject = new List<string>();
            // The subject is split on commas and each part is trimmed. For example, "CN=Example,
            // O=Example Ltd, C=US" gives "CN=Example", "O=Example Ltd" and "C=US". A list entry
            // must equal a whole part, including its "O=" or "CN=" prefix.
            foreach (string part in X509Certificate.CreateFromSignedFile(filePath).Subject.Split(','))
                subject.Add(part.Trim());
            // A null list fails here, and so does an empty one, because Exists then finds no
            // match.
            if (signO == null || signCN == null || !signO.Exists(subject.Contains) || !signCN.Exists(subject.Contains))
            {
                retValue = 1;
                return false;
            }
            return true;
        }

        private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
        private const uint WTD_UI_NONE = 2;
        private const uint WTD_REVOKE_NONE = 0;
        private const uint WTD_CHOICE_FILE = 1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO
        {
            public uint cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct WINTRUST_DATA
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
        }

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid action, ref WINTRUST_DATA data);

        private static int VerifyFile(string filePath)
        {
            WINTRUST_FILE_INFO file = new WINTRUST_FILE_INFO();
            // cbStruct must hold the marshalled size so the native side can tell which structure
            // layout it received.
            file.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
            file.pcwszFilePath = filePath;
            IntPtr pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            try
            {
                // false is passed because the freshly allocated block holds no earlier structure
                // that would need freeing.
                Marshal.StructureToPtr(file, pFile, false);
                WINTRUST_DATA data = new WINTRUST_DATA();
                data.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
                data.dwUIChoice = WTD_UI_NONE;
                data.fdwRevocationChecks = WTD_REVOKE_NONE;
                data.dwUnionChoice = WTD_CHOICE_FILE;
                data.pFile = pFile;
                // A handle of -1 asks WinVerifyTrust not to show any interactive window.
                return WinVerifyTrust(new IntPtr(-1), WINTRUST_ACTION_GENERIC_VERIFY_V2, ref data);
            }
            finally
            {
                // This frees the unmanaged copy of the path string that StructureToPtr made,
                // before the block itself is released.
                Marshal.DestroyStructure(pFile, typeof(WINTRUST_FILE_INFO));
                Marshal.FreeHGlobal(pFile);
            }
        }
    }
}
