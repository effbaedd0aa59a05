/*
 * Generates successive tree codes by incrementing a string like an odometer, where each position
 * keeps its own character class: digits, lowercase letters or uppercase letters.
 */
using System;


namespace TorsaRen.Extend
{
    /// <summary>
    /// 树编码 辅助类
    /// </summary>
    public static class ExTreeCode
    {
        public const string cEnabledCharInfo = "a--z, A--Z, 0--9";

        /// <summary>
        /// Returns null for null or empty input. The last character is incremented, and the carry
        /// moves leftward while positions wrap. If the first position also wraps, a start character
        /// of its class is prefixed. Examples: "a9" becomes "b0", "z" becomes "aa", and "Z9"
        /// becomes "AA0".
        /// </summary>
        public static string GetNextStringCode(string S)
        {
            if (string.IsNullOrEmpty(S))
            {
                return null;
            }
            char[] chars = S.ToCharArray();
            bool overflow = false;
            for (int i = S.Length - 1; i >= 0; i--)
            {
                overflow = ToNextChar(ref chars[i]);
                if (!overflow)
                {
                    break;
                }
            }
            if (overflow)
            {
                return GetStartChar(chars[0]) + new string(chars);
            }
            return new string(chars);
        }



        /// <summary>
        /// True only for a non-empty string made wholly of ASCII letters and digits.
        /// </summary>
        public static bool TestCodeChar(string S)
        {
            if (string.IsNullOrEmpty(S))
            {
                return false;
            }
            foreach(char c in S)
            {
                if (c >= '0' && c <= '9')
                    continue;
                if (c >= 'a' && c <= 'z')
                    continue;
                if (c >= 'A' && c <= 'Z')
                    continue;
                return false;
            }
            return true;
        }




        /// <summary>
        /// Advances within the class and returns false. At 9, z or Z it resets to the class start
        /// and returns true as the carry. Characters outside the classes throw via GetStartChar.
        /// </summary>
        private static bool ToNextChar(ref char c)
        {
            if (c >= '0' && c < '9' ||
                c >= 'a' && c < 'z' ||
                c >= 'A' && c < 'Z')
            {
                c = (char)((short)c + 1);
                return false;
            }
            c = GetStartChar(c);
            return true;
        }

        private static char GetStartChar(char c)
        {
            if (c >= '0' && c <= '9')
            {
                return '0';
            }
            if (c >= 'a' && c <= 'z')
            {
                return 'a';
            }
            if (c >= 'A' && c <= 'Z')
            {
                return 'A';
            }
            throw new Exception("不能获得合适的开始字符：" + c);
        }
    }
}
