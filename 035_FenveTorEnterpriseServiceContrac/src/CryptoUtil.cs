/*
 * Turns strings into Base64 text encrypted with Triple DES, and back again. Both methods derive
 * the same 16-byte key from the CryptoKey constant, so only Decrypt, using that unchanged
 * constant, can read text from Encrypt. Each call builds fresh providers and clears them in a
 * finally block, so no state is shared between calls.
 */
namespace FenveTor.EnterpriseService.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    public sealed class CryptoUtil
    {
        /// <summary>
        /// Changing this value makes every stored ciphertext unreadable, because both methods hash
        /// it to get the key.
        /// </summary>
        private const string CryptoKey = "CRYPTO-KEY-PLACEHOLDER";

        public static string Encrypt(string unsecureData)
        {
            // Null and empty input both map to an empty string, so a round trip returns empty
            // rather than null.
            if (string.IsNullOrEmpty(unsecureData))
            {
                return string.Empty;
            }

            SHA1CryptoServiceProvider sha1CryptoProv = new SHA1CryptoServiceProvider();
            // SHA-1 yields 20 bytes, and keeping the first 16 gives a two-key Triple DES key;
            // Decrypt must derive it the same way.
            byte[] keyBytes = new List<byte>(sha1CryptoProv.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey))).GetRange(0, 16).ToArray();
            TripleDESCryptoServiceProvider desCryptoProv = new TripleDESCryptoServiceProvider()
            {
                Key = keyBytes,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            try
            {
                byte[] unsecureBytes = Encoding.UTF8.GetBytes(unsecureData);
                // ECB with PKCS7 pads to whole 8-byte blocks. A 5-byte input becomes 8 bytes (12
                // Base64 characters), and an 8-byte input gains a full pad block and becomes 16
                // bytes (24 characters).
                return Convert.ToBase64String(desCryptoProv.CreateEncryptor().TransformFinalBlock(unsecureBytes, 0, unsecureBytes.Length));
            }
            finally
            {
                desCryptoProv.Clear();
                sha1CryptoProv.Clear();
            }
        }

        public static string Decrypt(string secureData)
        {
            if (string.IsNullOrEmpty(secureData))
            {
                return string.Empty;
            }

            SHA1CryptoServiceProvider sha1CryptoProv = new SHA1CryptoServiceProvider();
            byte[] keyBytes = new List<byte>(sha1CryptoProv.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey))).GetRange(0, 16).ToArray();
            TripleDESCryptoServiceProvider desCryptoProv = new TripleDESCryptoServiceProvider()
            {
                Key = keyBytes,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            try
            {
                // Text that isn't Base64 throws a FormatException here, before decryption starts;
                // a wrong key or damaged block can make the decryptor throw a
                // CryptographicException.
                byte[] secureBytes = Convert.FromBase64String(secureData);
                byte[] unsecureBytes = desCryptoProv.CreateDecryptor().TransformFinalBlock(secureBytes, 0, secureBytes.Length);
                return Encoding.UTF8.GetString(unsecureBytes);
            }
            finally
            {
                desCryptoProv.Clear();
                sha1CryptoProv.Clear();
            }
        }
    }
}
