/*
 * Validates hierarchical codes made of fixed-width segments of CodeStep characters, with at most
 * MaxDeep segments. A code's parent is the code minus its last segment. Subclasses supply the
 * lookup by code and the longest child code length. Checks report success, or a reason for
 * failure, as a bool and string pair.
 */
using TorsaRen.Extend;
using TorsaRen.ObneVan.Extend;

namespace TorsaRen.ObneVan.Framework.TreeCode
{
    public abstract class TreeCodeHelper<T> where T : ITreeCodeNode<T>
    {
        #region 变量

        /// <summary>
        /// With 2 and 10, codes are 2 to 20 characters long, for example "01" and then "0103".
        /// </summary>
        protected int CodeStep = 2;
        protected int MaxDeep = 10;

        #endregion

        #region 方法

        public string GetParentCode(string code)
        {
            // "0103" gives "01", and "01" gives the empty root code. A code shorter than CodeStep
            // throws.
            return code.Substring(0, code.Length - this.CodeStep);
        }

        public SGKeyValuePair<bool, string> TestNewCode(string newCode)
        {
            if (string.IsNullOrEmpty(newCode) || (newCode.Length % this.CodeStep != 0) || newCode.Length > CodeStep * MaxDeep)
            {
                return new SGKeyValuePair<bool, string>(false, "Code必须不为空，且长度为" + CodeStep + "的整数倍, 长度不长于" + (CodeStep * MaxDeep));
            }
            if (!TorsaRen.Extend.ExTreeCode.TestCodeChar(newCode))
                return new SGKeyValuePair<bool, string>(false, "Code必须为: a--z, A--Z, 0--9");
            // 支持Code从中间插入
            string parentCode = GetParentCode(newCode);
            // Top-level codes have no parent to check.
            if(!string.IsNullOrEmpty(parentCode))
            {
                T parent = GetEntityByCode(parentCode);
                if (parent == null)
                {
                    return new SGKeyValuePair<bool, string>(false, "父节点不存在");
                }
            }
            // 检测唯一
            T sameCodeNode = GetEntityByCode(newCode);
            if (sameCodeNode != null)
            {
                return new SGKeyValuePair<bool, string>(false, "newCode已被使用");
            }
            return new SGKeyValuePair<bool, string>(true);
        }

        protected abstract T GetEntityByCode(string code);

        public SGKeyValuePair<bool, string> TestReplaceCode(string oldCode, string newCode)
        {
            // An unchanged code passes without any check.
            if (oldCode == newCode)
            {
                return new SGKeyValuePair<bool, string>(true);
            }
            T entity = GetEntityByCode(oldCode);
            if (entity == null)
            {
                throw new System.Exception("程序错误！不存在的oldCode: " + oldCode.ToStr());
            }
            SGKeyValuePair<bool, string> result = TestNewCode(newCode);
            if (!result.Key)
            {
                return result;
            }
            // Moving "01" to "0103" would put the branch under its own child, so it is refused.
            if (newCode.StartsWith(oldCode))
            {
                return new SGKeyValuePair<bool, string>(false, "不可以把一个分支移动到其子节点下!");
            }
            if (newCode.Length > entity.Code.Length)
            {
                int maxCodeLength = GetChildrenCodeLengthMax(oldCode);
                if (maxCodeLength != 0 && maxCodeLength < oldCode.Length)
                {
                    throw new System.Exception("程序错误！子节点最大Code的长度不可能小于父节点Code长度");
                }
                // The deepest descendant grows by the length difference. With old code "01", a
                // deepest child 8 characters long and a new code 6 long, the result is 8-2+6=12,
                // which is within 20. A new code 16 long gives 22 and fails.
                if (maxCodeLength != 0 && maxCodeLength - entity.Code.Length + newCode.Length > MaxDeep * CodeStep)
                {
                    return new SGKeyValuePair<bool, string>(false, "编码深度超越限制!");
                }
            }
            return new SGKeyValuePair<bool, string>(true);
        }

        /// <returns>0标记没有子节点</returns>
        protected abstract int GetChildrenCodeLengthMax(string parentCode);

        #endregion
    }
}
