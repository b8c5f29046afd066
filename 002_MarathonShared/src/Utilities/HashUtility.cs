/*
 * Hashes strings in two rounds with a salt. The UTF-8 text is hashed, the salt bytes are appended
 * to that digest, and the result is hashed again and written as lowercase hex. CreateSalt produces
 * random bytes in the Base64 form the constructor expects.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Marathon.Shared.Utilities
{
    public class HashUtility
    {
        public const string CLIENT_TIER1_SALT =
                    "PLACEHOLDERSALTVALUE";

        private readonly HashAlgorithm _hashAlgorithm;
        private readonly byte[] _salt;

        public HashUtility(string salt, HashAlgorithm hashAlgorithm)
        {
            _hashAlgorithm = hashAlgorithm;
            // The salt must be valid Base64; Convert.FromBase64String throws FormatException
            // otherwise.
            _salt = Convert.FromBase64String(salt);
        }

        public string HashString(string str)
        {
            var enc = new UTF8Encoding();
            var data = _hashAlgorithm.ComputeHash(enc.GetBytes(str));
            
            byte[] hashedData = new byte[data.Length + _salt.Length];
            data.CopyTo(hashedData, 0);
            _salt.CopyTo(hashedData, data.Length);

            // The same algorithm instance is used for both rounds.
            return ConvertToHex(_hashAlgorithm.ComputeHash(hashedData));
        }

        public static string CreateSalt(int length)
        {
            // length counts raw bytes; the Base64 text returned is longer.
            var salt = new byte[length];
            var random = RandomNumberGenerator.Create();
            random.GetBytes(salt);
            return Convert.ToBase64String(salt);
        }

        private string ConvertToHex(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();

            // Two hex digits per byte, high nibble first, lowered at the end.
            foreach (byte b in bytes)
            {
                //Hex = 4 bits
                sb.Append((String.Format("{0:X}", (b >> 4) & 15)));
                sb.Append((String.Format("{0:X}", b & 15)));

            }
            return sb.ToString().ToLower();
        }

    }
}
