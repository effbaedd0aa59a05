/*
 * Builds read-only ORM mapping data for T by reflection, with no attributes on the entity: each
 * public property maps to a column named FieldPrefix plus the property name. The two lookup
 * dictionaries are filled once in the constructor; field names are matched case-insensitively by
 * upper-casing, and property names exactly. Members needed for writing to the database throw, and
 * there is no primary key information.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TorsaRen.Extend;
using TorsaRen.ObneVan.Framework.ORM;

namespace TorsaRen.Framework.ORM {
  /// <summary>
  /// 优势：减少大量属性标记，间接导致维护量下降。
  /// 劣势：隔离无意义的属性
  /// 注意：数据表到其实体映射中的写功能没有实现
  /// </summary>
  public class OrmAttributeMng_ValueEntity<T>:IOrmAttributeMng {
    private const string WriteErrorInfo = "仅支持表到实体的映射，不支持数据库的写！";
    public OrmAttributeMng_ValueEntity(string FieldPrefix) {
      EntityType = typeof(T);
      LoadPropertyOrmInfo(FieldPrefix);
      LoadOrmInfoDict();
    }

    #region IOrmAttributeMng 成员

    public System.Type EntityType { get; private set; }

    public OrmEntityAttribute EntityAttribute {
      get { throw new Exception(WriteErrorInfo); }
    }

    public string TableAlias {
      get { throw new Exception(WriteErrorInfo); }
    }

    /// <summary>
    /// Null, since this mapping has no primary key information.
    /// </summary>
    public PKOrmInfo PKOrmInfo {
      get { return null; }
    }

    public IList<OrmInfo> PropertyOrmInfoList { get; private set; }

    public IDictionary<string, OrmInfo> PropertyName2OrmInfo;
    public IDictionary<string, OrmInfo> FieldName2OrmInfo;

    public OrmInfo GetOrmInfoFormFieldName(string fieldName) {
      fieldName = ExString.SafeTrim(fieldName);
      if (string.IsNullOrEmpty(fieldName)) {
        return null;
      }
      // With prefix "F_" and a property named Name, the stored key is "F_NAME", so " f_name " is
      // trimmed, upper-cased and found; unknown or blank names give null.
      fieldName = fieldName.ToUpper();
      OrmInfo tmp;
      FieldName2OrmInfo.TryGetValue(fieldName, out tmp);
      return tmp;
    }

    public OrmInfo GetOrmInfoFormPropertyName(string propertyName) {
      propertyName = ExString.SafeTrim(propertyName);
      if (string.IsNullOrEmpty(propertyName)) {
        return null;
      }
      OrmInfo tmp;
      PropertyName2OrmInfo.TryGetValue(propertyName, out tmp);
      return tmp;
    }
    #endregion


    private void LoadPropertyOrmInfo(string FieldPrefix) {
      PropertyOrmInfoList = new List<OrmInfo>();
      // Every public property gets an entry, marked as read from the database and ignored on
      // writes.
      foreach (PropertyInfo propInfo in EntityType.GetProperties()) {
        //实体中的字段名即表中的列名，当加上前缀后是表中的字段名
        OrmValueAttribute ormValueAttribute = new OrmValueAttribute {
          FieldName = FieldPrefix + propInfo.Name,
          IgnoreWrite=true,
          ValueKind = eOrmValueKind.Common
        };
        ValueOrmInfo ormInfo = new ValueOrmInfo {
          ValueAttribute = ormValueAttribute,
          PropertyInfo = propInfo,
          ByDBRead=true,
          ByDBWrite = false, 
          OrmAttribute = ormValueAttribute
        };
        PropertyOrmInfoList.Add(ormInfo);
      }
    }

    private void LoadOrmInfoDict() {
      PropertyName2OrmInfo = new Dictionary<string, OrmInfo>();
      FieldName2OrmInfo = new Dictionary<string, OrmInfo>();
      foreach (OrmInfo item in PropertyOrmInfoList) {
        PropertyName2OrmInfo.Add(item.PropertyInfo.Name, item);
        if (!string.IsNullOrEmpty(item.OrmAttribute.FieldName)) {
          // Two properties whose field names differ only by case make Add throw ArgumentException
          // here.
          FieldName2OrmInfo.Add(item.OrmAttribute.FieldName.ToUpper(), item);
        }
      }
    }
  }
}
