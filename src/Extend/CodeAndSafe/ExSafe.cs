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
            UTF8Encoding utf8Encoding = new UTF8Encoding();
            MD5 mD5 = new MD5CryptoServiceProvider();
            // UTF-8 keeps every character, so different non-ASCII inputs hash differently; ASCII
            // text gives the same bytes as before.
            var buff = mD5.ComputeHash(utf8Encoding.GetBytes(value));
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
