/*
 * Manages survey attribute definitions, their selectable items and per-entity answer values on top
 * of AttributeDAC, which does every read and write. Reads attach item lists to each definition and
 * can flag definitions and items that stored values already reference. Writes reconcile a
 * submitted definition or value list against what is stored: matched rows are updated, new rows
 * are added, and stored rows missing from the submission are deleted. Definitions and items still
 * referenced by values are kept. Each method queries the DAC afresh, so no state is cached between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Framework.CommWhere;
using TorsaRen.Extend;


namespace TorsaRen.Develop.CommAttribute
{
    /// <summary>
    /// 业务规则，调查表子表的增删改查
    /// </summary>
    public class AttributeBizRule : ICommAttributeBizFacade
    {
        /// <summary>
        /// Data access object used by every method; all persistence goes through it.
        /// </summary>
        protected AttributeDAC DAC;

        public AttributeBizRule(AttributeDAC DAC)
        {
            this.DAC = DAC;
        }

        /// <summary>
        /// Loads every definition with its items and sets IsUsed on each. A definition counts as
        /// used if any stored value has its AttributeId, and an item if any value has both that
        /// AttributeId and its ItemId. This costs one value query per definition plus one per item.
        /// </summary>
        public IList<AttributeDepict> GetAllBabyAttribute()
        {
            IList<AttributeDepict> attributeList = DAC.QueryAttributeDepict();

            foreach (AttributeDepict itA in attributeList)
            {
                IList<AttributeValue> attributeValues = DAC.Query(new WhereList(new WhereAtom[] { new WhereAtomInt("AttributeId", itA.Id) }), 1);
                itA.IsUsed = attributeValues.Count > 0;

                itA.Items = new List<AttributeItem>();
                foreach (AttributeItem itI in DAC.QueryAttributeItem(new WhereAtomInt("AttribId", itA.Id)))
                {
                    IList<AttributeValue> attributeItemValues = DAC.Query(new WhereList(new WhereAtom[] { new WhereAtomInt("AttributeId", itA.Id), new WhereAtomInt("ItemId", itI.Id) }), 1);
                    itI.IsUsed = attributeItemValues.Count > 0;
                    itA.Items.Add(itI);
                }
            }
            return attributeList;
        }

        /// <summary>
        /// Returns only active definitions, each with only its active items; IsUsed is not set
        /// here.
        /// </summary>
        public IList<AttributeDepict> GetActiveBabyAttribute()
        {
            IList<AttributeDepict> attribList = DAC.QueryAttributeDepict(new WhereAtomBoolean("IsActive", true));
            foreach (AttributeDepict it in attribList)
            {
                it.Items = new List<AttributeItem>();
                foreach (AttributeItem itItem in DAC.QueryAttributeItem(new WhereAtomInt("AttribId", it.Id), new WhereAtomBoolean("IsActive", true)))
                {
                    it.Items.Add(itItem);
                }
            }
            return attribList;
        }

        /// <summary>
        /// Adds the definition, then adds each of its items with AttribId set to value.Id, and
        /// rebuilds Items from the items as they were added.
        /// </summary>
        public AttributeDepict AddAttributeDepict(AttributeDepict value)
        {
            DAC.AddAttributeDepict(value);
            if (value != null)
            {
                List<AttributeItem> itemList = value.Items;
                value.Items = new List<AttributeItem>();
                foreach (AttributeItem it in itemList)
                {
                    it.AttribId = value.Id;
                    DAC.AddAttributeItem(it);
                    value.Items.Add(it);
                }
            }
            
            return value;
        }

        /// <summary>
        /// Interface form; deletes by the definition's Id, with the same referenced-values guard.
        /// </summary>
        void ICommAttributeBizFacade.DeleteAttribute(AttributeDepict attributeDepict)
        {
            DeleteAttribute(attributeDepict.Id);
        }

        /// <summary>
        /// Interface form that returns the added definition as a one-element list.
        /// </summary>
        IList<AttributeDepict> ICommAttributeBizFacade.AddAttributeDepict(AttributeDepict attributeDepict)
        {
            return new List<AttributeDepict> { AddAttributeDepict(attributeDepict) };
        }

        /// <summary>
        /// Deletes a definition and all its items only when no stored value references it;
        /// otherwise it returns without any change or error.
        /// </summary>
        public void DeleteAttribute(long id)
        {
            AttributeDepict saveValue = DAC.GetAttributeDepict(id);


            //有宝宝数据使用不可删除
            if (DAC.Query(new WhereList(new WhereAtom[] { new WhereAtomInt("AttributeId", id) }), 1).Count == 0)
            {
                DAC.DeleteAttributeItem(new WhereAtomInt("AttribId", saveValue.Id));
                DAC.DeleteAttributeDepict(saveValue);
            }
        }

        /// <summary>
        /// Saves the definition, then reconciles its items with the stored ones. Submitted items
        /// with Id &gt; 0 are updated and struck off the stored list. Items with Id &lt;= 0 are
        /// added unless their trimmed Name is empty. Stored items left unmatched are deleted unless
        /// a value uses them. Example: stored 1,2,3 with submitted 1, new "x" and new "" gives 1
        /// updated, "x" added, "" dropped, and 2 and 3 deleted if unused.
        /// </summary>
        public AttributeDepict UpdateAttributeDepict(AttributeDepict value)
        {
            DAC.UpdateAttributeDepict(value);

            IList<AttributeItem> saveItems = DAC.QueryAttributeItem(new WhereAtomInt("AttribId", value.Id));
            List<AttributeItem> values = value.Items;
            value.Items = new List<AttributeItem>();

            foreach (AttributeItem it in values)
            {
                if (it.Id > 0)
                {
                    bool found = false;
                    for (int i = 0; i < saveItems.Count; i++)
                    {
                        if (it.Id == saveItems[i].Id)
                        {
                            // Removing the match leaves saveItems holding only the items the
                            // caller left out, and a second submitted item with the same Id finds
                            // nothing and throws.
                            saveItems.RemoveAt(i);
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // The definition itself has already been updated by the time this is
                        // thrown.
                        throw new Exception("程序错误，试图更新一个不存在的条目, Id：" + it.Id);
                    }
                    DAC.UpdateAttributeItem(it);
                    value.Items.Add(it);
                }
                else
                {
                    it.Name = it.Name.SafeTrim();
                    if (!string.IsNullOrEmpty(it.Name))
                    {
                        it.AttribId = value.Id;
                        DAC.AddAttributeItem(it);
                        value.Items.Add(it);
                    }
                }
            }

            //被使用过的不可删除
            foreach (AttributeItem it in saveItems)
            {
                // Items referenced by any value are kept even though the caller omitted them.
                System.Collections.Generic.IList<AttributeValue> values1 =
                DAC.Query(
                    new WhereList(new WhereAtom[] {
                        new WhereAtomInt("AttributeId", value.Id),
                        new WhereAtomInt("ItemId", it.Id) }),
                    1);
                if (values1.Count == 0)
                {
                    DAC.DeleteAttributeItem(it);
                }
            }
            return value;
        }

        /// <summary>
        /// Returns every stored value for the entity.
        /// </summary>
        public IList<AttributeValue> GetValue(long babyId)
        {
            return DAC.Query(new WhereList(new WhereAtom[] { new WhereAtomInt("EntityId", babyId) }), 0);
        }

        /// <summary>
        /// Replaces the entity's stored values with the submitted list. All entries are checked
        /// first, so a value belonging to another entity throws before anything is written. An
        /// EntityId of 0 is taken as the given babyId.
        /// </summary>
        public void SetValue(long babyId, IList<AttributeValue> values)
        {
            foreach (AttributeValue it in values)
            {
                if (it.EntityId != 0 && it.EntityId != babyId)
                {
                    throw new Exception("保存的调查表条目不属于对应宝宝！");
                }
                it.EntityId = babyId;
            }
            {
                System.Collections.Generic.IList<AttributeValue> attributeValues =
                DAC.Query(new WhereList(new WhereAtom[] { new WhereAtomInt("EntityId", babyId) }), 0);

                // Id 0 marks a new value to add. Any other Id must match a stored value of this
                // entity, which is then struck off the stored list. A nonzero Id with no stored
                // match is neither added nor updated.
                foreach (AttributeValue it in values)
                {
                    if (it.Id == 0)
                    {
                        DAC.Add(it);
                    }
                    else
                    {
                        AttributeValue saveValue = null;
                        for (int i = 0; i < attributeValues.Count; i++)
                        {
                            if (attributeValues[i].Id == it.Id)
                            {
                                saveValue = attributeValues[i];
                                attributeValues.RemoveAt(i);
                                break;
                            }
                        }
                        if (saveValue != null)
                        {
                            if (it.AttributeId != saveValue.AttributeId)
                            {
                                throw new Exception("调查项不可变更！");
                            }
                            // Only a change in ItemId or Append causes a write; an unchanged value
                            // is left as stored.
                            if (it.ItemId != saveValue.ItemId || it.Append != saveValue.Append)
                            {
                                DAC.Update(it);
                            }
                        }
                    }
                }
                // Stored values the caller did not resubmit remain in the list and are deleted, so
                // leaving a value out removes it.
                DAC.Delete(attributeValues);
            }
        }
    }
}
