/*
 * Data access for three entity types, AttributeDepict, AttributeItem and AttributeValue, each
 * served by its own OrmPlanar object built on the connection provider given to the constructor.
 * Every public method forwards directly to the matching ORM object; the class adds no queries or
 * checks of its own, so behaviour on missing or failing records is whatever the ORM does.
 */
using System.Collections.Generic;
using TorsaRen.Framework.CommWhere;
using TorsaRen.Framework.ORM;
using TorsaRen.DB;

namespace TorsaRen.Develop.CommAttribute
{
    public class AttributeDAC
    {
        /// <summary>
        /// Shared by all three ORM objects, which are built from it on first use, so it must be
        /// usable for the whole life of this object.
        /// </summary>
        protected IDbConnProvider ConnProvider;
        public AttributeDAC(IDbConnProvider connProvider)
        {
            this.ConnProvider = connProvider;
        }
        #region AttributeDepict
        private IOrmPlanar<AttributeDepict> attributeDepictOrm;
        /// <summary>
        /// Created on the first call and reused afterwards; the other two ORM properties follow the
        /// same pattern.
        /// </summary>
        private IOrmPlanar<AttributeDepict> AttributeDepictOrm
        {
            get
            {
                if (this.attributeDepictOrm == null)
                {
                    this.attributeDepictOrm = new OrmPlanar<AttributeDepict>(this.ConnProvider);
                }
                return this.attributeDepictOrm;
            }
        }
        public AttributeDepict GetAttributeDepict(long id)
        {
            return this.AttributeDepictOrm.GetEntity(id);
        }
        public IList<AttributeDepict> QueryAttributeDepict(params WhereAtom[] where)
        {
            return this.AttributeDepictOrm.Query(where);
        }
        public void DeleteAttributeDepict(AttributeDepict value)
        {
            this.AttributeDepictOrm.Delete(value);
        }
        public void UpdateAttributeDepict(AttributeDepict value)
        {
            this.AttributeDepictOrm.Update(value);
        }
        public void AddAttributeDepict(AttributeDepict value)
        {
            this.AttributeDepictOrm.Add(value);
        }
        #endregion
        #region AttributeItem
        private IOrmPlanar<AttributeItem> attributeItemOrm;
        private IOrmPlanar<AttributeItem> AttributeItemOrm
        {
            get
            {
                if (this.attributeItemOrm == null)
                {
                    this.attributeItemOrm = new OrmPlanar<AttributeItem>(this.ConnProvider);
                }
                return this.attributeItemOrm;
            }
        }
        public IList<AttributeItem> QueryAttributeItem(params WhereAtom[] where)
        {
            return this.AttributeItemOrm.Query(where);
        }
        /// <summary>
        /// Deletes by conditions, while the overload below deletes one given entity.
        /// </summary>
        public void DeleteAttributeItem(params WhereAtom[] where)
        {
            this.AttributeItemOrm.Delete(where);
        }
        public void AddAttributeItem(AttributeItem item)
        {
            this.AttributeItemOrm.Add(item);
        }
        public void DeleteAttributeItem(AttributeItem item)
        {
            this.AttributeItemOrm.Delete(item);
        }
        public void UpdateAttributeItem(AttributeItem item)
        {
            this.AttributeItemOrm.Update(item);
        }
        #endregion
        #region AttributeValue

        private IOrmPlanar<AttributeValue> valueOrm;
        private IOrmPlanar<AttributeValue> ValueOrm
        {
            get
            {
                if (this.valueOrm == null)
                {
                    this.valueOrm = new OrmPlanar<AttributeValue>(this.ConnProvider);
                }
                return this.valueOrm;
            }
        }
        /// <summary>
        /// From here on the members work on AttributeValue despite their generic names; Query
        /// passes no ordering and hands maxRecordCount to the ORM.
        /// </summary>
        public IList<AttributeValue> Query(IList<WhereAtom> where, int maxRecordCount)
        {
            return this.ValueOrm.Query(where, (IList<OrderAtom>)null, maxRecordCount);
        }
        public void Add(AttributeValue value)
        {
            this.ValueOrm.Add(value);
        }
        public void Update(AttributeValue value)
        {
            this.ValueOrm.Update(value);
        }
        /// <summary>
        /// Deletes by a list of conditions here, or by a list of entities in the next overload.
        /// </summary>
        public void Delete(IList<WhereAtom> where)
        {
            this.ValueOrm.Delete(where);
        }
        public void Delete(IList<AttributeValue> values)
        {
            this.ValueOrm.Delete(values);
        }
        #endregion
    }
}
