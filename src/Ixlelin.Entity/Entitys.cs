/*
 * Maps rows of the ZNUSERTM, ZNCOMPTM and ZNROLETM tables to objects through the AttributeMapping
 * on each property, which names the table and column. String properties start as "" rather than
 * null. DateTime, bool and int properties start at their type's default until a value is set.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// ZNUSERTM FOR USER TABLE
    /// </summary>
    public class ZNUSERTMEntity : EntityObject
    {
        /// <summary>
        /// The attributes repeat the table name on every property, so a property's column is found
        /// from its own attribute and not from the class.
        /// </summary>
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "LOGON_ID")]
        public string LOGON_ID { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "USER_NAME01")]
        public string USER_NAME01 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ALIAS_NAME")]
        public string ALIAS_NAME { get; set; } = "";
        /// <summary>
        /// ACTIVE_FM and ACTIVE_TO are plain DateTime values, so an unset one reads as
        /// DateTime.MinValue and not as null.
        /// </summary>
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACTIVE_FM")]
        public DateTime ACTIVE_FM { get; set; }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACTIVE_TO")]
        public DateTime ACTIVE_TO { get; set; }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "DEPT_CODE")]
        public string DEPT_CODE { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "LICGP_CODE")]
        public string LICGP_CODE { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ROLE_CODE")]
        public string ROLE_CODE { get; set; } = "";
        /// <summary>
        /// ACCESS_CODE1 to ACCESS_CODE6 are six independent string columns, each defaulting to "".
        /// </summary>
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE1")]
        public string ACCESS_CODE1 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE2")]
        public string ACCESS_CODE2 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE3")]
        public string ACCESS_CODE3 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE4")]
        public string ACCESS_CODE4 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE5")]
        public string ACCESS_CODE5 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE6")]
        public string ACCESS_CODE6 { get; set; } = "";
        /// <summary>
        /// ACTIVE_BIT is a bool and reads as false until it is set.
        /// </summary>
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACTIVE_BIT")]
        public bool ACTIVE_BIT { get; set; }
        /// <summary>
        /// The ZADD_ and ZCHG_ pairs each hold a date and a user name; the entity itself fills
        /// neither.
        /// </summary>
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE { get; set; }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZADD_USER")]
        public string ZADD_USER { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE { get; set; }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER { get; set; } = "";
        /// <summary>
        /// ZSECURITY_CODE1 to ZSECURITY_CODE6 have the same column names that
        /// ZZDataPermission.Restrict compares with a user's SECURITY_CODEn.
        /// </summary>
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5 { get; set; } = "";
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6 { get; set; } = "";
        /// <summary>
        /// ZSECURITY_RIGHT is an int and reads as 0 when unset.
        /// </summary>
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT { get; set; }
    }

    /// <summary>
    /// ZNCOMPTM FOR COMPANY TABLE
    /// </summary>
    public class ZNCOMPTMEntity : EntityObject
    {
        /// <summary>
        /// ZNCOMPTMEntity maps only COMP_CODE, the same column name that ZNUSERTMEntity carries.
        /// </summary>
        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE { get; set; } = "";
    }

    /// <summary>
    /// ZNROLETM FOR ROLE TABLE
    /// </summary>
    public class ZNROLETMEntity : EntityObject
    {
        /// <summary>
        /// ZNROLETMEntity maps only ROLE_CODE, the same column name that ZNUSERTMEntity carries.
        /// </summary>
        [AttributeMapping(TableName = "ZNROLETM", ColumnName = "ROLE_CODE")]
        public string ROLE_CODE { get; set; } = "";
    }
}
