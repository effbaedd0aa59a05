/*
 * String-keyed store for passing objects between forms. Reading a missing key returns null instead
 * of throwing; writing adds the key or overwrites it. The dictionary is static, so every instance,
 * including ones made with the public constructor, shares the same contents.
 */
using System.Collections.Generic;

namespace TorsaRen.Framework
{
    /// <summary>
    /// 窗体会话类
    /// </summary>
    public class WinFormSession
    {
        public static WinFormSession GetSession()
        {
            return instance;
        }
        /// <summary>
        /// 模拟session
        /// 用来传递 通用对象
        /// </summary>
        /// <param name="memberId"> 用来进行定位 的对象</param>
        /// <returns>返回需要传递的对象</returns>
        public object this[string memberId]
        {
            get
            {
                object value ;
                Dict.TryGetValue(memberId, out value);
                return value;
            }
            set
            {
                Dict[memberId] = value;
            }

        }
        public WinFormSession() { }

        #region -------------------------------内部成员-------------------------------
        static IDictionary<string, object> Dict = new Dictionary<string, object>();
        static WinFormSession instance = new WinFormSession();
        #endregion
    }
}
