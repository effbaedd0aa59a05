/*
 * Stores configuration strings as rows of one database table, each row holding a section, a key
 * and a value, reached through an OrmPlanar of EnConfigItem. The constructor creates the table if
 * needed. Every read, write and delete first normalises section and key with cConfig.ArrangeKey,
 * so lookups match what was stored. Writes look the item up and then add or update it. Deletes run
 * SQL built from Orm.Table and Orm.Field, with section and key passed as parameters.
 */
using TorsaRen.DB;
using TorsaRen.Framework.CommWhere;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.ORM;
using TorsaRen.ObneVan.Extend;

namespace TorsaRen.ObneVan.Framework.Config
{
    internal class ConfigImpl_DB_Orm : EmptyConfig
    {
        protected string ConfigTableName = "TConfig";

        protected OrmPlanar<EnConfigItem> Orm { get; private set; }

        /// <summary>
        /// Uses the TConfig table name, since null keeps it, with T and F as the table and field
        /// prefixes.
        /// </summary>
        public ConfigImpl_DB_Orm(IDbConnProvider connProvider)
            : this(connProvider, null, "T", "F")
        {
        }

        public ConfigImpl_DB_Orm(IDbConnProvider connProvider, string configTableName, string tableNameAutoPrefix, string fieldNameAutoPrefix)
        {
            if (!string.IsNullOrEmpty(configTableName)) { ConfigTableName = configTableName; }
            Orm = new OrmPlanar<EnConfigItem>(connProvider, ConfigTableName, tableNameAutoPrefix, fieldNameAutoPrefix);
            Orm.TryCreateTable();
        }

        private EnConfigItem GetEntity(string Section, string Key)
        {
            Section = cConfig.ArrangeKey(Section);
            Key = cConfig.ArrangeKey(Key);
            // When several rows share a section and key, only the first match is used.
            var list = Orm.Query(new WhereAtomString("Section", Section), new WhereAtomString("Key", Key));
            if (list.Count < 1) { return null; }
            return list[0];
        }

        public override string ReadString(string Section, string Key)
        {
            var en = GetEntity(Section, Key);
            return en != null ? en.Value : null;
        }

        public override bool WriteString(string Section, string Key, string Value)
        {
            var entity = GetEntity(Section, Key);
            // A new item stores section and key in the normalised form that GetEntity looks up.
            if (entity == null) { entity = new EnConfigItem { Section = cConfig.ArrangeKey(Section), Key = cConfig.ArrangeKey(Key) }; }
            entity.Value = Value;

            // An Id of 0 marks an item not yet stored, so it is added; a row that was found is
            // updated. Whenever nothing throws, the method returns true.
            if (entity.Id == 0) { Orm.Add(entity); }
            else { Orm.Update(entity); }
            return true;
        }

        public override void DeleteSection(string Section)
        {
            Section = cConfig.ArrangeKey(Section);
            var sql = "delete " + Orm.Table + " where " + Orm.Field["Section"] + " = @Section";
            Orm.ExecuteNonQuery(sql, new SGKeyValuePair<string, object>("Section", Section));
        }

        public override void DeleteItem(string Section, string Key)
        {
            Section = cConfig.ArrangeKey(Section);
            Key = cConfig.ArrangeKey(Key);
            var sql = "delete " + Orm.Table + " where " + Orm.Field["Section"] + " = @Section and "
                      + Orm.Field["Key"] + " = @Key";
            Orm.ExecuteNonQuery(sql, new SGKeyValuePair<string, object>("Section", Section), new SGKeyValuePair<string, object>("Key", Key));
        }
    }


    [OrmEntity]
    internal class EnConfigItem
    {
        #region  Attribute Area

        [OrmPK]
        public long Id { get; set; }

        [OrmValue]
        public string Section { get; set; }

        [OrmValue]
        public string Key { get; set; }

        [OrmValue(ValueKind = eOrmValueKind.Memo)]
        public string Value { get; set; }

        #endregion
    }
}
