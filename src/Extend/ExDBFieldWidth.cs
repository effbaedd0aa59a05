/*
 * Constants that give the database column widths used for keys, descriptions, values and common
 * key-value pairs.
 */
using System;

namespace TorsaRen.Extend
{    
    public static class ExDBFieldWidth
    {
        #region 定义数据库字段宽度
        /// <summary>
        /// 数据库关键字宽度
        /// </summary>
        public const Int32 cKeyLen = 36;

        /// <summary>
        /// 数据库说明字段宽度
        /// </summary>
        public const Int32 cDescriptionLen = 50;

        /// <summary>
        /// 数据库值宽度
        /// </summary>
        public const Int32 cValueLen = 50;

        /// <summary>
        /// Common key width is 50, the same as the description and value widths and wider than
        /// cKeyLen.
        /// </summary>
        public const Int32 cCommKeyLen = 50;

        /// <summary>
        /// Common values get the widest column, 4000 characters.
        /// </summary>
        public const Int32 cCommValueLen = 4000;
        #endregion
    }
}
