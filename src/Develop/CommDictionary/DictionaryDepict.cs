/*
 * Describes one dictionary kind as an ORM entity mapped to table TDictionaryDepict: its nature,
 * owning module, kind name and identifier, data structure, buffering flag and version.
 * StructureDsp turns Structure into display text, and Clone gives a shallow copy.
 */
using System;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Develop.CommDictionary
{
    [OrmEntity(TableName= "TDictionaryDepict",Title="字典管理")]
    public class DictionaryDepict
    {
        [OrmPK(FieldName = "Id")]
        public Int64 Id { get; set; }
        /// <summary>
        /// 字典性质
        /// </summary>
        [OrmValue(FieldName = "FNature", Title = "字典性质")]
        public eDictNature Nature { get; set; }
        /// <summary>
        /// 功能模块
        /// </summary>
        [OrmValue(FieldName = "FModule", Title = "功能模块",
            Size=36)]
        public string Module { get; set; }
        /// <summary>
        /// 类别名称
        /// </summary>
        [OrmValue(FieldName = "FKindDescription", Title = "类别名称",
            Size = 50)]
        public string KindDescription { get; set; }
        /// <summary>
        /// 类别标识
        /// </summary>
        [OrmValue(FieldName = "FKind", Title = "类别标识",
            Size=36)]
        public string Kind { get; set; }
        /// <summary>
        /// 数据结构
        /// </summary>
        [OrmValue(FieldName = "FStructure", Title = "数据结构")]
        public eDictStructure Structure { get; set; }
        /// <summary>
        /// Has no Orm attribute, unlike the mapped properties. It looks up cDictStructureStr by the
        /// enum's integer value, so the enum order must match the array, and a value outside 0 to 3
        /// makes the indexer throw.
        /// </summary>
        public string StructureDsp
        {
            get
            {
                // Invalid is refused with an exception rather than shown with its label.
                if (Structure == eDictStructure.Invalid)
                {
                    throw new Exception("程序错误，Structure不可以为Invalid");
                }
                return cDictStructureStr[(int)Structure];
            }
        }
        /// <summary>
        /// 允许缓冲
        /// </summary>
        [OrmValue(FieldName = "FAllowBuffer", Title = "允许缓冲")]
        public bool AllowBuffer { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        [OrmValue(FieldName = "FVerson", Title = "版本")]
        public int Verson { get; set; }

        /// <summary>
        /// 浅表克隆
        /// </summary>
        /// <returns></returns>
        public DictionaryDepict Clone()
        {
            return MemberwiseClone() as DictionaryDepict;
        }
        /// <summary>
        /// Both label arrays are public, static and mutable, so a change made anywhere affects
        /// every instance.
        /// </summary>
        public static string[] cDictNatureStr = new string[] { "无效的","系统内置的，用户不可维护值", 
            "必须的，值由用户维护", "用户自定义的" };
        public static string[] cDictStructureStr = new string[] { "无效的", "少量数据，下拉选择", "大量数据，弹出窗体查询并选择", "树结构" };
    }
}
