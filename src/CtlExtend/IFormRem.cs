using System.Windows.Forms;
using TorsaRen.Extend;

namespace TorsaRen.CtlExtend
{
    /// <summary>
    /// 保存与加载窗体相关记忆内容
    /// </summary>
    public interface IFormRem
    {
        /// <summary>
        /// 取得标识
        /// </summary>
        /// <returns></returns>
        string GetIdentify();

        /// <summary>
        /// 获到需要记忆的值
        /// </summary>
        /// <returns></returns>
        string GetRemValue();

        /// <summary>
        /// 设置需要记忆的值
        /// </summary>
        void SetRemValue(string Value);
    }
}
