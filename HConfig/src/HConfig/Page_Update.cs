/*
 * Stores the automatic-update settings in the local-machine registry. Initialize clears all fields
 * to empty strings, the page fills them, and DoJobs writes the protocol, paths, user,
 * background-download flag and download folder, encrypting the two passwords first. Encrypt and
 * Decrypt share one AES key and IV and convert between UTF-16 text and Base64, so values written
 * here can be read back by Decrypt.
 */
using HConfig.Properties;
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Text;

namespace HConfig
{
    class Page_Update : Page_Classes
    {
        Utils utils;

        internal string updateMethod;
        internal string cycleType;
        internal string bgDownload;
        internal string address;
        internal string userId;
        internal string password;
        internal string cabPassword;

        internal string updateURL; /* QUAVATO 버전용 스트링 */

        internal string downloadPath;

        /// <summary>
        /// Key and IV are shared by Encrypt and Decrypt; both sides must use the same bytes for
        /// stored passwords to round-trip.
        /// </summary>
        private byte[] AES_Key = new byte[] {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        private byte[] AES_IV = new byte[] {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        public Page_Update(string tag)
        {
            class_Tag = tag;
        }

        public override bool Initialize()
        {
            bool result = true;

            utils = Utils.Instance();

            updateMethod = string.Empty;
            cycleType = string.Empty;
            bgDownload = string.Empty;
            address = string.Empty;
            userId = string.Empty;
            password = string.Empty;
            cabPassword = string.Empty;

            downloadPath = string.Empty;

            updateURL = string.Empty;

            return result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool result = true;
            
            // The protocol is written first so that a default reset at the end can overwrite it.
            utils.RegSetString(Registry.LocalMachine, utils.regTalretecUpdate, utils.regNameProtocol, updateMethod);

            // The TCP path is written only for MND builds, while the FTP entries are written in
            // every build.
            if (utils.Is_MND)
            {
                utils.RegSetString(Registry.LocalMachine, utils.regProtocolTCP, utils.regNamePath, updateURL);
            }
            utils.RegSetString(Registry.LocalMachine, utils.regProtocolFTP, utils.regNamePath, address);
            utils.RegSetString(Registry.LocalMachine, utils.regProtocolFTP, utils.regNameUser, userId);
            string strPassword = string.Empty;
            // Encrypt's result is ignored. On failure it sets its output to empty, so an empty
            // string is stored for that value.
            Encrypt(password, ref strPassword);
            utils.RegSetString(Registry.LocalMachine, utils.regProtocolFTP, utils.regNamePass, strPassword);
            string strCabPassword = string.Empty;
            Encrypt(cabPassword, ref strCabPassword);
            utils.RegSetString(Registry.LocalMachine, utils.regProtocolFTP, utils.regNameKey, strCabPassword);
            utils.RegSetString(Registry.LocalMachine, utils.regTalretecUpdate, utils.regNameBgDownload, bgDownload);
            utils.RegSetString(Registry.LocalMachine, utils.regTalretecUpdate, utils.regNameDownloadPath, downloadPath);

            if (is_Seleced_Default)
            {
                // On a reset in AWS builds, the protocol written above is replaced by "s3"; other
                // builds keep the page's choice.
                if (utils.Is_AWS)
                {
                    utils.RegSetString(Registry.LocalMachine, utils.regTalretecUpdate, utils.regNameProtocol, "s3"); // return s3 => default version
                }
            }                
            
            return result;
        }

        internal bool Decrypt(string encrypted, ref string decrypted)
        {
            // Null or empty input yields an empty result and false without touching the cipher.
            if (string.IsNullOrEmpty(encrypted))
            {
                decrypted = string.Empty;
                return false;
            }

            // Reverses Encrypt: it Base64-decodes the text, decrypts it with AES (256-bit key,
            // 128-bit block, CBC by default, PKCS7 padding) and reads the bytes as UTF-16. Bad
            // Base64 or bad padding throws, which is logged and turned into an empty result and
            // false.
            try
            {
                byte[] cipherByteArray = Convert.FromBase64String(encrypted);
                RijndaelManaged encryptor = new RijndaelManaged()
                {
                    KeySize = 256,
                    Padding = PaddingMode.PKCS7,
                    Key = AES_Key,
                    IV = AES_IV
                };

                byte[] resultByteArray = encryptor.CreateDecryptor().TransformFinalBlock(cipherByteArray, 0, cipherByteArray.Length);
                decrypted = System.Text.Encoding.Unicode.GetString(resultByteArray);
            }
            catch (Exception ex)
            {
                utils.ErrorLogging(ex);
                decrypted = "";
                return false;
            }

            return true;
        }

        private bool Encrypt(string plain, ref string encrypted)
        {
            try
            {
                // Each character becomes two UTF-16 bytes before PKCS7 pads to a 16-byte block. A
                // 3-character password gives 6 bytes, padded to 16, which become 24 Base64
                // characters. An empty password still produces a full padding block, so its stored
                // text is a non-empty 24 characters.
                byte[] plainByteArray = System.Text.Encoding.Unicode.GetBytes(plain);

                RijndaelManaged decryptor = new RijndaelManaged()
                {
                    KeySize = 256,
                    Padding = PaddingMode.PKCS7,
                    Key = AES_Key,
                    IV = AES_IV
                };

                byte[] resultByteArray = decryptor.CreateEncryptor().TransformFinalBlock(plainByteArray, 0, plainByteArray.Length);
                encrypted = Convert.ToBase64String(resultByteArray);
            }
            catch (Exception ex)
            {
                utils.ErrorLogging(ex);
                encrypted = "";
                return false;
            }
            return true;
        }
    }
}
