/*
 * Hashes a string with MD5 and formats the digest as hex text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Server.Tools
{
    public static class MD5Helper
    {
        /// <summary>
        /// 字符串按 UTF-8 取 MD5，返回 32 位小写十六进制串
        /// </summary>
        public static string get_md5_string(string str)
        {
            // A null input is hashed as the empty string, so null does not throw here.
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(null == str ? "" : str));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; i++)
            {
                // x2 pads each byte to two lowercase digits, so for example 10 becomes 0a.
                sb.Append(hash[i].ToString("x2"));
            }

            return sb.ToString();
        }
    }
}
