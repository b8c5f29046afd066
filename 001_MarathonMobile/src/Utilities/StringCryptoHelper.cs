using System;
using System.Security.Cryptography;
using System.Text;

namespace Marathon.Mobile.Utilities
{
    /// <summary>
    /// Encrypts and decrypts short strings with the RSA key blob held in _rsaKey.
    /// </summary>
    public class StringCryptoHelper
    {
        // Placeholder: the exported RSA CSP key blob goes here.
        private readonly byte[] _rsaKey = new byte[0];

        /// <summary>
        /// Returns a new provider on each call, loaded from _rsaKey.
        /// </summary>
        private RSACryptoServiceProvider GetCryptoProvider()
        {
            var csp = new RSACryptoServiceProvider();
            
            csp.ImportCspBlob(_rsaKey);

            return csp;
        }

        /// <summary>
        /// Encrypts the specified STR.
        /// </summary>
        /// <param name="str">The STR.</param>
        public string Encrypt(string str)
        {
            var toEnc = Encoding.UTF8.GetBytes(str);
        
            // false selects PKCS#1 v1.5 padding, so input length is bounded by the key size.
            var encByte = GetCryptoProvider().Encrypt(toEnc, false);
            
            return Convert.ToBase64String(encByte);
        }

        /// <summary>
        /// Decrypts the specified encrypted base64 STR.
        /// </summary>
        /// <param name="encryptedBase64Str">The encrypted base64 STR.</param>
        public string Decrypt(string encryptedBase64Str)
        {
            // Any failure, including bad Base64 or a wrong key, gives null instead of an
            // exception.
            try
            {
                var bytesToDecrypt = Convert.FromBase64String(encryptedBase64Str);

                var bytesDecrypted = GetCryptoProvider().Decrypt(bytesToDecrypt, false);

                return Encoding.UTF8.GetString(bytesDecrypted, 0, bytesDecrypted.Length);
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
