/*
 * Read-only ORM mapping metadata for one entity type: its entity attribute, table alias,
 * primary-key info and property OrmInfo list, with lookup by property or field name.
 */
using System;
using System.Collections.Generic;

using TorsaRen.Framework.ORM;

namespace TorsaRen.ObneVan.Framework.ORM
{
    public interface IOrmAttributeMng
    {
        Type EntityType { get; }
        OrmEntityAttribute EntityAttribute { get; }
        String TableAlias { get; }
        PKOrmInfo PKOrmInfo { get; }
        IList<OrmInfo> PropertyOrmInfoList { get; }
        OrmInfo GetOrmInfoFormPropertyName(String propertyName);
        OrmInfo GetOrmInfoFormFieldName(String fieldName);
    }
}
