/*
 * Holds one row of the ZNUSERTM user table for the panel. Each table property carries an
 * AttributeMapping that names its table and column. The other members carry what the model and UI
 * pass between them: the exception list and data status read by the handlers, page data, a Base64
 * key built from LOGON_ID, security codes and audit fields. Every string field starts as "", so
 * none of them returns null until a caller assigns one.
 */
using System;
using System.Collections.Generic;

using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// ZNUSERTM FOR USER TABLE
    /// </summary>
    public class UID02603DE : EntityObject
    {
        #region Attribute


        /// <summary>
        /// The empty default means an unset LOGON_ID still gives PK_DATA the text "LOGON_ID=" to
        /// encode.
        /// </summary>
        private string _LOGON_ID = "";
        private string _USER_NAME01 = "";
        private string _ALIAS_NAME = "";
        /// <summary>
        /// An unset date stays at DateTime.MinValue, which is the default for a DateTime field.
        /// </summary>
        private DateTime _ACTIVE_FM;
        private DateTime _ACTIVE_TO;
        private string _COMP_CODE = "";
        private string _DEPT_CODE = "";
        private string _LICGP_CODE = "";
        private string _ROLE_CODE = "";
        private string _ACCESS_CODE1 = "";
        private string _ACCESS_CODE2 = "";
        private string _ACCESS_CODE3 = "";
        private string _ACCESS_CODE4 = "";
        private string _ACCESS_CODE5 = "";
        private string _ACCESS_CODE6 = "";
        /// <summary>
        /// Starts false, so a new entity is inactive until the flag is set.
        /// </summary>
        private bool _ACTIVE_BIT = false;

        # region Others

        /// <summary>
        /// The UI handlers treat an empty list as success: they commit and copy the entity to the
        /// view only when Count is 0. The list is initialised, so it is not null unless reassigned.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// Starts as "Unproven". OnRetrieve replaces the view's entity only when the model sets
        /// this to "Verified", and otherwise restores the earlier ROLE_CODE.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";

        private string _ATVT_CODE = "";

        private string _P_DATA = "";
        /// <summary>
        /// Starts as its own instance, so reading Wxf on a new entity gives an object rather than
        /// null.
        /// </summary>
        private Wxf _Wxf = new Wxf();

        # endregion

        #endregion Attribute

        #region Property
        # region Table

        /// <summary>
        /// The thirteen columns in OnRetrieve's any-column lookup are all mapped here. ACTIVE_FM,
        /// ACTIVE_TO and ACTIVE_BIT are also mapped but are not in that list.
        /// </summary>
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "LOGON_ID")]
        public string LOGON_ID
        {
            get { return _LOGON_ID; }
            set { _LOGON_ID = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "USER_NAME01")]
        public string USER_NAME01
        {
            get { return _USER_NAME01; }
            set { _USER_NAME01 = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ALIAS_NAME")]
        public string ALIAS_NAME
        {
            get { return _ALIAS_NAME; }
            set { _ALIAS_NAME = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACTIVE_FM")]
        public DateTime ACTIVE_FM
        {
            get { return _ACTIVE_FM; }
            set { _ACTIVE_FM = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACTIVE_TO")]
        public DateTime ACTIVE_TO
        {
            get { return _ACTIVE_TO; }
            set { _ACTIVE_TO = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE
        {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "DEPT_CODE")]
        public string DEPT_CODE
        {
            get { return _DEPT_CODE; }
            set { _DEPT_CODE = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "LICGP_CODE")]
        public string LICGP_CODE
        {
            get { return _LICGP_CODE; }
            set { _LICGP_CODE = value; }
        }
        /// <summary>
        /// OnRetrieve sets this from the UID02603A panel before retrieval and puts the earlier
        /// value back when the result is not "Verified".
        /// </summary>
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ROLE_CODE")]
        public string ROLE_CODE
        {
            get { return _ROLE_CODE; }
            set { _ROLE_CODE = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE1")]
        public string ACCESS_CODE1
        {
            get { return _ACCESS_CODE1; }
            set { _ACCESS_CODE1 = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE2")]
        public string ACCESS_CODE2
        {
            get { return _ACCESS_CODE2; }
            set { _ACCESS_CODE2 = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE3")]
        public string ACCESS_CODE3
        {
            get { return _ACCESS_CODE3; }
            set { _ACCESS_CODE3 = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE4")]
        public string ACCESS_CODE4
        {
            get { return _ACCESS_CODE4; }
            set { _ACCESS_CODE4 = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE5")]
        public string ACCESS_CODE5
        {
            get { return _ACCESS_CODE5; }
            set { _ACCESS_CODE5 = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACCESS_CODE6")]
        public string ACCESS_CODE6
        {
            get { return _ACCESS_CODE6; }
            set { _ACCESS_CODE6 = value; }
        }
        [AttributeMapping(TableName = "ZNUSERTM", ColumnName = "ACTIVE_BIT")]
        public bool ACTIVE_BIT
        {
            get { return _ACTIVE_BIT; }
            set { _ACTIVE_BIT = value; }
        }
        
        #endregion

        #region Exceptions

        /// <summary>
        /// Unlike the table properties above, these status members carry no AttributeMapping.
        /// </summary>
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        #endregion

        #region WXF

        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }

        #endregion

        #region GET

        /// <summary>
        /// Built on each read from the current LOGON_ID: "LOGON_ID=" plus the id is passed to
        /// ZZGeneral.Base64Encoder. For LOGON_ID "u1", the text before encoding is "LOGON_ID=u1".
        /// This name=value form matches what the PICKUP branch of OnRetrieve reads back under the
        /// LOGON_ID key.
        /// </summary>
        public string PK_DATA
        {
            get
            {
                return ZZGeneral.Base64Encoder("LOGON_ID=" + LOGON_ID);
            }
        }
        #endregion


        #region SECURITY
        /// <summary>
        /// The six security codes start empty and, like the status members, carry no
        /// AttributeMapping.
        /// </summary>
        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }
        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }
        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }
        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }
        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }
        private string _USECURITY_CODE6 = "";
        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }
        /// <summary>
        /// Starts at 50 rather than 0.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }
        #endregion

        /// <summary>
        /// Audit dates are held as strings defaulting to "", not as DateTime like ACTIVE_FM and
        /// ACTIVE_TO.
        /// </summary>
        private string _UZADD_DATE = "";
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }
        private string _UZADD_USER = "";
        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }
        private string _UZCHG_DATE = "";
        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }
        private string _UZCHG_USER = "";
        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
        #endregion
    }
}
