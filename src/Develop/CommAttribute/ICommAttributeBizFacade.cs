using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
 

namespace TorsaRen.Develop.CommAttribute
{
    /// <summary>
    /// 属性业务外观
    /// </summary>
    public interface ICommAttributeBizFacade
    {
        /// <summary>
        /// 获到所有定义的属性
        /// </summary>
        /// <returns></returns>
        IList<AttributeDepict> GetAllBabyAttribute();
 
        /// <summary>
        /// 删除属性
        /// </summary>
        /// <param name="attributeDepict"></param>
        void DeleteAttribute(AttributeDepict attributeDepict);
 
        /// <summary>
        /// 添加属性
        /// </summary>
        /// <param name="attributeDepict"></param>
        /// <returns></returns>
        IList<AttributeDepict> AddAttributeDepict(AttributeDepict attributeDepict);
 
        /// <summary>
        /// 修改属性
        /// </summary>
        /// <param name="attributeDepict"></param>
        /// <returns></returns>
        AttributeDepict UpdateAttributeDepict(AttributeDepict attributeDepict);
    }
}
