using System;
using System.Text;

namespace Utility.Encryption
{
    public static class Encryption
    {
        /// <summary>
        /// The hex digest of text in the named hash ("md5" or "sha1"), upper case.
        /// </summary>
        public static string HashPassword(string text, string format)
        {
            using (System.Security.Cryptography.HashAlgorithm hash = format.Equals("sha1", StringComparison.OrdinalIgnoreCase)
                ? (System.Security.Cryptography.HashAlgorithm)System.Security.Cryptography.SHA1.Create()
                : System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToString(hash.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }
    }
}
