/*
 * Stores ComboItem rows through an ORM table and keeps them separated by module name. The
 * constructor creates the table if needed. Add and Update write the module into the item, and
 * Query always adds a Module filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TorsaRen.Framework.CommWhere;
using TorsaRen.Framework.ORM;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Develop.CommComboItems
{
	[OrmEntity]
	public class ComboItem
	{
		[OrmPK]
		public Int64 Id { get; set; }

		[OrmValue]
		public String Module { get; set; }

		[OrmValue(Title = "类别")]
		public String Kind { get; set; }

		[OrmValue(Title = "有效")]
		public Boolean Valid { get; set; }

		[OrmValue(Title = "名称")]
		public String DictName { get; set; }
	}

	public class ComboItemDataAccess : IComboItemDataAccess
	{
		internal IDbConnProvider ConnProvider;
		internal OrmPlanar<ComboItem> ORM;
		public ComboItemDataAccess(IDbConnProvider connProvider)
		{
			ConnProvider = connProvider;
			ORM = new OrmPlanar<ComboItem>(connProvider);
			ORM.TryCreateTable();
		}

		public ComboItem Add(String module, ComboItem value)
		{
			value.Module = module;
			ORM.Add(value);
			return value;
		}

		public void Update(String module, ComboItem value)
		{
			// An item that already has a module keeps it, even if a different module is passed in.
			if (String.IsNullOrEmpty(value.Module))
			{
				value.Module = module;
			}
			ORM.Update(value);
		}

		public void Delete(String module, ComboItem value)
		{
			// The module argument is not used, so the item is deleted by the ORM whatever its
			// module.
			ORM.Delete(value);
		}

		public IList<ComboItem> Query(String module, IList<WhereAtom> where)
		{
			// When a list is supplied, the Module condition is appended to that same list, so the
			// caller's list grows on each call.
			if (where == null)
			{
				where = new List<WhereAtom>();
			}
			where.Add(new WhereAtomString("Module", module));
			return ORM.Query(where);
		}
	}

}
