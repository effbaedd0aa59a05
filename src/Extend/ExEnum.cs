/*
 * Pairs a boxed value with display text, falling back to the value's own text; the generic ExEnum
 * class holds nothing.
 */
namespace TorsaRen.Extend
{
    #region [ EnumDescriptor ]

    /// <summary>
    /// 枚举型描述器
    /// </summary>
    public class EnumDescriptor
    {
        private object value;
        private string descriptor;

        public EnumDescriptor(object value, string descriptor)
        {
            this.value = value;
            // A null value with empty text throws here.
            this.descriptor = string.IsNullOrEmpty(descriptor) ? value.ToString() : descriptor;
        }

        public override string ToString()
        {
            return descriptor;
        }

        public T GetValue<T>() where T : struct
        {
            // This is an unboxing cast, so T must match the boxed type, else an
            // InvalidCastException is thrown.
            return (T)value;
        }
    }
    #endregion

    #region [ ExEnum ]

    /// <summary>
    /// 枚举型数据定义辅助
    /// </summary>
    /// <typeparam name="T">类型参数</typeparam>
    public class ExEnum<T>
    {

    }
    #endregion
}
