/*
 * Turns rows from a DataRow, DataTable or IDataReader into new T objects by matching upper-cased
 * column names against mapDict, a dictionary from field name to property. Each constructor fills
 * mapDict in its own way: from OrmPropertyAttribute marks when T carries OrmEntityAttribute
 * (otherwise from every public property), from a caller's field-to-property dictionary, or from an
 * OrmAttributeMng. The ToObject overloads first turn the source's columns into a PropertyInfo
 * array in column order, then fill one entity per row through it. Unmatched or null cells keep
 * their default values. Two static helpers emit C# class text from a table's or reader's columns.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using TorsaRen.Extend;

#endregion

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 对应类的名字约定 类名与数据类名一致，另外需要加前缀时用FieldNameAutoPrefix属性描述
    /// 对应属性的名字约定
    /// 1、如果有OrmPropertyAttribute属性描述并且其FieldName属性不空 ，直接使用其进行匹配
    /// 2、如果无OrmPropertyAttribute属性描述或者其FieldName属性为空  ，用属性名加属性自动前缀 确定
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ORConvert<T>
        where T : class, new()
    {
        #region Attribute Area

        /// <summary>
        /// Put in front of a property name to form its field name when an OrmPropertyAttribute
        /// leaves FieldName empty; the path that maps every public property does not use it.
        /// </summary>
        protected string FieldNameAutoPrefix { get; set; }

        /// <summary>
        /// 包含FieldName和PropertyInfo的映射表
        /// Key 一定都是大写
        /// </summary>
        protected IDictionary<string, PropertyInfo> mapDict;
        #endregion


        #region 构造函数

        /// <summary>
        /// 构造一个ORConvert对象 这个构造器会根据类的属性自动构造映射表
        /// </summary>
        /// <param name="fieldNameAutoPrefix">属性名加属性自动前缀要求可以为空</param>
        /// <exception cref="Exception">
        /// 存在重复的fieldName
        /// </exception>
        public ORConvert(string fieldNameAutoPrefix)
        {
            FieldNameAutoPrefix = fieldNameAutoPrefix;
            // Only attributes declared directly on T are checked, since inherit is false. Finding
            // an OrmEntityAttribute switches to attribute-driven mapping and returns, so the
            // all-properties mapping below is skipped.
            foreach (var attribute in typeof(T).GetCustomAttributes(false))
            {
                if (!(attribute is OrmEntityAttribute)) { continue; }
                CreateMapDictFromOrmAttribute();
                return;
            }

            // Without OrmEntityAttribute, every public property maps under its bare name
            // upper-cased, with no prefix. Properties Id and ID would both give ID, so the check
            // throws with the clashing name before Dictionary.Add would.
            mapDict = new Dictionary<string, PropertyInfo>();
            {
                var dict = new Dictionary<string, bool>();
                foreach (var p in typeof(T).GetProperties())
                {
                    var name = p.Name.ToUpper();
                    if (dict.ContainsKey(name))
                    {
                        throw new Exception("数据库不区分大小写，所以存在重复的fieldName：" + name);
                    }
                    dict.Add(name, true);
                    mapDict.Add(name, p);
                }
            }
        }

        /// <summary>
        /// Maps only properties that carry an OrmPropertyAttribute, inherited ones included. The
        /// field name is the trimmed FieldName, or the prefix plus the property name when that is
        /// empty. For example, prefix F and a property Section with no FieldName give the key
        /// FSECTION. Two properties landing on the same upper-cased key throw.
        /// </summary>
        private void CreateMapDictFromOrmAttribute()
        {
            mapDict = new Dictionary<string, PropertyInfo>();
            var dict = new Dictionary<string, bool>();
            foreach (var p in typeof(T).GetProperties())
            {
                foreach (var attribute in p.GetCustomAttributes(true))
                {
                    if (!(attribute is OrmPropertyAttribute)) { continue; }
                    var ormPropertyAttribute = attribute as OrmPropertyAttribute;
                    var fieldName = ormPropertyAttribute.FieldName.SafeTrim();
                    if (string.IsNullOrEmpty(fieldName)) { fieldName = FieldNameAutoPrefix + p.Name; }
                    fieldName = fieldName.ToUpper();
                    if (dict.ContainsKey(fieldName))
                    {
                        throw new Exception("存在重复的fieldName：" + fieldName);
                    }
                    dict.Add(fieldName, true);
                    mapDict.Add(fieldName, p);
                    // ReSharper disable RedundantJumpStatement
                    break; // 上面一个mapDict.Add 已经充分说明了 一个属性只对应一个FieldName
                    // ReSharper restore RedundantJumpStatement
                }
            }
        }


        /// <summary>
        /// 构造一个ORConvert对象 通过映射表 建立匹配 名称比较时不区分大小写
        /// </summary>
        /// <param name="mapDict">第一个T为FieldName 第二个是PropertyName mapDict 两个都不为空且其两项会与类匹配都成功才被用到映射表中</param>
        /// <exception cref="Exception">
        /// 传进的映射有空项 或存在重复的映射  或者不存在映射指定的属性
        /// </exception>
        public ORConvert(IDictionary<string, string> mapDict)
        {
            if ((mapDict == null) || (mapDict.Count == 0)) { throw new Exception("必须传一个非空的mapDict"); }
            this.mapDict = new Dictionary<string, PropertyInfo>();
            var dictFieldName = new Dictionary<string, bool>();
            var dictPropertyName = new Dictionary<string, bool>();
            foreach (var item in mapDict)
            {
                // Field names are upper-cased, so FName and FNAME clash, but property names are
                // compared as given and GetProperty is case-sensitive, so each value must match
                // T's property name exactly.
                var fieldName = item.Key.SafeTrim();
                var propertyName = item.Value.SafeTrim();
                if (string.IsNullOrEmpty(fieldName) || string.IsNullOrEmpty(propertyName))
                {
                    throw new Exception("传进的映射Map存在空项，fieldName：" + fieldName + "  propertyName：" + propertyName);
                }
                fieldName = fieldName.ToUpper();

                if (dictFieldName.ContainsKey(fieldName))
                {
                    throw new Exception("传进的映射Map存在重复的fieldName：" + fieldName);
                }
                if (dictPropertyName.ContainsKey(propertyName))
                {
                    throw new Exception("传进的映射Map存在重复的propertyName：" + propertyName);
                }
                // GetProperty finds only public properties, so a mapping to a non-public or
                // misspelled property throws here instead of being skipped.
                var classPropertyInfo = typeof(T).GetProperty(propertyName);
                if (classPropertyInfo == null)
                {
                    throw new Exception("不存在映射Map指定的属性" + typeof(T).Name + "." + propertyName);
                }
                dictFieldName.Add(fieldName, true);
                dictPropertyName.Add(propertyName, true);
                this.mapDict.Add(fieldName, classPropertyInfo);
            }
        }


        /// <summary>
        /// 构造一个ORConvert对象 通过已经创建的OrmInfo映射表 建立匹配 
        /// </summary>
        /// <param name="ormAttributeMng">映射表对象</param>
        /// <exception cref="Exception">
        /// 传的映射表对象为空
        /// </exception>
        public ORConvert(OrmAttributeMng ormAttributeMng)
        {
            if (ormAttributeMng == null) { throw new Exception("必须传一个非空的ormAttributeMng"); }
            mapDict = new Dictionary<string, PropertyInfo>();
            // The primary key, when present, is added first, then each property entry. Names are
            // upper-cased but not trimmed, and two entries with the same upper-cased name make
            // Dictionary.Add throw ArgumentException.
            if (ormAttributeMng.PKOrmInfo != null)
            {
                mapDict.Add(ormAttributeMng.PKOrmInfo.OrmAttribute.FieldName.ToUpper(), ormAttributeMng.PKOrmInfo.PropertyInfo);
            }
            foreach (var ormInfo in ormAttributeMng.PropertyOrmInfoList)
            {
                mapDict.Add(ormInfo.OrmAttribute.FieldName.ToUpper(), ormInfo.PropertyInfo);
            }
        }
        #endregion

        /// <summary>
        /// 建立指定table的映射表
        /// </summary>
        /// <param name="table">目标table</param>
        /// <returns>指定table的映射表</returns>
        protected PropertyInfo[] MakeMap(DataTable table)
        {
            // The result runs parallel to the table's columns: slot i holds the property for
            // column i, or null. For example, columns FID, FNAME, NOTE with keys FID and FNAME
            // give [Id, Name, null].
            var result = new PropertyInfo[table.Columns.Count];
            for (int i = 0; i < result.Length; i++)
            {
                PropertyInfo value;
                if (mapDict.TryGetValue(table.Columns[i].ColumnName.ToUpper(), out value)) { result[i] = value; }
                else { result[i] = null; }
            }
            return result;
        }

        /// <summary>
        /// Cells are read by position, so map must come from the table this row belongs to. Null
        /// and DBNull cells are skipped, leaving the property at the value new T() gave it.
        /// </summary>
        protected T GetEntity(PropertyInfo[] map, DataRow source)
        {
            var result = new T();
            for (int i = 0; i < map.Length; i++)
            {
                if (map[i] == null) { continue; }
                if (source[i] == null) { continue; }
                if (source[i] == DBNull.Value) { continue; }
                SetValue(result, map[i], source[i]);
            }
            return result;
        }

        /// <summary>
        /// PropertyInfo.SetValue does no type conversion, so an Int32 column going into a long
        /// property fails. The failure is rethrown as a plain Exception naming the property, its
        /// type and the value, and only the original message is kept, not the inner exception.
        /// </summary>
        private void SetValue(T result, PropertyInfo propertyInfo, object value)
        {
            try
            {
                propertyInfo.SetValue(result, value, null);
            }
            catch (Exception ex)
            {
                throw new Exception("转换时出错，\r\n  属性名： " + propertyInfo.Name + "\r\n  属性类型： " + propertyInfo.PropertyType + "\r\n  值："
                                    + value.ToStr() + "\r\n\r\n  错误信息： " + ex.Message);
            }
        }

        /// <summary>
        /// 把 DataRow 中的记录转成 T
        /// </summary>
        /// <param name="source">DataRow 中存放着记录(已经被转换成的泛型对象)</param>
        /// <exception cref="Exception">
        /// 传进的映射Map存在空项、存在重复的映射、不存在映射指定的属性、属性类型与记录值不匹配
        /// </exception>
        /// <returns>转换好的 <typeparamref name="T"/></returns>
        public T ToObject(DataRow source)
        {
            // A null row, or one with no table, yields null, the default of a class type, instead
            // of throwing.
            if (source == null) { return default(T); }
            if (source.Table == null) { return default(T); }

            // The column map is rebuilt on every call; the DataTable overload builds it once for
            // all rows.
            return GetEntity(MakeMap(source.Table), source);
        }

        /// <summary>
        /// 把DataTable中的记录映射成实体对象 反射获得
        /// </summary>
        /// <param name="source">DataTable中存放着记录(已经被转换成的泛型对象)</param>
        /// <exception cref="Exception">
        /// 传进的映射Map存在空项、存在重复的映射、不存在映射指定的属性、属性类型与记录值不匹配
        /// </exception>
        /// <returns>转换好的转换好的 IList<typeparamref name="T"/></returns>
        public IList<T> ToObject(DataTable source)
        {
            // Null input gives null and an empty table gives an empty list; otherwise one map
            // built from the columns serves every row.
            if (source == null) { return null; }
            if (source.Rows.Count == 0) { return new List<T>(); }
            var list = new List<T>();
            var map = MakeMap(source);
            foreach (DataRow dr in source.Rows)
            {
                list.Add(GetEntity(map, dr));
            }
            return list;
        }

        /// <summary>
        /// Only column names from GetName are used, so this works before the first Read and
        /// describes the current result set.
        /// </summary>
        protected PropertyInfo[] MakeMap(IDataReader dr)
        {
            var result = new PropertyInfo[dr.FieldCount];
            for (int i = 0; i < result.Length; i++)
            {
                PropertyInfo value;
                if (mapDict.TryGetValue(dr.GetName(i).ToUpper(), out value)) { result[i] = value; }
                else { result[i] = null; }
            }
            return result;
        }

        protected T GetEntity(PropertyInfo[] map, IDataReader dr)
        {
            var result = new T();
            for (int i = 0; i < map.Length; i++)
            {
                if (map[i] == null) { continue; }
                // IsDBNull is checked before reading, so NULL columns leave the property at its
                // default.
                if (dr.IsDBNull(i)) { continue; }
                SetValue(result, map[i], dr[i]);
            }
            return result;
        }

        /// <summary>
        /// 把IDataReader中的记录映射成实体对象 反射获得
        /// </summary>
        /// <param name="source">IDataReader中存放着记录(已经被转换成的泛型对象)</param>
        /// <exception cref="Exception">
        /// 传进的映射Map存在空项、存在重复的映射、不存在映射指定的属性、属性类型与记录值不匹配
        /// </exception>
        /// <returns>转换好的List<typeparamref name="T"/></returns>
        public IList<T> ToObject(IDataReader source)
        {
            // Reads to the end of the current result set without closing the reader, so the caller
            // keeps ownership. The map is built before the first Read.
            if (source == null) { return null; }
            var list = new List<T>();
            var map = MakeMap(source);
            while (source.Read())
            {
                list.Add(GetEntity(map, source));
            }
            return list;
        }


        #region 根据DataTable或DataReader构建一个ORM字符串模板

        /// <summary>
        /// 根据 DataTable 构建一个 ORM类的字符串模板
        /// </summary>
        /// <param name="source">DataTable</param>
        /// <returns>ORM 类的字符串模板 类名是table的名字</returns>
        public static string CreateOrmClass(DataTable source)
        {
            // Column names become property names and the table name becomes the class name,
            // unchanged. DataColumn.Caption returns the column name when no caption was set, so
            // such a column still gets a Title attribute holding its name.
            var result = "public class " + source.TableName + "\r\n{\r\n";
            for (int i = 0; i < source.Columns.Count; i++)
            {
                var title = source.Columns[i].Caption;
                if (!string.IsNullOrEmpty(title)) { result += "    [Title(\"" + title + "\")]\r\n"; }
                result += "    public " + source.Columns[i].DataType.GetTypeName() + " "
                          + source.Columns[i].ColumnName + "{ get; set; }\r\n\r\n";
            }
            result += "}\r\n";
            return result;
        }

        /// <summary>
        /// 根据 IDataReader 构建一个 ORM类的字符串模板
        /// </summary>
        /// <param name="source">DataReader</param>
        /// <returns>ORM 类的字符串模板 类名为 ClassName</returns>
        public static string CreateOrmClass(IDataReader source)
        {
            // Types come from GetValue(i), a value in the current row, not from the column schema,
            // so the reader must already be on a row through Read. The class name is always
            // ClassName.
            var result = "public class ClassName\r\n{\r\n";
            for (int i = 0; i < source.FieldCount; i++)
            {
                result += "    public " + source.GetValue(i).GetTypeName() + " " + source.GetName(i)
                          + "{ get; set; }\r\n\r\n";
            }
            result += "}\r\n";
            return result;
        }

        #endregion
    }
}
