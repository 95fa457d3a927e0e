/*
 * Turns a string into Base64 AES ciphertext and back, with the key taken directly from the UTF-8
 * bytes of a passphrase. Encrypt and Decrypt each build a fresh cipher through
 * CreateRijndaelManaged, so both use the same CBC mode, PKCS7 padding and fixed IV. Text produced
 * by one is read back by the other only with the same passphrase.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BradaRex
{
    /// <summary>
    /// AES 암호화 유틸리티
    /// </summary>
    sealed class AESUtil
    {
        /// <summary>
        /// RijndaelManaged 인스턴스 생성
        /// </summary>
        /// <param name="secretKey">비밀키</param>
        /// <returns>RijndaelManaged 인스턴스</returns>
        public static RijndaelManaged CreateRijndaelManaged(string secretKey)
        {
            var rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.KeySize = 256;
            rijndaelManaged.BlockSize = 128;
            rijndaelManaged.Mode = CipherMode.CBC;
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            // The secret key must encode to 16, 24 or 32 UTF-8 bytes. Assigning Key resets KeySize
            // to match that length, and any other length throws CryptographicException.
            rijndaelManaged.Key = Encoding.UTF8.GetBytes(secretKey);
            // The IV is a new 16-byte array, one 128-bit block long. Because it is the same on
            // every call, equal plaintexts under one key give equal ciphertexts.
            rijndaelManaged.IV = new byte[16];
            return rijndaelManaged;
        }

        /// <summary>
        /// AES로 암호화
        /// </summary>
        /// <param name="plainText">암호화를 원하는 문자열</param>
        /// <returns>AES로 암호화된 문자열</returns>
        public static string Encrypt(string plainText, string secretKey)
        {
            Byte[] bytes = null;
            using (var rijndaelManaged = CreateRijndaelManaged(secretKey))
            {
                using (ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            byte[] bytePlainText = Encoding.UTF8.GetBytes(plainText);
                            cryptoStream.Write(bytePlainText, 0, bytePlainText.Length);
                        }
                        // ToArray runs only after the CryptoStream is disposed, because disposal
                        // flushes the final padded block. For example, 5 plaintext bytes become
                        // one 16-byte block and a 24-character Base64 string, while 16 bytes gain
                        // a full padding block and become 32.
                        bytes = memoryStream.ToArray();
                    }
                }
            }
            if (bytes == null) return null;
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// AES로 복호화
        /// </summary>
        /// <param name="encryptedText">암호화된 문자열</param>
        /// <returns>복호화된 문자열</returns>
        public static string Decrypt(string encryptedText, string secretKey)
        {
            Byte[] bytes = null;
            using (var rijndaelManaged = CreateRijndaelManaged(secretKey))
            {
                // The parameterless CreateDecryptor uses the Key and IV already set on the
                // instance, which matches the explicit pair that Encrypt passes.
                using (ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor())
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
                        {
                            // FromBase64String throws FormatException on malformed input. A wrong
                            // key or damaged ciphertext fails when disposal of the CryptoStream
                            // checks the padding.
                            byte[] byteEncryptedText = Convert.FromBase64String(encryptedText);
                            cryptoStream.Write(byteEncryptedText, 0, byteEncryptedText.Length);
                        }
                        bytes = memoryStream.ToArray();
                    }
                }
            }
            if (bytes == null) return null;
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
