/*
 * Marks an entity class and holds its title and table name; Clone returns a shallow
 * MemberwiseClone copy.
 */
#region

using System;

#endregion

namespace TorsaRen.Framework.ORM
{
    public class OrmEntityAttribute : Attribute
    {
        #region Method Area

        public OrmEntityAttribute Clone()
        {
            return MemberwiseClone() as OrmEntityAttribute;
        }

        #endregion

        #region  Attribute Area

        public string Title { get; set; }
        public string TableName { get; set; }


        #endregion
    }
}
