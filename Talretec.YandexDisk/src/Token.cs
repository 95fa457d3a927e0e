/*
 * Holds one service's OAuth token data and persists it under
 * HKCU\SOFTWARE\TALRETEC\Shared\Storage\<service>. Save writes a fresh stamp and encrypts the
 * access token, refresh token and account with that stamp's text as the password. Load decrypts
 * with the stored stamp and accepts the other fields and the stamp only when an MD5 of the stored
 * token bytes matches the Hash value. UpdateToken compares the registry stamp with the last loaded
 * one to reload after another writer changes it, and clears everything when the key is gone.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.IO;
using System.Security.Cryptography;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// 토큰 정보를 가지고 있는 클래스
    /// </summary>
    public class Token
    {
        #region Consts
        // Storage 루트 키
        private const string RegistryPath_Storage = @"SOFTWARE\TALRETEC\Shared\Storage";

        // 토큰 키 (Storage 아래 서비스 키: YandexDisk, Dropbox)
        private readonly string RegistryPath_YandexDisk;

        // 서비스 Key 이름
        private readonly string RegistryName_YandexDisk;

        // Stamp 이름
        private const string RegistryName_Stamp = @"Stamp";

        // AccessToken Value 이름
        private const string RegistryName_Token = @"Token";

        // RefreshToken Value 이름
        private const string RegistryName_Refresh = @"Refresh";

        // TokenType Value 이름
        private const string RegistryName_Type = @"Type";

        // Expire Value 이름
        private const string RegistryName_Expire = @"Expire";

        // Hash Value 이름
        private const string RegistryName_Hash = @"Hash";

        // Account Value 이름
        private const string RegistryName_Account = @"Account";
        #endregion
        #region Member Variable
        /// <summary>
        /// Stamp of the last verified Load; 0 after DeleteToken or before any verified Load. Save
        /// does not set it, so the first UpdateToken after SetToken reloads what was just written.
        /// </summary>
        private long tokenStamp;
        #endregion

        #region Property
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string TokenType { get; set; }
        public long ExpiresInSeconds { get; set; }
        public string AccountEmail { get; set; }
        public bool IsRevoke { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// The service name is both the subkey name used by DeleteToken and the last part of the
        /// path used by Save, Load and UpdateToken.
        /// </summary>
        public Token(string serviceName = "YandexDisk")
        {
            RegistryName_YandexDisk = serviceName;
            RegistryPath_YandexDisk = RegistryPath_Storage + @"\" + serviceName;
            IsRevoke = false;
        }
        #endregion

        #region Public
        public void Init()
        {
            Load();
        }

        /// <summary>
        /// Nothing is written when there is no access token, and IsRevoke stays as it was in that
        /// case.
        /// </summary>
        public void SetToken()
        {
            if (string.IsNullOrEmpty(AccessToken) == true)
                return;

            Save();
            IsRevoke = false;
        }

        public void UpdateToken()
        {           
            RegistryKey rootKey = Registry.CurrentUser.OpenSubKey(RegistryPath_YandexDisk, false);

            if (rootKey == null)
            {
                // With the key absent, the in-memory fields are cleared unless nothing was ever
                // loaded and an access token is set in memory, e.g. tokenStamp 0 and AccessToken
                // "abc" keeps "abc".
                if (tokenStamp != 0 || string.IsNullOrEmpty(AccessToken) == true)
                {
                    // 토큰이 삭제되었을 경우 토큰 정보를 초기화한다.
                    DeleteToken();
                }

                return;
            }
            
            string stampString;
            bool isLoad = false;
            long stamp = 0;

            stampString = rootKey.GetValue(RegistryName_Stamp, null) as string;
            if (string.IsNullOrEmpty(stampString) == false)
            {
                // long.Parse throws on a stamp value that is not a decimal number.
                stamp = long.Parse(stampString);
                // A zero stamp, or one equal to the last loaded stamp, means no reload.
                if (stamp != 0 && stamp != this.tokenStamp)
                {
                    isLoad = true;
                }
            }

            rootKey.Close();

            // 토큰이 변경된 경우
            if (isLoad == true)
            {
                Load();
            }
        }

        /// <summary>
        /// Removes the service subkey and resets every stored field in memory; IsRevoke is left
        /// unchanged.
        /// </summary>
        public void DeleteToken()
        {
            RegistryKey rootKey = Registry.CurrentUser.OpenSubKey(RegistryPath_Storage,true);

            if (rootKey != null)
            {
                // YandexDisk키가 존재할 경우에만
                RegistryKey key = rootKey.OpenSubKey(RegistryName_YandexDisk);
                // DeleteSubKey is only called after the subkey was opened, so an absent key does
                // not throw here.
                if (key != null)
                {
                    key.Close();
                    rootKey.DeleteSubKey(RegistryName_YandexDisk);
                }

                rootKey.Close();
            }

            this.tokenStamp = 0;
            this.AccessToken = null;
            this.RefreshToken = null;
            this.TokenType = null;
            this.ExpiresInSeconds = 0;
            this.AccountEmail = null;
        }
        #endregion

        #region Private
        private void Save()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath_YandexDisk, true);
            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(RegistryPath_YandexDisk);
            }

            if (key == null)
            {
                return;
            }

            // The stamp is the current local time as a Windows file time, stored as decimal text
            // and reused as the encryption password below.
            long stamp = DateTime.Now.ToFileTime();
            key.SetValue(RegistryName_Stamp, stamp.ToString(), RegistryValueKind.String);

            byte[] resultToken;
            // The token is stored as the UTF-8 bytes of the Base64 cipher text, and those same
            // bytes are what the hash covers.
            string valueToken = Encrypt256(AccessToken, stamp.ToString());
            resultToken = Encoding.UTF8.GetBytes(valueToken);

            key.SetValue(RegistryName_Token, resultToken, RegistryValueKind.Binary);

            // Load rejects every field except the access token unless this hash matches.
            string hash = GetMD5Hash(resultToken);
            key.SetValue(RegistryName_Hash, hash, RegistryValueKind.String);

            // Refresh token and type are written only when set, so an empty value leaves the one
            // from an earlier Save in place.
            if (string.IsNullOrEmpty(RefreshToken) == false)
            {
                valueToken = Encrypt256(RefreshToken, stamp.ToString());
                resultToken = Encoding.UTF8.GetBytes(valueToken);
                key.SetValue(RegistryName_Refresh, resultToken, RegistryValueKind.Binary);
            }

            if (string.IsNullOrEmpty(TokenType) == false)
            {
                key.SetValue(RegistryName_Type, TokenType, RegistryValueKind.String);
            }
            // Expire is always written, as decimal text.
            key.SetValue(RegistryName_Expire, ExpiresInSeconds.ToString(), RegistryValueKind.String);

            // A null account becomes an empty string on the object itself before it is encrypted.
            if (AccountEmail == null)
                AccountEmail = "";
            valueToken = Encrypt256(AccountEmail, stamp.ToString());
            key.SetValue(RegistryName_Account, valueToken, RegistryValueKind.String);

            key.Close();
        }
        /// <summary>
        /// Reads the values back in the order Save wrote them; a missing stamp counts as 0, so "0"
        /// becomes the password.
        /// </summary>
        private void Load()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath_YandexDisk, false);

            if (key == null)
            {
                return;
            }

            string stringValue;
            long stamp = 0;

            stringValue = key.GetValue(RegistryName_Stamp, null) as string;
            if (string.IsNullOrEmpty(stringValue) == false)
            {
                stamp = long.Parse(stringValue);
            }

            byte[] tokenValue = key.GetValue(RegistryName_Token, null) as byte[];
            if (tokenValue != null)
            {
                string accessValue = Encoding.UTF8.GetString(tokenValue);
                // The access token is assigned before the hash check, so it is kept even when
                // verification fails.
                AccessToken = Decrypt256(accessValue, stamp.ToString());
            }

            bool verify = false;
            stringValue = key.GetValue(RegistryName_Hash, null) as string;
            if (string.IsNullOrEmpty(stringValue) == false)
            {
                string hashValue = GetMD5Hash(tokenValue);
                // Hex case is ignored; Save writes upper case.
                if (stringValue.Equals(hashValue, StringComparison.CurrentCultureIgnoreCase))
                {
                    verify = true;
                }
            }

            // Without a matching hash, the refresh token, type, expiry, account and tokenStamp
            // keep their earlier values.
            if (verify)
            {
                tokenValue = key.GetValue(RegistryName_Refresh, null) as byte[];
                if (tokenValue != null)
                {
                    string refreshValue = Encoding.UTF8.GetString(tokenValue);
                    RefreshToken = Decrypt256(refreshValue, stamp.ToString());
                }

                TokenType = key.GetValue(RegistryName_Type, null) as string;

                stringValue = key.GetValue(RegistryName_Expire, null) as string;
                if (string.IsNullOrEmpty(stringValue) == false)
                {
                    // Save writes a long, but it is parsed as int here, so a value above
                    // Int32.MaxValue throws OverflowException.
                    ExpiresInSeconds = int.Parse(stringValue);
                }

                this.tokenStamp = stamp;

                stringValue = key.GetValue(RegistryName_Account, null) as string;
                if (!string.IsNullOrEmpty(stringValue))
                    AccountEmail = Decrypt256(stringValue, stamp.ToString());
                else
                    AccountEmail = "";
            }


            key.Close();
        }

        /// <summary>
        /// 토큰을 암호화한다.
        /// </summary>
        /// <param name="InputText">원본 문자열</param>
        /// <param name="key">암호키</param>
        /// <returns>암호화된 문자열</returns>
        private string Encrypt256(string InputText, string key)
        {
            // Encrypts UTF-16 text with Rijndael using the class defaults, and takes both the key
            // and the IV from the password.
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            byte[] plainText = Encoding.Unicode.GetBytes(InputText);
            // The salt is the password's length as ASCII digits, e.g. an 18-digit stamp gives the
            // salt "18".
            byte[] Salt = Encoding.ASCII.GetBytes(key.Length.ToString());

            PasswordDeriveBytes secretKey = new PasswordDeriveBytes(key, Salt);
            // The 32 key bytes are taken before the 16 IV bytes; Decrypt256 must take them in the
            // same order to get the same pair.
            ICryptoTransform encryptor = rijndaelCipher.CreateEncryptor(secretKey.GetBytes(32), secretKey.GetBytes(16));
           
            MemoryStream memStream = null;
            MemoryStream outputStream = null;
            string returnValue = string.Empty;
            try
            {
                memStream = new MemoryStream();
                outputStream = memStream;
                using (CryptoStream cryptoStream = new CryptoStream(memStream, encryptor, CryptoStreamMode.Write))
                {
                    // The CryptoStream now owns the memory stream and disposes it, so the finally
                    // block skips it; outputStream still reads the bytes after FlushFinalBlock.
                    memStream = null;
                    cryptoStream.Write(plainText, 0, plainText.Length);
                    cryptoStream.FlushFinalBlock();
                    
                    // Trailing '=' padding is dropped, and Decrypt256 adds it back.
                    returnValue = Convert.ToBase64String(outputStream.ToArray()).TrimEnd('=');
                    return returnValue;
                }
            }
            finally
            {
                if (memStream != null)
                {
                    memStream.Dispose();
                    memStream = null;
                }
            }
        }
        private string Decrypt256(string InputText, string key)
        {
            RijndaelManaged rijndaelCipher = new RijndaelManaged();

            //일부 문자열 처리
            if (InputText.Length % 4 != 0)
            {
                int cnt;
                int padLength = 4 - InputText.Length % 4;
                string pad = "";
                for (cnt = 0; cnt < padLength; cnt++) pad += "=";

                InputText += pad;
            }

            byte[] encryptedData = Convert.FromBase64String(InputText);
            byte[] Salt = Encoding.ASCII.GetBytes(key.Length.ToString());

            PasswordDeriveBytes secretKey = new PasswordDeriveBytes(key, Salt);
            ICryptoTransform decryptor = rijndaelCipher.CreateDecryptor(secretKey.GetBytes(32), secretKey.GetBytes(16));
            MemoryStream memStream = null;
            string returnValue = string.Empty;
            try
            {
                memStream = new MemoryStream(encryptedData);
                using (CryptoStream cryptoStream = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read))
                {
                    memStream = null;
                    // The buffer is as long as the cipher text, since the decrypted plaintext is
                    // never longer than that.
                    byte[] plainText = new byte[encryptedData.Length];
                    int decryptedCount = cryptoStream.Read(plainText, 0, plainText.Length);

                    returnValue = Encoding.Unicode.GetString(plainText, 0, decryptedCount);
                    return returnValue;
                }
            }
            finally
            {
                if (memStream != null)
                {
                    memStream.Dispose();
                    memStream = null;
                }
            }
            
        }

        /// <summary>
        /// Returns the 16-byte MD5 digest as 32 upper-case hex characters.
        /// </summary>
        private string GetMD5Hash(byte[] buffer)
        {
            MD5CryptoServiceProvider cryp = new MD5CryptoServiceProvider();
            byte[] msg = cryp.ComputeHash(buffer);

            StringBuilder strValue = new StringBuilder();
            for (int i = 0; i < msg.Length; i++)
                strValue.Append(msg[i].ToString("X2"));

            return strValue.ToString();
        }
        #endregion
    }
}
