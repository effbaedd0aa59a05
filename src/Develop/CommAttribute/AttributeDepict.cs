using System.Collections.Generic;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Develop.CommAttribute
{
    /// <summary>
    /// 调查项目: one attribute of an entity, in TAttributeDepict. Items and IsUsed are filled by
    /// AttributeBizRule and are not stored.
    /// </summary>
    [OrmEntity(TableName = "TAttributeDepict", Title = "调查项目")]
    public class AttributeDepict
    {
        [OrmPK(FieldName = "Id")]
        public long Id { get; set; }
        [OrmValue(FieldName = "FName", Title = "名称", Size = 50)]
        public string Name { get; set; }
        [OrmValue(FieldName = "FIsActive", Title = "在使用")]
        public bool IsActive { get; set; }
        /// <summary>
        /// 多选（复选框），否则单选
        /// </summary>
        [OrmValue(FieldName = "FIsCheckBox", Title = "多选")]
        public bool IsCheckBox { get; set; }
        /// <summary>
        /// 允许附加文字
        /// </summary>
        [OrmValue(FieldName = "FAllowAppend", Title = "附加文字")]
        public bool AllowAppend { get; set; }

        public bool IsUsed { get; set; }
        public List<AttributeItem> Items { get; set; }
    }

    /// <summary>
    /// 调查项目的条目, in TAttributeItem. IsUsed is filled by AttributeBizRule and is not stored.
    /// </summary>
    [OrmEntity(TableName = "TAttributeItem", Title = "调查条目")]
    public class AttributeItem
    {
        [OrmPK(FieldName = "Id")]
        public long Id { get; set; }
        [OrmValue(FieldName = "FAttribId")]
        public long AttribId { get; set; }
        [OrmValue(FieldName = "FName", Title = "名称", Size = 50)]
        public string Name { get; set; }
        [OrmValue(FieldName = "FIsActive", Title = "在使用")]
        public bool IsActive { get; set; }

        public bool IsUsed { get; set; }

        /// <summary>
        /// 浅表克隆
        /// </summary>
        public object GetClone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// 一个实体的调查结果: the chosen item of one attribute, with the text appended to it, in
    /// TAttributeValue.
    /// </summary>
    [OrmEntity(TableName = "TAttributeValue", Title = "调查结果")]
    public class AttributeValue
    {
        [OrmPK(FieldName = "Id")]
        public long Id { get; set; }
        [OrmValue(FieldName = "FEntityId")]
        public long EntityId { get; set; }
        [OrmValue(FieldName = "FAttributeId")]
        public long AttributeId { get; set; }
        [OrmValue(FieldName = "FItemId")]
        public long ItemId { get; set; }
        [OrmValue(FieldName = "FAppend", Size = 200)]
        public string Append { get; set; }
    }
}
