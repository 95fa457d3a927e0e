using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Text;
using System.Security.Cryptography;

namespace HConfig110 {
    /// <summary>
    /// Update server settings written to HKLM, which needs administrative rights. The two passwords
    /// are AES-encrypted and Base64-encoded before they are stored.
    /// </summary>
    class Page_Update : Page_Classes {
        //utils
        private Utils utils;

        //Encrypt Class
        private byte[] AES_Key = new byte[32];
        private byte[] AES_IV = new byte[16];

        #region 1) public member
        internal String updateMethod;
        internal String cycleType;
        internal String address;
        internal String userId;
        internal String password;
        internal String cabPassword;
        internal String updateURL;
        internal String downloadPath;
        #endregion

        public Page_Update(string tag) {
            base.class_Tag = tag;
        }

        #region Override
        public override bool Initialize() {
            bool completed = true;
            utils = Utils.Instance();

            // All fields start empty, so calling DoJobs without UI input writes empty strings over
            // the existing registry values.
            updateMethod = ""; cycleType = "";
            address = userId = password = cabPassword = downloadPath = updateURL = "";
            return completed;
        }
        public override bool DoJobs(bool is_Seleced_Default) {
            bool completed = true;
            utils.RegSetString(Registry.LocalMachine, utils.regTalretecUpdate, "Protocol", updateMethod);
            // The TCP path is written only for the MND build, matching the URL field that
            // Change_To_MND reveals.
            if (utils.is_MND) {
                utils.RegSetString(Registry.LocalMachine, utils.regProtocolTCP, "Path", updateURL);
            }
            utils.RegSetString(Registry.LocalMachine, utils.regProtocolFTP, "Path", address);
            utils.RegSetString(Registry.LocalMachine, utils.regProtocolFTP, "User", userId);

            string encryptedPassword = "";
            // If encryption fails, encryptedPassword stays empty and an empty Pass value is written.
            Encrypt(password, ref encryptedPassword);
            utils.RegSetString(Registry.LocalMachine, utils.regProtocolFTP, "Pass", encryptedPassword);

            string encryptedCabPassword = "";
            Encrypt(cabPassword, ref encryptedCabPassword);
            utils.RegSetString(Registry.LocalMachine, utils.regProtocolFTP, "Key", encryptedCabPassword);

            utils.RegSetString(Registry.LocalMachine, utils.regTalretecUpdate, "CycleType", cycleType);
            utils.RegSetString(Registry.LocalMachine, utils.regTalretecUpdate, "DownloadPath", downloadPath);

            return completed;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// RijndaelManaged 알고리즘으로 AES 복호화 하는 함수
        /// </summary>
        /// <param name="encrypted">복호화 할 문자열</param>
        /// <param name="decrypted">복호화된 문자열</param>
        /// <returns></returns>
        internal bool Decrypt(string encrypted, ref string decrypted) {
            // Empty input returns false with an empty result and is never sent to the cipher.
            if (String.IsNullOrEmpty(encrypted)) { decrypted = ""; return false; }
            try {
                // 알파벳과 숫자로만 문자열들이 이뤄져있는상태가 아니고 / , + 등등 다른것들이
                // 섞여있는 상태인 parameter를 이용하여 알고리즘을 수행하므로 변환후
                // 다시 문자열로 형변환 수행하게되면 파라메터 자체가 원하는 문자열이 아닐수 있다.
                // 그렇기 때문에 base64를 수행하여 원하는 문자열이 아니더라도 Convert.FromBase64String를
                // 수행하여 Byte array로 변환을 수행
                byte[] cipherText = Convert.FromBase64String(encrypted);
                RijndaelManaged rijndaelCipher = new RijndaelManaged();
                // KeySize is set before Key; the key must stay 32 bytes and the IV 16, or setting
                // them throws.
                rijndaelCipher.KeySize = 256;
                rijndaelCipher.Padding = PaddingMode.PKCS7;
                rijndaelCipher.Key = AES_Key;
                rijndaelCipher.IV = AES_IV;
                ICryptoTransform transform = rijndaelCipher.CreateDecryptor();

                byte[] plainText = transform.TransformFinalBlock(cipherText, 0, cipherText.Length);
                // Must use the same UTF-16 encoding as Encrypt, or the round trip breaks.
                decrypted = Encoding.Unicode.GetString(plainText);
            } catch (System.Exception e) {
                utils.ErrorLogging(e);
                decrypted = "";
                return false;
            }

            return true;
        }

        /// <summary>
        /// RijndaelManaged 알고리즘으로 AES 암호화 하는 함수
        /// </summary>
        /// <param name="plain">암호화 할 문자열</param>
        /// <param name="encrypted">암호화된 문자열</param>
        /// <returns></returns>
        private bool Encrypt(string plain, ref string encrypted) {
            try {
                // A null plain throws, which the catch turns into an empty result and false.
                byte[] plainBytes = Encoding.Unicode.GetBytes(plain);
                RijndaelManaged rijndaelCipher = new RijndaelManaged();
                rijndaelCipher.KeySize = 256;
                rijndaelCipher.Padding = PaddingMode.PKCS7;
                rijndaelCipher.Key = AES_Key;
                rijndaelCipher.IV = AES_IV;
                ICryptoTransform transform = rijndaelCipher.CreateEncryptor();

                byte[] cipherBytes = transform.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
                encrypted = Convert.ToBase64String(cipherBytes);
            } catch (System.Exception e) {
                utils.ErrorLogging(e);
                encrypted = "";
                return false;
            }
            return true;
        }
        #endregion
    }
}
