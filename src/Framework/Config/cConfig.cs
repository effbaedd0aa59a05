/*
 * Holds config length limits; CheckValue accepts null and strings of up to 4000 characters, so a
 * length of 4000 passes and 4001 fails.
 */
using TorsaRen.Extend;

namespace TorsaRen.Framework.Config
{
    public class cConfig
    {
        public const int MaxSectionKeyLen = 50;
        public const int MaxValueLen = 4000;
        public static string ArrangeKey(string S)
        {
            S = S.SafeTrim();
            return S;
        }

        public static bool CheckValue(string S)
        {
            return !(S != null && S.Length > MaxValueLen);
        }
    }
}
