/*
 * Turns a Base64 string back into UTF-8 text with AES in CBC mode, hashing both the key and the IV
 * from the same secret string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DrataBex.Host.Contract.Base
{
    /// <summary>
    /// AES-256 (CBC, PKCS7) of the channel payloads. Key = SHA-256 of the secret, IV = MD5 of it.
    /// </summary>
    public static class Aes256
    {
        public static string Decrypt(string base64, string secret)
        {
            byte[] secretBytes = Encoding.UTF8.GetBytes(secret);
            using (SHA256 sha = SHA256.Create())
            using (MD5 md5 = MD5.Create())
            using (Aes aes = Aes.Create())
            {
                aes.KeySize = 256;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                // SHA-256 yields 32 bytes, the size KeySize 256 needs, and MD5 yields 16 bytes,
                // one AES block, which is the IV length CBC needs.
                aes.Key = sha.ComputeHash(secretBytes);
                aes.IV = md5.ComputeHash(secretBytes);

                // Malformed Base64 throws FormatException before any decryption starts.
                byte[] cipher = Convert.FromBase64String(base64);
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
