/*
 * Encrypts and decrypts strings with AES in CBC mode with PKCS7 padding, producing and accepting
 * the ciphertext as Base64. Encrypt and Decrypt both build their cipher through
 * CreateRijndaelManaged, so the same secret key gives the same key and IV on both sides, and text
 * produced by Encrypt decrypts back to the original.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace BradaRex
{
    internal sealed class AESUtil
    {
        /// <summary>
        /// The key is the UTF-8 bytes of secretKey, so the string must encode to a length AES
        /// accepts, such as 32 ASCII characters for 256 bits. Other lengths make the Key setter
        /// throw.
        /// </summary>
        public static RijndaelManaged CreateRijndaelManaged(string secretKey)
        {
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.KeySize = 256;
            rijndaelCipher.BlockSize = 128;
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;
            rijndaelCipher.Key = Encoding.UTF8.GetBytes(secretKey);
            rijndaelCipher.IV = new byte[16];

            return rijndaelCipher;
        }

        public static string Encrypt(string plainText, string secretKey)
        {
            byte[] encrypted = null;

            using (RijndaelManaged rijndaelManaged = BradaRex.AESUtil.CreateRijndaelManaged(secretKey))
            {
                ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        byte[] buffer = Encoding.UTF8.GetBytes(plainText);
                        cryptoStream.Write(buffer, 0, buffer.Length);
                    }

                    // ToArray runs only after the CryptoStream is disposed, because disposing it
                    // writes the final padded block into memoryStream. Reading earlier would drop
                    // that block.
                    encrypted = memoryStream.ToArray();
                }
            }

            if (encrypted == null)
            {
                return null;
            }

            return Convert.ToBase64String(encrypted);
        }

        public static string Decrypt(string encryptedText, string secretKey)
        {
            byte[] decrypted = null;

            using (RijndaelManaged rijndaelManaged = BradaRex.AESUtil.CreateRijndaelManaged(secretKey))
            {
                // With no arguments, CreateDecryptor uses the Key and IV already set by
                // CreateRijndaelManaged, which are the same values Encrypt passes explicitly.
                ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor();

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
                    {
                        // Invalid Base64 throws FormatException here. A wrong key or damaged data
                        // surfaces as a CryptographicException when the stream is disposed, and
                        // neither is caught.
                        byte[] buffer = Convert.FromBase64String(encryptedText);
                        cryptoStream.Write(buffer, 0, buffer.Length);
                    }

                    decrypted = memoryStream.ToArray();
                }
            }

            if (decrypted == null)
            {
                return null;
            }

            return Encoding.UTF8.GetString(decrypted);
        }
    }
}
