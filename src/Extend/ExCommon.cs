/*
 * Cuts a phone number string down to its last 11 characters and returns them only if they are all
 * digits starting with 1; otherwise it returns null.
 */
using System;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 常用扩展类
    /// </summary>
    public static class ExCommon
    {
        /// <summary>
        /// 手机号码的固定长度
        /// </summary>
        public const int cMobileNumberLength = 11;

        /// <summary>
        /// 获取已检查的手机号码
        /// </summary>
        /// <param name="phoneNumber">手机号码，可能包含一些特殊字符</param>
        /// <returns>已检查的手机号码</returns>
        public static string GetCheckedMobileNumber(string phoneNumber)
        {
            if (phoneNumber == null)
            {
                return null;
            }
            phoneNumber = phoneNumber.Trim();
            if (phoneNumber.Length < cMobileNumberLength)
            {
                return null;
            }
            // Only the last 11 characters are kept, so a leading country code is dropped:
            // "+8613800138000" becomes "13800138000". A separator inside those last 11 characters
            // still leads to null.
            phoneNumber = phoneNumber.Substring(phoneNumber.Length - cMobileNumberLength);
            if (phoneNumber[0] != '1')
            {
                return null;
            }
            foreach (char c in phoneNumber)
            {
                if (c < '0' || c > '9')
                {
                    return null;
                }
            }
            return phoneNumber;
        }
    }
}
