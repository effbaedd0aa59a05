using System;
using System.Text;
using System.Security.Cryptography;
using System.DirectoryServices; 

namespace TorsaRen.Extend.CodeAndSafe
{
    /// <summary>
    /// 对Sting的MD5加密
    /// </summary>
    public static class ExSafe
    {
        /// <summary>
        /// 对Sting的MD5加密
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String GetMD5(String value)
        {
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            MD5 mD5 = new MD5CryptoServiceProvider();
            // ASCIIEncoding turns non-ASCII characters into '?', so different non-ASCII inputs can
            // hash the same.
            var buff = mD5.ComputeHash(asciiEncoding.GetBytes(value));
            return BitConverter.ToString(buff).Replace("-", "");
        }

        public static bool CheckDomainUser(string uid, string pwd, string domainAddress)
        {
            try
            {
                // Reading NativeObject forces the bind; bad credentials or an unreachable server
                // throw, and the catch turns that into false.
                DirectoryEntry de = new DirectoryEntry(domainAddress, uid, pwd, AuthenticationTypes.ServerBind);
                if (de.NativeObject == null)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
