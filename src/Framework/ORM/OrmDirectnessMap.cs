/*
 * Maps every writable property of T as a plain OrmValueAttribute, with no attributes needed on the
 * type; read-only properties get null.
 */
using System.Reflection;
using TorsaRen.Extend;
using System.Windows.Forms;

namespace TorsaRen.Framework.ORM
{
    public class OrmDirectnessMap<T> : OrmAttributeMng
    {
        public OrmDirectnessMap (string fieldNameAutoPrefix):
            base(typeof(T), null, null, fieldNameAutoPrefix)
        {
        }
        protected override OrmPropertyAttribute GetOrmProperty(PropertyInfo propertyInfo)
        {
            if(propertyInfo.CanWrite)
            {
                return new OrmValueAttribute();
            }
            return null;
        }
    }
}
