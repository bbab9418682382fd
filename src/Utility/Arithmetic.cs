/*
 * Reversible DES encryption of strings to uppercase hex text and back. The three-argument
 * overloads do the work: UTF-8 bytes go through a CryptoStream into a MemoryStream, and the result
 * is hex-encoded, or hex-decoded before decrypting. The two-argument overloads derive an
 * eight-character key from the last six characters of the given key and use built-in constants as
 * the fallback key and as the IV. They swallow failures: Encrypt then returns an empty string and
 * Decrypt returns its input unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BririTor.Common.Utility
{
    public class Arithmetic
    {
        private const string DefaultKey = "KEY-HERE";
        /// <summary>
        /// Six key characters plus the two fixed characters give the eight ASCII bytes a DES key
        /// needs.
        /// </summary>
        private const string EightByteKeyFormat = "{0}bc";
        private const string DefaultIV = "IV--HERE";

        public static string Encrypt(string data, string key, string iv)
        {
            StringBuilder hexText = new StringBuilder();
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            try
            {
                byte[] plainText = Encoding.UTF8.GetBytes(data);
                DESCryptoServiceProvider cryptProvider = new DESCryptoServiceProvider();
                // DES requires an 8-byte key and IV; any other length makes these setters throw,
                // and the exception is rethrown to the caller.
                cryptProvider.Key = Encoding.ASCII.GetBytes(key);
                cryptProvider.IV = Encoding.ASCII.GetBytes(iv);

                memoryStream = new MemoryStream();
                cryptoStream = new CryptoStream(memoryStream, cryptProvider.CreateEncryptor(), CryptoStreamMode.Write);
                cryptoStream.Write(plainText, 0, plainText.Length);
                cryptoStream.FlushFinalBlock();
                // Each cipher byte becomes two uppercase hex digits, so 0x0A, 0xFF gives "0AFF".
                // Block padding makes the cipher a multiple of 8 bytes, so the text length is a
                // multiple of 16.
                foreach (byte hashByte in memoryStream.ToArray())
                {
                    hexText.AppendFormat("{0:X2}", hashByte);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }
                if (cryptoStream != null)
                {
                    cryptoStream.Close();
                }
            }
            return hexText.ToString();
        }

        public static string Decrypt(string data, string key, string iv)
        {
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            string plainText = string.Empty;
            try
            {
                // Integer division drops a trailing odd character, and a non-hex pair makes
                // byte.Parse throw a FormatException.
                byte[] cryptedBytes = new byte[data.Length / 2];

                for (int index = 0; index < cryptedBytes.Length; index++)
                {
                    cryptedBytes[index] = byte.Parse(data.Substring(index * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }

                DESCryptoServiceProvider cryptProvider = new DESCryptoServiceProvider();
                cryptProvider.Key = Encoding.ASCII.GetBytes(key);
                cryptProvider.IV = Encoding.ASCII.GetBytes(iv);

                memoryStream = new MemoryStream();
                cryptoStream = new CryptoStream(memoryStream, cryptProvider.CreateDecryptor(), CryptoStreamMode.Write);
                cryptoStream.Write(cryptedBytes, 0, cryptedBytes.Length);
                cryptoStream.FlushFinalBlock();
                // A wrong key, wrong IV or corrupted data typically surfaces at FlushFinalBlock as
                // a padding error.
                plainText = Encoding.UTF8.GetString(memoryStream.ToArray());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }
                if (cryptoStream != null)
                {
                    cryptoStream.Close();
                }
            }
            return plainText;
        }

        public static string Encrypt(string data, string key)
        {
            string encryptKey = string.Empty;
            try
            {
                // For example, key "abcdefghij" becomes "efghijbc". A key that is null or shorter
                // than six characters throws here, and DefaultKey is used instead.
                encryptKey = string.Format(EightByteKeyFormat, key.Substring(key.Length - 6, 6));
            }
            catch (Exception)
            {
                encryptKey = DefaultKey;
            }
            string cryptedPassword = string.Empty;
            try
            {
                cryptedPassword = Encrypt(data, encryptKey, DefaultIV);
            }
            catch
            {
            }
            return cryptedPassword;
        }

        public static string Decrypt(string data, string key)
        {
            string encryptKey = string.Empty;
            try
            {
                encryptKey = string.Format(EightByteKeyFormat, key.Substring(key.Length - 6, 6));
            }
            catch (Exception)
            {
                encryptKey = DefaultKey;
            }

            string plainData = string.Empty;
            try
            {
                plainData = Decrypt(data, encryptKey, DefaultIV);
            }
            catch
            {
                // Text that was never encrypted, or that fails to decrypt, comes back exactly as
                // given.
                plainData = data;
            }
            return plainData;
        }
    }
}
