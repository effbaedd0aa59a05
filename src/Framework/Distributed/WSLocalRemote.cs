using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace TorsaRen.Framework.Distributed
{
    /// <summary>
    /// Converts between a local class and its web-service (remote) twin by copying public
    /// properties by name. A member whose type differs on the two sides is converted the same way:
    /// classes property by property, arrays and lists item by item (null items stay null), enums
    /// by value, and other values with Convert.ChangeType. Add registers the pairs that
    /// Convert(object) needs to know the target type; the generic calls name it.
    /// </summary>
    public class WSLocalRemote : IWSLocalRemote
    {
        private Dictionary<Type, Type> pairs = new Dictionary<Type, Type>();

        /// <summary>
        /// The pair works both ways.
        /// </summary>
        public IWSLocalRemote Add(Type typeA, Type typeB)
        {
            pairs[typeA] = typeB;
            pairs[typeB] = typeA;
            return this;
        }

        /// <summary>
        /// A type that was never added throws.
        /// </summary>
        public object Convert(object source)
        {
            if (source == null)
            {
                return null;
            }
            Type target;
            if (!pairs.TryGetValue(source.GetType(), out target))
            {
                throw new Exception("未登记转换类型：" + source.GetType().FullName);
            }
            return ConvertTo(source, target);
        }

        public T Convert<S, T>(S source)
            where S : class, new()
            where T : class, new()
        {
            return (T)ConvertTo(source, typeof(T));
        }

        public T[] ToArray<S, T>(IEnumerable<S> source)
            where S : class, new()
            where T : class, new()
        {
            return (T[])ConvertTo(source, typeof(T[]));
        }

        public IList<T> ToIList<S, T>(IEnumerable<S> source)
            where S : class, new()
            where T : class, new()
        {
            return ToList<S, T>(source);
        }

        public List<T> ToList<S, T>(IEnumerable<S> source)
            where S : class, new()
            where T : class, new()
        {
            return (List<T>)ConvertTo(source, typeof(List<T>));
        }

        private object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            Type element = GetElementType(type);
            if (element != null && value is IEnumerable)
            {
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (object item in (IEnumerable)value)
                {
                    list.Add(ConvertTo(item, element));
                }
                if (!type.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, value);
            }
            if (type.IsValueType || type == typeof(string))
            {
                return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type);
            }
            object result = Activator.CreateInstance(type);
            foreach (PropertyInfo property in type.GetProperties())
            {
                PropertyInfo sourceProperty = value.GetType().GetProperty(property.Name);
                if (property.CanWrite && sourceProperty != null && sourceProperty.CanRead)
                {
                    property.SetValue(result, ConvertTo(sourceProperty.GetValue(value, null), property.PropertyType), null);
                }
            }
            return result;
        }

        /// <summary>
        /// The item type of an array or of a generic list or enumerable; null for other types.
        /// </summary>
        private static Type GetElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type != typeof(string) &&
                typeof(IEnumerable).IsAssignableFrom(type) && type.GetGenericArguments().Length == 1)
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }
    }
}
