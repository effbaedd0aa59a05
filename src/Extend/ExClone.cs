/*
 * Copies and compares property values between objects of possibly unrelated classes by pairing
 * properties that have the same name and exactly the same type. For each pair of source and target
 * types, GetConverter builds the list of matching properties once and keeps it in an instance
 * cache. CopyProperty and CompProperty both walk that list, one writing target values and the
 * other checking them for equality.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TorsaRen.Extend {
    /// <summary>
    /// 对象克隆器
    /// 根据属性名称，将两个完全不同的对象克隆
    /// </summary>
    public class ExClone {
        private class PropertyMap {
            public PropertyInfo PropertyS;
            public PropertyInfo PropertyT;
        }

        private class ClassConverter {
            public Type TypeS { get; set; }
            public Type TypeT { get; set; }
            public IList<PropertyMap> PropertyMaps = new List<PropertyMap>();
        }

        /// <summary>
        /// 属性对照关系
        /// </summary>
        private IList<ClassConverter> ConverterBuf = new List<ClassConverter>();

        private ClassConverter GetConverter(Type typeS, Type typeT) {
            // Value types are refused, so CopyProperty then does nothing and CompProperty returns
            // false.
            if (!typeS.IsClass || !typeT.IsClass) {
                return null;
            }

            // The cache is searched linearly and keyed on the exact runtime types, so a subclass
            // gets its own entry.
            foreach (var item in ConverterBuf) {
                if (item.TypeS == typeS && item.TypeT == typeT) {
                    return item;
                }
            }

            var converter = new ClassConverter();
            converter.TypeS = typeS;
            converter.TypeT = typeT;

            foreach (var PropertyS in typeS.GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
                var PropertyT = typeT.GetProperty(PropertyS.Name);
                // A name match whose type differs even slightly, such as int against long, is left
                // out, so that property is neither copied nor compared.
                if (PropertyT != null && PropertyS.PropertyType == PropertyT.PropertyType) {
                    var map = new PropertyMap();
                    map.PropertyS = PropertyS;
                    map.PropertyT = PropertyT;
                    converter.PropertyMaps.Add(map);
                }
            }

            ConverterBuf.Add(converter);
            return converter;

        }

        /// <summary>
        /// 按名称克隆对象的属性
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        public void CopyProperty(object s, object t) {
            // A null source or target throws here on GetType.
            var converter = GetConverter(s.GetType(), t.GetType());
            if (converter == null) {
                return;
            }

            foreach (var item in converter.PropertyMaps) {
                // A target property with no setter is passed over.
                if (!item.PropertyT.CanWrite) {
                    continue;
                }
                var value = item.PropertyS.GetValue(s, null);
                item.PropertyT.SetValue(t, value, null);
            }
        }

        /// <summary>
        /// 对比两个对象的属性值是否一致
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public bool CompProperty(object s, object t) {
            var converter = GetConverter(s.GetType(), t.GetType());
            if (converter == null) {
                return false;
            }
            
            foreach (var item in converter.PropertyMaps) {
                var value_s = item.PropertyS.GetValue(s, null);
                var value_t = item.PropertyT.GetValue(t, null);
                // Null on exactly one side counts as different, while null on both sides counts as
                // equal and moves on to the next pair.
                if (value_s == null && value_t != null || value_s != null && value_t == null) {
                    return false;
                }
                // Non-null values are compared with the source value's Equals, so reference-type
                // properties without an Equals override match only when both sides hold the same
                // instance.
                if (value_s != null && value_t != null && !value_s.Equals(value_t)) {
                    return false;
                }
            }
            // Also returned when the two types share no matching properties.
            return true;
        }
    }
}
