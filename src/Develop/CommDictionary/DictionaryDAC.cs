using System.Collections.Generic;
using TorsaRen.Framework.ORM;
using TorsaRen.Framework.CommWhere;
using TorsaRen.DB;

namespace TorsaRen.Develop.CommDictionary
{
      /// <summary>
      /// Data access for dictionary entries: each method passes its entity, id or filter straight
      /// to one OrmPlanar built on the supplied connection provider, with no checks or caching
      /// here.
      /// </summary>
      public class DictionaryDAC:IDictionaryDAC
      {
          protected IOrmPlanar<DictionaryDepict> ORMDepict;

          public DictionaryDAC(IDbConnProvider connProvider)
          {
              ORMDepict = new OrmPlanar<DictionaryDepict>(connProvider);
          }
          #region IDictionaryDAC 成员

          public DictionaryDepict GetDepict(long id)
          {
              return ORMDepict.GetEntity(id);
          }

          public void AddDepict(DictionaryDepict depict)
          {
              ORMDepict.Add(depict);
          }

          public void UpdateDepict(DictionaryDepict depict)
          {
              ORMDepict.Update(depict);
          }

          public void DeleteDepict(DictionaryDepict depict)
          {
              ORMDepict.Delete(depict);
          }

          public IList<DictionaryDepict> Query(params WhereAtom[] where)
          {
              // Any number of WhereAtom filters are accepted; calling with none passes an empty
              // array to the ORM's Query.
              return ORMDepict.Query(where);
          }

          
          #endregion

      }
}
