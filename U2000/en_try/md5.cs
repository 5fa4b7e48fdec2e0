/*
 * MD5 hashes as hexadecimal text, of bytes or of a file's contents.
 */
using System;
using System.IO;
using System.Text;

namespace U2000.en_try
{
    public class md5
    {
        /// <summary>
        /// The hash of the bytes as 32 hexadecimal digits, upper case when upper is true.
        /// </summary>
        public static string Encrypt(byte[] data, bool upper)
        {
            using (System.Security.Cryptography.MD5 m = System.Security.Cryptography.MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in m.ComputeHash(data))
                    sb.Append(b.ToString(upper ? "X2" : "x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// The hash of the file's bytes.
        /// </summary>
        public static string Encrypt(string filePath, bool upper)
        {
            return Encrypt(File.ReadAllBytes(filePath), upper);
        }
    }
}
