/*
 * Provides two kinds of string transform. DesEncrypt turns UTF-8 text into Base64 through DES, and
 * DesDecrypt reverses it, with one fixed key serving as both key and IV, so
 * DesDecrypt(DesEncrypt(s)) returns s. Encrypt is one-way: it returns the MD5 hash of the UTF-8
 * text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CommonUtils
{
    /// <summary>
    /// Encrypts the selection sets kept for each project (DesEncrypt/DesDecrypt, a DES pair with
    /// this class's own key) and makes the one-way keys that register open forms (Encrypt).
    /// </summary>
    public class CEncrypt
    {
        /// <summary>
        /// Eight ASCII bytes, which is the 64-bit size DES requires; the same array is also passed
        /// as the IV.
        /// </summary>
        private static readonly byte[] desKey = Encoding.ASCII.GetBytes("WelviVio");

        public static string DesEncrypt(string text)
        {
            using (DES des = DES.Create())
            using (MemoryStream stream = new MemoryStream())
            {
                using (CryptoStream crypto = new CryptoStream(stream, des.CreateEncryptor(desKey, desKey), CryptoStreamMode.Write))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                // The stream is read only after the using block disposes the CryptoStream, which
                // writes the final padded block; reading it earlier would lose that block.
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static string DesDecrypt(string text)
        {
            using (DES des = DES.Create())
            using (MemoryStream stream = new MemoryStream())
            {
                using (CryptoStream crypto = new CryptoStream(stream, des.CreateDecryptor(desKey, desKey), CryptoStreamMode.Write))
                {
                    // Input that is not valid Base64 throws FormatException here.
                    byte[] bytes = Convert.FromBase64String(text);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                // Decoded only after the CryptoStream is disposed, which flushes the last block
                // and strips its padding.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static string Encrypt(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                // BitConverter gives hyphen-separated hex pairs; removing the hyphens leaves 32
                // upper-case hex characters for MD5's 16 bytes.
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }
    }
}
