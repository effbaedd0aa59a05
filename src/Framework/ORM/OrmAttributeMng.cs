/*
 * Builds ORM mapping metadata for an entity type by reflection. The constructor runs a fixed
 * pipeline: it resolves the table name from the entity attribute and turns each attributed
 * property into an OrmInfo subtype. It then removes the single primary key into PKOrmInfo,
 * validates each remaining kind, and indexes the entries by property name and upper-cased field
 * name. Finally it sets read and write flags, rejects titles containing a single quote, and links
 * each join property to its JoinFK entry. The order matters, because CheckPropertyOrmInfo throws
 * if a key entry is still in the list and LinkJoinDict resolves names through the dictionaries.
 * BuildTree later assigns table aliases and builds nested managers for joined entities, following
 * chains of join properties recursively.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Data.OleDb;
using System.Data.SqlClient;

using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.ObneVan.Framework.ORM;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// ORM属性管理类
    /// </summary>
    public class OrmAttributeMng : IOrmAttributeMng
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="entityType">Entity类型</param>
        public OrmAttributeMng(Type entityType)
            : this(entityType, null, null, null)
        { }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="entityType">Entity类型</param>
        /// <param name="tableName">默认的数据库表名</param>
        /// <param name="tableNameAutoPrefix">数据库表名的自动前缀</param>
        /// <param name="fieldNameAutoPrefix">数据库字段名的自动前缀</param>
        public OrmAttributeMng(Type entityType, string tableName, string tableNameAutoPrefix, string fieldNameAutoPrefix)
        {
            // EntityType is assigned before the null check, but the exception still stops
            // construction.
            EntityType = entityType;
            if (entityType == null)
            {
                throw new Exception("OrmAttributeMng构造函数必须指定entityType");
            }
            // The prefixes must be set before LoadEntityAttribute and LoadPropertyOrmInfo, which
            // both use them to build default names.
            TableNameAutoPrefix = tableNameAutoPrefix;
            FieldNameAutoPrefix = fieldNameAutoPrefix;

            LoadEntityAttribute(tableName);//获取实体属性

            LoadPropertyOrmInfo();//获取所有属性

            // The key is removed from PropertyOrmInfoList here, so neither dictionary holds it;
            // both lookup methods test PKOrmInfo separately.
            PickupPKOrmInfo();//捡出主体变量
            CheckPKOrmInfo();//检测主体变量

            CheckPropertyOrmInfo();//检查所有属性是否很好地匹配了
            // Must run before LinkJoinDict, whose GetOrmInfoFormPropertyName calls read
            // PropertyName2OrmInfo.
            LoadOrmInfoDict();//加载Property、Field到OrmInfo的Dict
            SetByReadWrite();

            CheckTitle();//检查所有Title都不能含字符<'>

            LinkJoinDict();//链接Join的Dict
        }
        /// <summary>
        /// 实体类型
        /// </summary>
        public Type EntityType { get; private set; }
        /// <summary>
        /// OrmEntityAttribute属性
        /// </summary>
        public OrmEntityAttribute EntityAttribute { get; private set; }
        /// <summary>
        /// 在SQL语句中的别名，刚初始化时，它一定为空，直到此行被用到被分配一个别名
        /// </summary>
        public string TableAlias { get; private set; }
        /// <summary>
        /// 主键对应的OrmInfo
        /// </summary>
        public PKOrmInfo PKOrmInfo { get; private set; }
        /// <summary>
        /// 所有[非主键]OrmInfo列表
        /// </summary>
        public IList<OrmInfo> PropertyOrmInfoList { get; private set; }
        /// <summary>
        /// 主键的字段
        /// </summary>
        protected string PKFieldName;

        /// <summary>
        ///对象是否被硬拉的一颗树
        /// </summary>
        public bool IsTreeBuild = false;

        /// <summary>
        /// 解析出的表名的前缀
        /// </summary>
        protected string TableNameAutoPrefix { get; set; }


        /// <summary>
        /// 字段的默认前缀---非常重要，以便公共列可以保存在数据库中
        /// </summary>
        protected string FieldNameAutoPrefix { get; set; }

        /// <summary>
        /// 属性名称和OrmInfo的Dict
        /// </summary>
        public IDictionary<string, OrmInfo> PropertyName2OrmInfo;
        /// <summary>
        /// 字段名称和OrmInfo的Dict
        /// </summary>
        public IDictionary<string, OrmInfo> FieldName2OrmInfo;
        /// <summary>
        /// 根据数据库字段名，获取对应的OrmInfo
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public OrmInfo GetOrmInfoFormFieldName(string fieldName)
        {
            // Field names are trimmed and upper-cased, so "  id " matches a key field named Id.
            // PKFieldName and the dictionary keys are upper-cased too. Blank or unknown names give
            // null.
            fieldName = fieldName.SafeTrim();
            if (string.IsNullOrEmpty(fieldName))
            {
                return null;
            }
            fieldName = fieldName.ToUpper();
            if (fieldName == this.PKFieldName)
            {
                return PKOrmInfo;
            }
            OrmInfo result;
            this.FieldName2OrmInfo.TryGetValue(fieldName, out result);
            return result;
        }
        /// <summary>
        /// 根据属性名称，获取对应的OrmInfo
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public OrmInfo GetOrmInfoFormPropertyName(string propertyName)
        {
            // Property names are trimmed but compared case-sensitively, with the key checked first
            // because it is absent from the dictionary.
            propertyName = propertyName.SafeTrim();
            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }
            if (PKOrmInfo != null && PKOrmInfo.PropertyInfo.Name == propertyName)
            {
                return PKOrmInfo;
            }
            OrmInfo result;
            this.PropertyName2OrmInfo.TryGetValue(propertyName, out result);
            return result;
        }


        /// <summary>
        /// 设置各个字段的ByDBRead和ByDBWrite，无论是从PK、值类型、关联类型，那怕是属性类型的标记
        /// </summary>
        private void SetByReadWrite()
        {
            // The key is always both read and written.
            if (this.PKOrmInfo != null)
            {
                this.PKOrmInfo.ByDBRead = true;
                this.PKOrmInfo.ByDBWrite = true;
            }
            foreach (OrmInfo ormInfo in PropertyOrmInfoList)
            {
                if (ormInfo is ValueOrmInfo)
                {
                    ormInfo.ByDBRead = true;
                    // Value fields are always read and are written unless their attribute sets
                    // IgnoreWrite.
                    ormInfo.ByDBWrite = !(ormInfo as ValueOrmInfo).ValueAttribute.IgnoreWrite;
                }
                else if (ormInfo is JoinOrmInfo)
                {
                    ormInfo.ByDBRead = true;
                    ormInfo.ByDBWrite = true;
                }
                else if (ormInfo is JoinPropertyOrmInfo)
                {
                    // Join-property values come from the joined entity, so they are read but never
                    // written.
                    ormInfo.ByDBRead = true;
                    ormInfo.ByDBWrite = false;
                }
            }
        }

        /// <summary>
        /// 链接JoinProperty到相应的Join
        /// </summary>
        private void LinkJoinDict()
        {
            // Each join property's JoinProperty must name an FK entry on this entity.
            // CheckJoinPropertyOrmInfo has already trimmed that name and rejected empty ones, so
            // the lookup always receives a real name.
            foreach (OrmInfo ormInfo in PropertyOrmInfoList)
            {
                if (ormInfo is JoinPropertyOrmInfo)
                {
                    JoinPropertyOrmInfo joinPropertyOrmInfo = ormInfo as JoinPropertyOrmInfo;
                    OrmInfo parentOrmInfo = GetOrmInfoFormPropertyName(joinPropertyOrmInfo.JoinPropertyAttribute.JoinProperty);
                    if (parentOrmInfo == null)
                    {
                        throw new Exception(GetPropertyFullName(joinPropertyOrmInfo) + " 是JoinProperty字段, 指定的JoinProperty并不存在");
                    }
                    else
                    {
                        if (parentOrmInfo is JoinOrmInfo)
                        {
                            joinPropertyOrmInfo.Parent = parentOrmInfo as JoinOrmInfo;
                        }
                        else
                        {
                            throw new Exception(GetPropertyFullName(joinPropertyOrmInfo) + " 是JoinProperty字段, 但指定的JoinProperty并不是JoinFK");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查所有Title都不能含字符<'>
        /// </summary>
        private void CheckTitle()
        {
            // Without an OrmEntityAttribute the whole check, including property titles, is
            // skipped.
            if (EntityAttribute == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(EntityAttribute.Title) && EntityAttribute.Title.IndexOf("'") >= 0)
            {
                throw new Exception("Title属性不允许出现字符<'>：" + EntityType.Name);
            }

            if (this.PKOrmInfo != null && !string.IsNullOrEmpty(this.PKOrmInfo.OrmAttribute.Title) && this.PKOrmInfo.OrmAttribute.Title.IndexOf("'") >= 0)
            {
                throw new Exception("Title属性不允许出现字符<'>：" + EntityType.Name + "." + PKOrmInfo.PropertyInfo.Name);
            }

            foreach (OrmInfo ormInfo in PropertyOrmInfoList)
            {
                if (!string.IsNullOrEmpty(ormInfo.OrmAttribute.Title) && ormInfo.OrmAttribute.Title.IndexOf("'") >= 0)
                {
                    throw new Exception("Title属性不允许出现字符<'>：" + EntityType.Name + "." + ormInfo.PropertyInfo.Name);
                }
            }
        }

        /// <summary>
        /// 将所有的OrmInfo按名称装载到Dict中
        /// </summary>
        private void LoadOrmInfoDict()
        {
            //将所有的OrmInfo按名称装载到Dict中
            PropertyName2OrmInfo = new Dictionary<string, OrmInfo>();
            // Add throws on a duplicate key, so two properties whose field names differ only by
            // case fail here.
            FieldName2OrmInfo = new Dictionary<string, OrmInfo>();
            foreach (OrmInfo ormInfo in PropertyOrmInfoList)
            {
                PropertyName2OrmInfo.Add(ormInfo.PropertyInfo.Name, ormInfo);
                if (!string.IsNullOrEmpty(ormInfo.OrmAttribute.FieldName))
                {
                    FieldName2OrmInfo.Add(ormInfo.OrmAttribute.FieldName.ToUpper(), ormInfo);
                }
            }
        }
        /// <summary>
        /// 抓取主键的OrmInfo
        /// </summary>
        private void PickupPKOrmInfo()
        {
            // Walking backwards keeps RemoveAt from shifting entries that have not been visited
            // yet. A second key entry throws with both property names.
            for (int i = PropertyOrmInfoList.Count - 1; i >= 0; i--)
            {
                if (PropertyOrmInfoList[i] is PKOrmInfo)
                {
                    if (this.PKOrmInfo == null)
                    {
                        this.PKOrmInfo = PropertyOrmInfoList[i] as PKOrmInfo;
                    }
                    else
                    {
                        throw new Exception("系统目前仅支持单一的主键，但程序发现实体" + this.EntityType.Name + "定义了主键：" + this.PKOrmInfo.PropertyInfo.Name + "、" + PropertyOrmInfoList[i].PropertyInfo.Name);
                    }
                    PropertyOrmInfoList.RemoveAt(i);
                }
            }
            if (PKOrmInfo != null)
            {
                // Stored upper-cased to match the normalised input in GetOrmInfoFormFieldName.
                this.PKFieldName = PKOrmInfo.OrmAttribute.FieldName.ToUpper();
            }
        }
        #region 初始化过程

        /// <summary>
        /// 检查是否满足条件
        /// </summary>
        private void CheckPKOrmInfo()
        {
            if (PKOrmInfo == null)
            {
                return;
            }
            // Only Int64, Guid, Int32 and string are accepted, so nullable forms such as long? are
            // rejected.
            if (PKOrmInfo.PropertyInfo.PropertyType != typeof(Int64) && PKOrmInfo.PropertyInfo.PropertyType != typeof(System.Guid) && PKOrmInfo.PropertyInfo.PropertyType != typeof(Int32) && PKOrmInfo.PropertyInfo.PropertyType != typeof(string))
            {
                throw new Exception(GetPropertyFullName(PKOrmInfo) + " 是PK字段, 属性必须是Int64、Guid、Int32或String类型");
            }
            if (PKOrmInfo.PropertyInfo.PropertyType == typeof(string))
            {
                // String keys always get IsCustomerBuild set, whatever the attribute declared.
                PKOrmInfo.PkAttribute.IsCustomerBuild = true;
            }
        }
        /// <summary>
        /// 获取属性的全名：类名.属性，方便查找错误
        /// </summary>
        /// <param name="ormInfo"></param>
        /// <returns></returns>
        private string GetPropertyFullName(OrmInfo ormInfo)
        {
            return EntityType.Name + "." + ormInfo.PropertyInfo.Name;
        }
        /// <summary>
        /// 检查所有属性是否很好地匹配了
        /// </summary>
        private void CheckPropertyOrmInfo()
        {
            // After the key is removed, every entry must be a value, FK or join-property entry;
            // anything else throws.
            foreach (OrmInfo ormInfo in PropertyOrmInfoList)
            {
                if (ormInfo is ValueOrmInfo)
                {
                    CheckValueOrmInfo(ormInfo as ValueOrmInfo);
                }
                else if (ormInfo is JoinOrmInfo)
                {
                    CheckJoinOrmInfo(ormInfo as JoinOrmInfo);
                }
                else if (ormInfo is JoinPropertyOrmInfo)
                {
                    CheckJoinPropertyOrmInfo(ormInfo as JoinPropertyOrmInfo);
                }
                else if (ormInfo is PKOrmInfo)
                {
                    throw new Exception("程序错误：PKOrmInfo没有被捡出");
                }
                else
                {
                    throw new Exception(GetPropertyFullName(ormInfo) + " OrmAttribute是未能处理的类型：" + ormInfo.GetType().Name);
                }
            }
        }
        /// <summary>
        /// 检查是否满足条件
        /// </summary>
        /// <param name="ormInfo"></param>
        private void CheckValueOrmInfo(ValueOrmInfo ormInfo)
        {
            switch (ormInfo.ValueAttribute.ValueKind)
            {
                case eOrmValueKind.Memo:
                case eOrmValueKind.AllowCutStr:
                    // Memo and AllowCutStr fields must be strings. A Size of zero or less becomes
                    // 50.
                    if (ormInfo.PropertyInfo.PropertyType != typeof(string))
                    {
                        throw new Exception(GetPropertyFullName(ormInfo) + " 是AllowCutStr/Memo字段, 属性必须是String");
                    }
                    if (ormInfo.ValueAttribute.Size <= 0)
                    {
                        ormInfo.ValueAttribute.Size = 50;//字符串类型默认设置为50
                    }
                    break;
                case eOrmValueKind.Money:
                    // Money accepts exactly int, long, float and decimal, so double or short
                    // properties throw.
                    if (ormInfo.PropertyInfo.PropertyType != typeof(int) && ormInfo.PropertyInfo.PropertyType != typeof(long) && ormInfo.PropertyInfo.PropertyType != typeof(float) && ormInfo.PropertyInfo.PropertyType != typeof(decimal))
                    {
                        throw new Exception(GetPropertyFullName(ormInfo) + " 是Money字段, 属性必须是Int/Float/Decimal");
                    }
                    break;
                case eOrmValueKind.OnlyDate:
                    // The property must be exactly DateTime, so DateTime? throws.
                    if (ormInfo.PropertyInfo.PropertyType != typeof(DateTime))
                    {
                        throw new Exception(GetPropertyFullName(ormInfo) + " 是OnlyDate字段, 属性必须是DateTime");
                    }
                    break;
                default:
                    break;
            }
            return;
        }
        /// <summary>
        /// 检查是否满足条件
        /// </summary>
        /// <param name="ormInfo"></param>
        private void CheckJoinOrmInfo(JoinOrmInfo ormInfo)
        {
            // JoinEntity is required because BuileJoinOrmInfo builds a nested manager from it.
            // JoinToProperty is only trimmed here.
            if (ormInfo.JoinFKAttribute.JoinEntity == null)
            {
                throw new Exception(GetPropertyFullName(ormInfo) + " 是FK字段, 必须设置JoinEntity");
            }
            ormInfo.JoinFKAttribute.JoinToProperty = ormInfo.JoinFKAttribute.JoinToProperty.SafeTrim();
        }
        /// <summary>
        /// 检查是否满足条件
        /// </summary>
        /// <param name="ormInfo"></param>
        private void CheckJoinPropertyOrmInfo(JoinPropertyOrmInfo ormInfo)
        {
            // An empty JoinToProperty defaults to this property's own name. For example,
            // CustomerName with JoinProperty "Customer" later looks up CustomerName on the joined
            // entity.
            ormInfo.JoinPropertyAttribute.JoinProperty = ormInfo.JoinPropertyAttribute.JoinProperty.SafeTrim();
            if (string.IsNullOrEmpty(ormInfo.JoinPropertyAttribute.JoinProperty))
            {
                throw new Exception(GetPropertyFullName(ormInfo) + " 是Join字段, 必须设置JoinProperty");
            }
            ormInfo.JoinPropertyAttribute.JoinToProperty = ormInfo.JoinPropertyAttribute.JoinToProperty.SafeTrim();
            if (string.IsNullOrEmpty(ormInfo.JoinPropertyAttribute.JoinToProperty))
            {
                ormInfo.JoinPropertyAttribute.JoinToProperty = ormInfo.PropertyInfo.Name;
            }
        }
        /// <summary>
        /// 加载实体属性
        /// </summary>
        /// <param name="tableName"></param>
        private void LoadEntityAttribute(string tableName)
        {
            // Inherited entity attributes are ignored and only the first OrmEntityAttribute
            // counts. The table name comes from the attribute, else from the tableName argument,
            // else from the prefix plus the type name; prefix "T_" and type Order give "T_Order".
            // Without the attribute, EntityAttribute stays null.
            foreach (Attribute attribute in EntityType.GetCustomAttributes(false))
            {
                if (attribute is OrmEntityAttribute)
                {
                    EntityAttribute = (attribute as OrmEntityAttribute).Clone();
                    EntityAttribute.TableName = EntityAttribute.TableName.SafeTrim();
                    if (string.IsNullOrEmpty(EntityAttribute.TableName))
                    {
                        EntityAttribute.TableName = string.IsNullOrEmpty(tableName) ? TableNameAutoPrefix + EntityType.Name : tableName;
                    }
                    break;
                }
            }
            return;
        }
        /// <summary>
        /// 获取属性上的标签
        /// </summary>
        /// <param name="propertyInfo"></param>
        /// <returns></returns>
        protected virtual OrmPropertyAttribute GetOrmProperty(PropertyInfo propertyInfo)
        {
            // Inherited attributes are searched and the first ORM property attribute found is
            // used; derived classes can override this choice.
            foreach (Attribute attribute in propertyInfo.GetCustomAttributes(true))
            {
                if (attribute is OrmPropertyAttribute)
                {
                    return attribute as OrmPropertyAttribute;
                }
            }
            return null;
        }
        /// <summary>
        /// 加载属性对应的OrmInfo
        /// </summary>
        private void LoadPropertyOrmInfo()
        {
            this.PropertyOrmInfoList = new List<OrmInfo>();

            foreach (PropertyInfo propertyInfo in EntityType.GetProperties())
            {
                OrmPropertyAttribute tempOrmAttribute = GetOrmProperty(propertyInfo);//取Attribute
                if (tempOrmAttribute == null)
                {
                    continue;
                }
                OrmInfo ormInfo;
                if (tempOrmAttribute is OrmPKAttribute)
                {
                    // Key and join-property entries leave AllowNull unset; only value and FK
                    // entries copy it from their attribute.
                    ormInfo = new PKOrmInfo();
                    (ormInfo as PKOrmInfo).PkAttribute = tempOrmAttribute as OrmPKAttribute;
                }
                else if (tempOrmAttribute is OrmValueAttribute)
                {
                    ormInfo = new ValueOrmInfo();
                    (ormInfo as ValueOrmInfo).ValueAttribute = tempOrmAttribute as OrmValueAttribute;
                    ormInfo.AllowNull = (ormInfo as ValueOrmInfo).ValueAttribute.AllowNull;
                }
                else if (tempOrmAttribute is OrmJoinFKAttribute)
                {
                    ormInfo = new JoinOrmInfo();
                    (ormInfo as JoinOrmInfo).JoinFKAttribute = tempOrmAttribute as OrmJoinFKAttribute;
                    ormInfo.AllowNull = (ormInfo as JoinOrmInfo).JoinFKAttribute.AllowNull;
                }
                else if (tempOrmAttribute is OrmJoinPropertyAttribute)
                {
                    ormInfo = new JoinPropertyOrmInfo();
                    (ormInfo as JoinPropertyOrmInfo).JoinPropertyAttribute = tempOrmAttribute as OrmJoinPropertyAttribute;
                }
                else
                {
                    throw new Exception(EntityType.Name + "." + propertyInfo.Name + " OrmAttributeMng不能处理类型：" + tempOrmAttribute.GetType().Name);
                }
                ormInfo.PropertyInfo = propertyInfo;
                ormInfo.OrmAttribute = tempOrmAttribute;
                // The default is the prefix plus the property name, e.g. "F_" and Name give
                // "F_Name". It is assigned on the attribute object returned by GetOrmProperty.
                ormInfo.OrmAttribute.FieldName = ormInfo.OrmAttribute.FieldName.SafeTrim();
                if (string.IsNullOrEmpty(ormInfo.OrmAttribute.FieldName))
                {
                    ormInfo.OrmAttribute.FieldName = FieldNameAutoPrefix + ormInfo.PropertyInfo.Name;//将属性名字当字段名
                }
                ormInfo.Owner = this;
                PropertyOrmInfoList.Add(ormInfo);
            }
        }
        #endregion

        /// <summary>
        /// 用于生成下一个表别名的当前编码
        /// </summary>
        private string NowTableAlias = "A";
        /// <summary>
        /// 硬拉成一颗树，便于NOSQL中硬代码实现Join和GPrx
        /// </summary>
        public void BuildTree()
        {
            // IsTreeBuild makes repeat calls return at once. It is set before any work begins.
            if (this.IsTreeBuild)
            {
                return;
            }
            this.IsTreeBuild = true;
            // The root gets the first alias, "TA".
            this.TableAlias = GetNewTableAlias();

            foreach (var part in PropertyOrmInfoList)
            {
                if (!(part is JoinPropertyOrmInfo))
                {
                    continue;
                }

                // Parent was set by LinkJoinDict in the constructor. Each join property is
                // registered under its FK, and DataSource first points to itself so
                // BuileJoinOrmInfo can read its JoinToProperty.
                var joinPart = part as JoinPropertyOrmInfo;
                if (joinPart.Parent.Sons == null)
                {
                    joinPart.Parent.Sons = new List<JoinPropertyOrmInfo>();
                }
                joinPart.Parent.Sons.Add(joinPart);

                joinPart.DataSource = joinPart;
            }

            foreach (var part in PropertyOrmInfoList)
            {
                if (!(part is JoinOrmInfo))
                {
                    continue;
                }
                var joinPart = part as JoinOrmInfo;
                // Only FK entries that have join properties get a nested manager.
                if (joinPart.Sons == null || joinPart.Sons.Count <= 0)
                {
                    continue;
                }
                BuileJoinOrmInfo(joinPart);
            }
        }

        /// <summary>
        /// 建立JoinOrmInfo下属的Join
        /// </summary>
        private void BuileJoinOrmInfo(JoinOrmInfo parent)
        {
            // Callers only pass parents whose Sons list exists, so this guards against an empty
            // list, not a null one.
            if (parent.Sons.Count == 0)
            {
                return;
            }
            if (parent.JoinAttributeMng == null)//如果还没有为此Entity分配保存属性的OrmAttributeMng，就分配一个
            {
                // The nested manager runs the full constructor pipeline with the same prefixes. It
                // takes its alias from this root's counter, so aliases stay distinct across the
                // tree.
                parent.JoinAttributeMng = new OrmAttributeMng(parent.JoinFKAttribute.JoinEntity, null, TableNameAutoPrefix, FieldNameAutoPrefix);
                parent.JoinAttributeMng.TableAlias = GetNewTableAlias();
            }
            foreach (var part in parent.Sons)
            {
                // DataSource still holds the join property at the current level, so its
                // JoinToProperty names the target in the joined entity. Once DataSource moves one
                // level deeper, a recursive call reads the next JoinToProperty, until a non-join
                // entry ends the chain.
                OrmInfo dataSource = parent.JoinAttributeMng.GetOrmInfoFormPropertyName((part.DataSource as JoinPropertyOrmInfo).JoinPropertyAttribute.JoinToProperty);
                if (dataSource == null)
                {
                    throw new Exception(GetPropertyFullName(part) + "JoinToProperty的属性在Join实体中不存在");
                }
                part.DataSource = dataSource;
                //如果JoinToProperty的属性是一个JoinProperty类型，则递归建立树
                if (dataSource is JoinPropertyOrmInfo)
                {
                    var joinProperty = dataSource as JoinPropertyOrmInfo;
                    if (joinProperty.Parent.Sons == null)
                    {
                        joinProperty.Parent.Sons = new List<JoinPropertyOrmInfo>();
                    }
                    // The son is appended to the nested FK's list and that FK is processed
                    // recursively, which creates its manager if needed.
                    joinProperty.Parent.Sons.Add(part);

                    this.BuileJoinOrmInfo(joinProperty.Parent);
                }
            }
            // Processed sons are removed from the back, so a later recursive call on the same
            // parent after another append handles only the new son.
            for (int i = parent.Sons.Count - 1; i >= 0; i--)
            { 
                if(parent.Sons[i] != null)
                {
                    parent.Sons.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 返回当前别名，并将当前编码推进到下一个
        /// </summary>
        /// <returns></returns>
        private string GetNewTableAlias()
        {
            // Returns "T" plus the current code, then advances the code with
            // ExTreeCode.GetNextStringCode; the first call gives "TA".
            string temp = "T" + this.NowTableAlias;
            this.NowTableAlias = ExTreeCode.GetNextStringCode(this.NowTableAlias);
            return temp;
        }
    }
}
