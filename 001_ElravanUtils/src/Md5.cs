/*
 * Returns the MD5 digest of a string's UTF-8 bytes as 32 lowercase hex characters, reusing one
 * lazily created MD5 instance.
 */
using System.Security.Cryptography;
using System.Text;

namespace Elravan.Utils
{
        
    public static class Md5
    {
        private static MD5 _md5;

        public static string GetHash(string input)
        {
            if (_md5 == null)
            {
                _md5 = MD5.Create();
            }

            byte[] hash = _md5.ComputeHash(Encoding.UTF8.GetBytes(input));

            StringBuilder sb = new StringBuilder();
            foreach (var hashByte in hash)
            {
                // "x2" pads each byte to two digits, so 10 becomes "0a".
                sb.Append(hashByte.ToString("x2"));
            }
            return sb.ToString();


        }
    }
}
