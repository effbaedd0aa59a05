/*
 * Single-table ORM contract for entity type T. It covers inserts, updates and deletes, queries by
 * where atoms with optional order and record limit, raw SQL with string-keyed parameters, and
 * upkeep of the table, its fields and its indexes.
 */
namespace TorsaRen.Framework.ORM
{
    using TorsaRen.Framework.CommWhere;
    using TorsaRen.ObneVan.Extend;
    using System;
    using System.Collections.Generic;

    public interface IOrmPlanar<T>
    {
        Boolean TestTableExist();

        void Add(T value);
        void Add(IList<T> values);

        void Update(T value);
        /// <summary>
        /// The params overloads take property names next to the entity or the list.
        /// </summary>
        void Update(T value, params string[] properties);
        void Update(IList<T> values);
        void Update(IList<T> values, params string[] properties);
        
        void Delete(T value);
        void Delete(IList<T> values);
        void Delete(IList<WhereAtom> where);
        /// <summary>
        /// The params form lets callers list the atoms directly; a call with none of them passes an
        /// empty array.
        /// </summary>
        void Delete(params WhereAtom[] where);
        
        /// <summary>
        /// GetEntity and DeleteEntity take the id as object, so the key type is not fixed by this
        /// contract.
        /// </summary>
        T GetEntity(object id);
        void DeleteEntity(object idx);

        T QueryOne(params WhereAtom[] where);
        IList<T> Query(params WhereAtom[] where);
        IList<T> Query(IList<WhereAtom> where);
        IList<T> Query(IList<WhereAtom> where, int maxRecordCount);
        IList<T> Query(IList<WhereAtom> where, IList<OrderAtom> order);
        IList<T> Query(IList<WhereAtom> where, IList<OrderAtom> order, int maxRecordCount);
        /// <summary>
        /// The widest query overload adds a list of property names in exceptProperties next to
        /// conditions, order and limit.
        /// </summary>
        IList<T> Query(IList<WhereAtom> where, IList<OrderAtom> order, IList<string> exceptProperties, int maxRecordCount);
        /// <summary>
        /// BlurryQuery takes a search key, a record limit and property names; the second overload
        /// also takes conditions and order.
        /// </summary>
        IList<T> BlurryQuery(string key, int maxRecordCount, params string[] properties);
        IList<T> BlurryQuery(IList<WhereAtom> where, IList<OrderAtom> order, string key, int maxRecordCount, params string[] properties);
        int GetCount(IList<WhereAtom> where);
        int GetCount(params WhereAtom[] where);

        bool IdIsEmpty(T t);

        string Table { get; }
        /// <summary>
        /// Field is a read-only string-to-string indexer.
        /// </summary>
        IStringIndex Field { get; }

        /// <summary>
        /// Each raw SQL call has a list overload and a params overload taking key-value pairs of
        /// string and object.
        /// </summary>
        void ExecuteNonQuery(string sql, IList<SGKeyValuePair<string, object>> Paras);
        IList<T> GetSqlResult(string sql, IList<SGKeyValuePair<string, object>> Paras);
        Object ExecuteScalar(string sql, IList<SGKeyValuePair<string, object>> Paras);
        void ExecuteNonQuery(string sql, params SGKeyValuePair<string, object>[] Paras);
        IList<T> GetSqlResult(string sql, params SGKeyValuePair<string, object>[] Paras);
        Object ExecuteScalar(string sql, params SGKeyValuePair<string, object>[] Paras);

        void TryCreateTable();
        void DeleteTable();
        /// <summary>
        /// Among the table methods, only TryDeleteTable returns a Boolean.
        /// </summary>
        Boolean TryDeleteTable();
        void TryCreateField(params string[] propertis);
        void TryCreateIndex(params string[] propertis);
    }
}
