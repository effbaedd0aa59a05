/*
 * One dictionary entry, mapped by the ORM attributes to table TDictionary, that belongs to a kind
 * and may belong to a parent node. Clone returns a shallow copy, so a caller can reassign the
 * copy's properties without touching the original.
 */
using TorsaRen.Framework.ORM;

namespace TorsaRen.Develop.CommDictionary
{
    [OrmEntity(TableName = "TDictionary", Title = "字典")]
    public class DictionaryNode
    {
        /// <summary>
        /// 主键
        /// </summary>
        [OrmPK(FieldName = "Id")]
        public long Id { get; set; }
        /// <summary>
        /// 字典Key
        /// </summary>
        [OrmValue(Title = "字典Key", FieldName = "FKey", Size = 64)]
        public string Key { get; set; }
        [OrmValue(FieldName = "FIsActive", Title = "在使用")]
        public bool IsActive { get; set; }
        /// <summary>
        /// 类别，
        /// </summary>
        [OrmValue(FieldName = "FKind", Title = "类别", Size = 36)]
        public string Kind { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        [OrmValue(FieldName = "FDescription", Title = "描述", Size = 50)]
        public string Description { get; set; }
        /// <summary>
        /// 上级节点
        /// </summary>
        [OrmValue(FieldName = "FParentId", Title = "父ID", Size = 64)]
        public string ParentId { get; set; }
        /// <summary>
        /// ParentDescription sets no Size, unlike most text columns here; ParentId above is a
        /// string of up to 64 characters even though Id is a long.
        /// </summary>
        [OrmValue(FieldName = "FParentDescription", Title = "父")]
        public string ParentDescription { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        [OrmValue(FieldName = "FOrder")]
        public int Order { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        [OrmValue(FieldName = "FTag", Size = 50)]
        public string Tag { get; set; }

        /// <summary>
        /// 浅表克隆
        /// </summary>
        /// <returns></returns>
        public DictionaryNode Clone()
        {
            // MemberwiseClone copies every property value into a new object, and reference values
            // are shared, not duplicated.
            return MemberwiseClone() as DictionaryNode;
        }
    }
}
