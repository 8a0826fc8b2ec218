/*
 * Business logic for a user master screen whose rows are ZNUSERTMEntity records keyed by LOGON_ID.
 * Initialize must run after the inherited ZZLiveBlock, Trans and ZZLOGON_ID are set, because it
 * copies them into the helper objects that every other method uses. Search, Retrieves, AddNew,
 * Update and Delete each begin with a document right check on "UID02603D". When that check fails
 * they add a LogisticException to the entity and return it rather than throwing. AddNew and Update
 * run Verify first, which checks the company and role codes against their master tables, and stop
 * if any exception was collected. Results flow back through the same entity object: errors go in
 * its Exceptions list, and a successful read or write sets DATA_STATUS_CODE to "Verified".
 */
using System;
using System.Collections.Generic;

/// Import Ixlelin Libraries
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Dot.StreamObject;

/// Import Entity & Attribute
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Every public operation mutates the UID02603DE it receives and returns that same instance, so
	/// callers can keep using their own reference or the returned one.
	/// </summary>
	public class UID02603DM : BLogic
	{
        /// <summary>
        /// Used as the trace source name for the debug lines written in Retrieves.
        /// </summary>
        private const string ZFILE_NAME = "UID02603DM";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// These three fields are scratch state overwritten by Verify, Update and Delete on each
        /// call rather than kept per call. Retrieves declares a local objRetrieveEntity that hides
        /// the field, but it still assigns the shared objCondition field.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;
        /// <summary>
        /// Supplies field defaults in Default; its UID_CODE is set in the constructor and its
        /// transaction context in Initialize.
        /// </summary>
        private ZZDefault     objDefault      = new ZZDefault();
        /// <summary>
        /// TABLE_NAME on this helper is switched before each permission-filtered query (ZNCOMPTM,
        /// ZNROLETM, ZNUSERTM). Retrieves and Delete do not set it themselves, so they use whatever
        /// value Initialize or the most recent method that set it left behind.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        /// <summary>
        /// Answers the document-level ACCESS, ADDNEW, UPDATE and DELETE checks made at the top of
        /// the operations.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Read in Retrieves for the ZZOrderByAsc setting, which decides the navigation direction.
        /// </summary>
        private ZZSetting util_setting = new ZZSetting();
        /// <summary>
        /// Turns the entity's audit DateTime values into the string fields UZADD_DATE and
        /// UZCHG_DATE.
        /// </summary>
        private XConvert      _Convert        = new XConvert();

        public UID02603DM() : base()
        {
           // Set here, not in Initialize, so the screen code is already in place before any
           // context is copied in.
           this.objDefault.UID_CODE = "UID02603D";
        }

        /// <summary>
        /// Call once after the base class context is assigned and before any other method, since
        /// the helpers hold copies of Trans and ZZLiveBlock taken at this point.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = this.ZZLiveBlock;
            objDefault.Trans = this.Trans;
            objDefault.ZZLOGON_ID = this.ZZLOGON_ID;
            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = this.Trans;
            //Initial Table_Name
            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
             _DataPermission.Trans = this.Trans;
            // The permission helper starts out on the user master table. Verify moves it to other
            // tables, and AddNew and Update move it back before they touch user rows.
            _DataPermission.TABLE_NAME = "ZNUSERTM";
            _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
             _DocsPermission.Trans = this.Trans;
            util_setting.ZZLOGON_ID = this.ZZLOGON_ID;
            util_setting.Trans = this.Trans;
        }

        /// <summary>
        /// Collects every problem instead of stopping at the first one. For example, an empty
        /// ROLE_CODE together with an unknown COMP_CODE yields two exceptions: DataMiss on
        /// ROLE_CODE and DataNotFd on COMP_CODE. An empty COMP_CODE is accepted without any lookup.
        /// </summary>
        public UID02603DE Verify(UID02603DE _Entity)
        {
            // Trimming first means " u1 " and "u1" are treated as the same key by the duplicate
            // check in AddNew and the key lookups in Update and Delete.
            _Entity.LOGON_ID = _Entity.LOGON_ID.Trim();
            if (Util.IsNullOrEmpty(_Entity.ROLE_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ROLE_CODE", "DataMiss", ""));
            }
            if (!Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                /// Check database is found in company master...
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
                // A single row is enough to prove the code exists.
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
                // The data-permission condition limits the lookup to companies this user may see.
                // A company outside those rights is reported as DataNotFd, just like one that does
                // not exist.
                _DataPermission.TABLE_NAME = "ZNCOMPTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                }
                else
                {
                    ZNCOMPTMEntity objZNCOMPTMEntity = (ZNCOMPTMEntity)objEntityContainer[0];
                    // A returned row that is not Verified is also reported as DataNotFd.
                    if (objZNCOMPTMEntity.Verified)
                    {
                        // Replaces the input with the code exactly as it is stored in the company
                        // master.
                        _Entity.COMP_CODE = objZNCOMPTMEntity.COMP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                    }
                }
            }
            // The empty case already got DataMiss above, so a missing role produces exactly one
            // exception.
            if (!Util.IsNullOrEmpty(_Entity.ROLE_CODE))
            {
                /// Check database is found in role master...
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNROLETMEntity));
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ROLE_CODE", _Entity.ROLE_CODE);
                // The same permission pattern as the company check is used, now against the role
                // master.
                _DataPermission.TABLE_NAME = "ZNROLETM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ROLE_CODE", "DataNotFd", _Entity.ROLE_CODE));
                }
                else
                {
                    ZNROLETMEntity objZNROLETMEntity = (ZNROLETMEntity)objEntityContainer[0];
                    if (objZNROLETMEntity.Verified)
                    {
                        // The stored role code replaces the input, as is done for COMP_CODE.
                        _Entity.ROLE_CODE = objZNROLETMEntity.ROLE_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ROLE_CODE", "DataNotFd", _Entity.ROLE_CODE));
                    }
                }
            }
            return _Entity;
        }

        /// <summary>
        /// Verifies each entity on its own and returns a new list holding the same objects in the
        /// same order; an empty input gives an empty list.
        /// </summary>
        public List<UID02603DE> Verify(List<UID02603DE> _Entitys)
        {
            List<UID02603DE> _Entitys1 = new List<UID02603DE>();
            foreach (UID02603DE objUID02603DE in _Entitys)
            {
                _Entitys1.Add(Verify(objUID02603DE));
            }
            return _Entitys1;
        }

        /// <summary>
        /// Passes each field's current value to getDefault together with the field name. ROLE_CODE
        /// is not among these fields, so Verify still reports DataMiss for it if the caller left it
        /// empty.
        /// </summary>
        public UID02603DE Default(UID02603DE _Entity)
        {
            _Entity.LOGON_ID = objDefault.getDefault("LOGON_ID", _Entity.LOGON_ID);
            _Entity.USER_NAME01 = objDefault.getDefault("USER_NAME01", _Entity.USER_NAME01);
            _Entity.ALIAS_NAME = objDefault.getDefault("ALIAS_NAME", _Entity.ALIAS_NAME);
            _Entity.ACTIVE_FM = objDefault.getDefault("ACTIVE_FM", _Entity.ACTIVE_FM);
            _Entity.ACTIVE_TO = objDefault.getDefault("ACTIVE_TO", _Entity.ACTIVE_TO);
            _Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
            _Entity.DEPT_CODE = objDefault.getDefault("DEPT_CODE", _Entity.DEPT_CODE);
            _Entity.LICGP_CODE = objDefault.getDefault("LICGP_CODE", _Entity.LICGP_CODE);
            _Entity.ACCESS_CODE1 = objDefault.getDefault("ACCESS_CODE1", _Entity.ACCESS_CODE1);
            _Entity.ACCESS_CODE2 = objDefault.getDefault("ACCESS_CODE2", _Entity.ACCESS_CODE2);
            _Entity.ACCESS_CODE3 = objDefault.getDefault("ACCESS_CODE3", _Entity.ACCESS_CODE3);
            _Entity.ACCESS_CODE4 = objDefault.getDefault("ACCESS_CODE4", _Entity.ACCESS_CODE4);
            _Entity.ACCESS_CODE5 = objDefault.getDefault("ACCESS_CODE5", _Entity.ACCESS_CODE5);
            _Entity.ACCESS_CODE6 = objDefault.getDefault("ACCESS_CODE6", _Entity.ACCESS_CODE6);
            _Entity.ACTIVE_BIT = objDefault.getDefault("ACTIVE_BIT", _Entity.ACTIVE_BIT);
            return _Entity;
        }

        /// <summary>
        /// Same shape as the list form of Verify: a new list of the same objects, processed one at
        /// a time.
        /// </summary>
        public List<UID02603DE> Default(List<UID02603DE> _Entitys)
        { 
            List<UID02603DE> _Entitys1 = new List<UID02603DE>();
            foreach (UID02603DE objUID02603DE in _Entitys)
            {
                _Entitys1.Add(Default(objUID02603DE));
            }
            return _Entitys1;
        }

        /// <summary>
        /// Runs the query defined by "QID02603D" with up to three filter pairs taken from the event
        /// data. The rows are loaded into a Wxf buffer that is attached to the entity, and each row
        /// carries a PK_DATA key built from its primary-key columns.
        /// </summary>
        public UID02603DE  Search(XEventArgs objEventArgs, UID02603DE  _Entity)
        {
            if(!_DocsPermission.AccessRight("UID02603D", ZZLOGON_ID, "ACCESS"))
			{ 	
				_Entity.Exceptions.Add(new LogisticException("UID02603D", "NotAccessRight",""));
				return _Entity;
			}

			ZZSQLStatement util_sqlStatement = new ZZSQLStatement();
			util_sqlStatement.Trans          = Trans;
            util_sqlStatement.UID_CODE       = "UID02603D";
			util_sqlStatement.ZZLiveBlock    = ZZLiveBlock;
			// One more than the requested count; for example, Top 20 gives a limit of 21.
			util_sqlStatement.Restrict       = objEventArgs.Top + 1;
			util_sqlStatement.Process("QID02603D"); /// Check SQL File is existed
			ZZQLite objQSQL = util_sqlStatement.oZZQLite;
			// Each pair reads the keys T1/V1, T2/V2 and T3/V3 from objEventArgs.Data and adds them
			// as a where clause before Make builds the final SQL text.
			objQSQL.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			objQSQL.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			objQSQL.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			objQSQL.Make();

			QueryRows  objSelect = new QueryRows(Trans);
			objSelect.CommandText = objQSQL.SQLStatement;
			// This reader limit is fixed at 10 and does not depend on Restrict above.
			objSelect.Top         = 10;
			objSelect.Open();
			
			/// Declare Buffer...
			Wxf util_wxf      = new Wxf();
			// Columns must be declared before any row is added. They follow the order of
			// AttributeMappings, and the loop below relies on that same order when it reads values
			// by index.
			util_wxf.XDeclareStart();
			foreach (AttributeMapping objAttr in objQSQL.AttributeMappings)
			{
				util_wxf.XDeclare(objAttr);
			}
			util_wxf.XDeclareFinal();
								
			/// Move to memory...	
			ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
			objZZCOLUMN.Trans    = Trans;
			string ustr_pkData;
			Object uobj_value;
			int uint_index;
			// The for-loop's step clause runs after each row: it stores that row's key in PK_DATA,
			// commits the row with Update, then advances the reader. The key is therefore always
			// set before the row is committed.
			for (; !objSelect.EOF; util_wxf.PK_DATA=ustr_pkData, util_wxf.Update(), objSelect.MoveNext())
			{
				ustr_pkData = "";
				util_wxf.AddNew();
				uint_index = 0;
				// The i-th result column is paired with the i-th mapping, so the select list of
				// the query must line up with AttributeMappings.
				foreach (AttributeMapping objATTR in objQSQL.AttributeMappings)
				{
					uobj_value= objSelect[uint_index];
					util_wxf[objATTR.Name] = uobj_value;
					// Loads the column's metadata so that PK_COLUMN_BIT reflects whether this
					// column is part of the primary key.
					objZZCOLUMN.getDefault(objATTR.TableName,objATTR.ColumnName);
					if (objZZCOLUMN.PK_COLUMN_BIT)
					{ 
						if(ustr_pkData!="") ustr_pkData = ustr_pkData + "|";
						// Each key column becomes Base64("COLUMN=value") and the parts are joined
						// with "|". For example, LOGON_ID u1 encodes "LOGON_ID=u1", and a
						// two-column key gives "part1|part2". A null value concatenates as an
						// empty string, giving "LOGON_ID=".
						ustr_pkData = ustr_pkData + ZZGeneral.Base64Encoder(objATTR.ColumnName + "=" + uobj_value);
					}
					uint_index++;
				} 
			}
			// The reader is closed only after every row has been buffered.
			objSelect.Close();
			_Entity.Wxf = util_wxf;
			return _Entity;
        }

        /// <summary>
        /// Fetches one user record for screen navigation. UDEF_CODE picks the filter and sort, and
        /// the ZZOrderByAsc setting decides whether "next" means a larger or a smaller LOGON_ID.
        /// Only the first returned row is used.
        /// </summary>
        public UID02603DE Retrieves(XEventArgs objEventArgs, UID02603DE _Entity)
        {
            if(!_DocsPermission.AccessRight("UID02603D", ZZLOGON_ID, "ACCESS"))
            { 	
            	_Entity.Exceptions.Add(new LogisticException("UID02603D", "NotAccessRight",""));
            	return _Entity;
            }

            CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(ZNUSERTMEntity));
            objRetrieveEntity.Top = objEventArgs.Top;
            objCondition = objRetrieveEntity.NewCondition();
            bool bln_OrderByAsc = util_setting.getBoolean("ZZOrderByAsc", "YES");

                switch (objEventArgs.UDEF_CODE)
                {
                    case "FIRST":
                        objRetrieveEntity.OrderBy("LOGON_ID", bln_OrderByAsc);
                        break;
                    case "LAST":
                        objRetrieveEntity.OrderBy("LOGON_ID", !bln_OrderByAsc);
                        break;
                    // When P_DATA is non-empty it is used as the anchor in place of LOGON_ID. For
                    // example, ascending order with anchor "b" gives the condition LOGON_ID > "b"
                    // sorted ascending, so the first row is the next key after "b".
                    case "NEXT":
                        if (_Entity.P_DATA=="")
                        {
                            if (bln_OrderByAsc)
							{
							objCondition.GreaterThan("LOGON_ID", _Entity.LOGON_ID);
							}
							else
							{
							objCondition.LessThan("LOGON_ID", _Entity.LOGON_ID);
							}
						}
						else
						{
							if (bln_OrderByAsc)
								objCondition.GreaterThan("LOGON_ID", _Entity.P_DATA);
							else
							objCondition.LessThan("LOGON_ID", _Entity.P_DATA);
						}
								
						objRetrieveEntity.OrderBy("LOGON_ID", bln_OrderByAsc);
						break;
					// The sort is reversed so that the first row is the nearest one before the
					// anchor. For example, ascending order with anchor "m" gives LOGON_ID < "m"
					// sorted descending, which returns "l" ahead of "a".
					case "PREV":
						if (bln_OrderByAsc)
						{
							objCondition.LessThan("LOGON_ID", _Entity.LOGON_ID);
						}
						else
						{
							objCondition.GreaterThan("LOGON_ID", _Entity.LOGON_ID);
						}
						objRetrieveEntity.OrderBy("LOGON_ID", !bln_OrderByAsc);
						break;
					// No filter is added, so this returns the first record in the configured
					// order.
					case "CANCEL":
						objRetrieveEntity.OrderBy("LOGON_ID", bln_OrderByAsc);
						break;
					case "LOOKUP":
						ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
						ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_DATA...[" +   objEventArgs.Data["LOOKUP_DATA"]);

                        string ustr_columnName = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                        string ustr_lookupData = objEventArgs.Data["LOOKUP_DATA"];
                        // Appending ";" means the split always ends with an empty element;
                        // "LOGON_ID;USER_NAME01" yields three entries, the last one empty.
                        ustr_columnName = ustr_columnName + ";";
                        string[] ustr_Condition = ustr_columnName.Split(';');
                        for (int uint_index = 0; uint_index < ustr_Condition.Length; uint_index++)
                        {
                            string ustr_Cond = ustr_Condition[uint_index];
                            // If the event data holds more than one entry, each column's
                            // expression goes into its own sub-condition created from
                            // objCondition. Otherwise the expressions are added straight onto
                            // objCondition.
                            if (objEventArgs.Data.Count > 1)
                            {
                                Condition objCond = objCondition.NewCondition();
                                objCond.Expression(ustr_Cond, ustr_lookupData);
                            }
                            else
                            {
                                objCondition.Expression(ustr_Cond, ustr_lookupData);
                            }
                        }

						objRetrieveEntity.OrderBy("LOGON_ID", bln_OrderByAsc);
						break;
					// Behaves the same as the default branch: an exact LOGON_ID match when one is
					// given, otherwise the first record in order.
					case "ACTIVETAB":
						if (_Entity.LOGON_ID!="")
						{
							objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
						}
						objRetrieveEntity.OrderBy("LOGON_ID", bln_OrderByAsc);
						break;
						
					default:
						if (_Entity.LOGON_ID!="")
						{
							objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
						}
						objRetrieveEntity.OrderBy("LOGON_ID", bln_OrderByAsc);
						break;
				}
			// Applied after the switch, so the data-permission filter holds for every navigation
			// mode.
			_DataPermission.AccessCondition(objCondition);
                        // When the entity carries a role, navigation is narrowed to users with
                        // that role.
                        if (!Util.IsNullOrEmpty(_Entity.ROLE_CODE))
                        {
                            objCondition.Equals("ROLE_CODE", _Entity.ROLE_CODE);
                        }
                        List<ZNUSERTMEntity> objEntitys = Trans.RetrieveEntitys<ZNUSERTMEntity>(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME,"...123456...[" + objEntitys.Count);
                        // How an empty result is reported depends on the mode. NEXT gives DataEOF,
                        // PREV gives DataBOF, and FIRST or LAST give DataBlank. LOOKUP and
                        // ACTIVETAB return the entity unchanged with no exception. CANCEL is
                        // marked Verified, and any other code returns unchanged.
                        if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
                        {
                            _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataEOF", "DataEOF"));
                            return _Entity;
                        }
                        else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
                        {
                            _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataBOF", "DataBOF"));
                            return _Entity;
                        }
                        else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
                        {
                            _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataBlank", "DataBlank"));
                            return _Entity;
                        }
                        else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
                        {
                        }
                        else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
                        {
                        }
                        else if (objEntitys.Count == 0)
                        {
                            if (objEventArgs.UDEF_CODE == "CANCEL")
                                _Entity.DATA_STATUS_CODE = "Verified";
                        }
                        else
                        {
                            // Copies the first row into the entity. Audit dates are converted to
                            // strings, and the ZSECURITY columns are mapped to the USECURITY
                            // fields.
                            ZNUSERTMEntity objEntity = objEntitys[0];
                            _Entity.LOGON_ID = objEntity.LOGON_ID;
                            _Entity.USER_NAME01 = objEntity.USER_NAME01;
                            _Entity.ALIAS_NAME = objEntity.ALIAS_NAME;
                            _Entity.ACTIVE_FM = objEntity.ACTIVE_FM;
                            _Entity.ACTIVE_TO = objEntity.ACTIVE_TO;
                            _Entity.COMP_CODE = objEntity.COMP_CODE;
                            _Entity.DEPT_CODE = objEntity.DEPT_CODE;
                            _Entity.LICGP_CODE = objEntity.LICGP_CODE;
                            _Entity.ROLE_CODE = objEntity.ROLE_CODE;
                            _Entity.ACCESS_CODE1 = objEntity.ACCESS_CODE1;
                            _Entity.ACCESS_CODE2 = objEntity.ACCESS_CODE2;
                            _Entity.ACCESS_CODE3 = objEntity.ACCESS_CODE3;
                            _Entity.ACCESS_CODE4 = objEntity.ACCESS_CODE4;
                            _Entity.ACCESS_CODE5 = objEntity.ACCESS_CODE5;
                            _Entity.ACCESS_CODE6 = objEntity.ACCESS_CODE6;
                            _Entity.ACTIVE_BIT = objEntity.ACTIVE_BIT;
                            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
                            _Entity.UZADD_USER = objEntity.ZADD_USER;
                            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
                            _Entity.UZCHG_USER = objEntity.ZCHG_USER;
                            _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
                            _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
                            _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
                            _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
                            _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
                            _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
                            _Entity.DATA_STATUS_CODE = "Verified";
                        }
			return _Entity;
	    }

		/// <summary>
		/// Adds a new user only when the right check and Verify both pass, the LOGON_ID is not
		/// already taken, and the save succeeds. Audit and security values are stamped onto the row
		/// before it is saved.
		/// </summary>
		public UID02603DE AddNew(UID02603DE _Entity)
		{
            if (!_DocsPermission.AccessRight("UID02603D", ZZLOGON_ID, "ADDNEW"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02603D", "NotAddnewRight",""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "ADDNEW";
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count>0) return _Entity;
				ZNUSERTMEntity objEntity = new ZNUSERTMEntity();
				ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
				objZZHDKeyLib.Trans = Trans;

				objEntity.LOGON_ID = _Entity.LOGON_ID;

				// Looks up by the key filled in just above; a Verified result means the row
				// exists. No data-permission condition is added to this lookup, so a LOGON_ID
				// present in any user row counts as taken.
				Trans.RetrieveEntity(objEntity);
				if (objEntity.Verified)
				{
					_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataExist",_Entity.LOGON_ID));
					return _Entity;
				}
				objEntity.ZADD_DATE   = DateTime.Now;
				objEntity.ZADD_USER   = ZZLOGON_ID;

				// Verify left TABLE_NAME on a master table, so it is reset and the access rights
				// are reloaded for ZNUSERTM. The new row then receives the current user's security
				// codes and right.
				_DataPermission.TABLE_NAME = "ZNUSERTM";
                _DataPermission.DataAccessRight();
                objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
                objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
                objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
                objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
                objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
                objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
                objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
                
				// The audit and security values are echoed back so the caller sees what was
				// stored.
				_Entity.UZADD_DATE          = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
				_Entity.UZADD_USER          = objEntity.ZADD_USER;
				_Entity.UZCHG_DATE          = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
				_Entity.UZCHG_USER          = objEntity.ZCHG_USER;
				_Entity.USECURITY_CODE1      = objEntity.ZSECURITY_CODE1;	
				_Entity.USECURITY_CODE2      = objEntity.ZSECURITY_CODE2;	
				_Entity.USECURITY_CODE3      = objEntity.ZSECURITY_CODE3;	
				_Entity.USECURITY_CODE4      = objEntity.ZSECURITY_CODE4;	
				_Entity.USECURITY_CODE5      = objEntity.ZSECURITY_CODE5;	
				_Entity.USECURITY_CODE6      = objEntity.ZSECURITY_CODE6;	
				objEntity.LOGON_ID = _Entity.LOGON_ID;
				objEntity.USER_NAME01 = _Entity.USER_NAME01;
				objEntity.ALIAS_NAME = _Entity.ALIAS_NAME;
				objEntity.ACTIVE_FM = _Entity.ACTIVE_FM;
				objEntity.ACTIVE_TO = _Entity.ACTIVE_TO;
				objEntity.COMP_CODE = _Entity.COMP_CODE;
				objEntity.DEPT_CODE = _Entity.DEPT_CODE;
				objEntity.LICGP_CODE = _Entity.LICGP_CODE;
				objEntity.ROLE_CODE = _Entity.ROLE_CODE;
				objEntity.ACCESS_CODE1 = _Entity.ACCESS_CODE1;
				objEntity.ACCESS_CODE2 = _Entity.ACCESS_CODE2;
				objEntity.ACCESS_CODE3 = _Entity.ACCESS_CODE3;
				objEntity.ACCESS_CODE4 = _Entity.ACCESS_CODE4;
				objEntity.ACCESS_CODE5 = _Entity.ACCESS_CODE5;
				objEntity.ACCESS_CODE6 = _Entity.ACCESS_CODE6;
				objEntity.ACTIVE_BIT = _Entity.ACTIVE_BIT;
				// DATA_STATUS_CODE is set only after SaveChanges returns.
				Trans.SaveChanges(objEntity);
				_Entity.DATA_STATUS_CODE = "Verified";
			return _Entity;
		}

		/// <summary>
		/// Updates the record whose LOGON_ID matches, limited to rows this user may update. Field
		/// values come from the entity, the change stamp is set, and the stored audit and security
		/// values are echoed back.
		/// </summary>
		public UID02603DE Update(UID02603DE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID02603D", ZZLOGON_ID, "UPDATE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02603D", "NotUpdateRight",""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "UPDATE";
			// An empty key is recorded here, but Verify still runs so that every error is returned
			// together before the method stops.
			if (_Entity.LOGON_ID=="")
			{
				_Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataMiss","" ));
			}
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count>0) return _Entity;
				ZNUSERTMEntity objEntity;
				objRetrieveEntity = new CriteriaRetrieve(typeof(ZNUSERTMEntity));
				
				objCondition  = objRetrieveEntity.NewCondition();
				objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
				// Resets the table from Verify's last setting. The update condition limits the
				// match to rows this user may change; any other row comes back as DataNotFd.
				_DataPermission.TABLE_NAME = "ZNUSERTM";
				_DataPermission.UpdateCondition(objCondition);
				EntityObject objEntityObject =  Trans.RetrieveEntity(objRetrieveEntity);
				if (objEntityObject!=null)
				{	
					objEntity = (ZNUSERTMEntity)objEntityObject;
					if (objEntity.Verified)
					{ 	
						// Only the change stamp is set here; ZADD_DATE and ZADD_USER keep their
						// stored values.
						objEntity.ZCHG_DATE   = DateTime.Now;
						objEntity.ZCHG_USER   = ZZLOGON_ID;
						objEntity.LOGON_ID = _Entity.LOGON_ID;
						objEntity.USER_NAME01 = _Entity.USER_NAME01;
						objEntity.ALIAS_NAME = _Entity.ALIAS_NAME;
						objEntity.ACTIVE_FM = _Entity.ACTIVE_FM;
						objEntity.ACTIVE_TO = _Entity.ACTIVE_TO;
						objEntity.COMP_CODE = _Entity.COMP_CODE;
						objEntity.DEPT_CODE = _Entity.DEPT_CODE;
						objEntity.LICGP_CODE = _Entity.LICGP_CODE;
						objEntity.ROLE_CODE = _Entity.ROLE_CODE;
						objEntity.ACCESS_CODE1 = _Entity.ACCESS_CODE1;
						objEntity.ACCESS_CODE2 = _Entity.ACCESS_CODE2;
						objEntity.ACCESS_CODE3 = _Entity.ACCESS_CODE3;
						objEntity.ACCESS_CODE4 = _Entity.ACCESS_CODE4;
						objEntity.ACCESS_CODE5 = _Entity.ACCESS_CODE5;
						objEntity.ACCESS_CODE6 = _Entity.ACCESS_CODE6;
						objEntity.ACTIVE_BIT = _Entity.ACTIVE_BIT;
						Trans.SaveChanges(objEntity);
						// Values are read back from the saved entity, so the caller gets the
						// stored add stamp as well as the new change stamp.
						_Entity.UZADD_DATE          = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
						_Entity.UZADD_USER          = objEntity.ZADD_USER;
						_Entity.UZCHG_DATE          = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
						_Entity.UZCHG_USER          = objEntity.ZCHG_USER;
						_Entity.USECURITY_CODE1      = objEntity.ZSECURITY_CODE1;	
						_Entity.USECURITY_CODE2      = objEntity.ZSECURITY_CODE2;	
						_Entity.USECURITY_CODE3      = objEntity.ZSECURITY_CODE3;	
						_Entity.USECURITY_CODE4      = objEntity.ZSECURITY_CODE4;	
						_Entity.USECURITY_CODE5      = objEntity.ZSECURITY_CODE5;	
						_Entity.USECURITY_CODE6      = objEntity.ZSECURITY_CODE6;	
						_Entity.DATA_STATUS_CODE     = "Verified";
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataNotFd",""));
					}
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataNotFd",""));
				}
			return _Entity;
		}

		/// <summary>
		/// Deletes the matching user without running Verify. Success leaves Exceptions empty and
		/// DATA_STATUS_CODE unchanged.
		/// </summary>
		public UID02603DE  Delete(UID02603DE  _Entity)
		{
			if (!_DocsPermission.AccessRight("UID02603D", ZZLOGON_ID, "DELETE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02603D", "NotDeleteRight",""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "DELETE";
			// An empty key returns at once without any lookup.
			if (_Entity.LOGON_ID=="")
			{
				_Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataMiss",""));
				return _Entity;
			}
				objRetrieveEntity = new CriteriaRetrieve(typeof(ZNUSERTMEntity));
				objCondition  = objRetrieveEntity.NewCondition();
				objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
				// Restricts the match to rows this user may delete; a row outside those rights is
				// reported as DataNotFd.
				_DataPermission.DeleteCondition(objCondition);
				EntityObject objEntityObject =  Trans.RetrieveEntity(objRetrieveEntity);
				if (objEntityObject!=null)
				{	
					if (objEntityObject.Verified)
					{
						Trans.DeleteEntity(objEntityObject);
					}
					else
					{ 
						_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataNotFd",""));
						return _Entity;
					}
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("LOGON_ID","DataNotFd",""));
				}
			return _Entity;
		}

        /// <summary>
        /// Returns the entity as given, taking no action for any cMethod value.
        /// </summary>
        public UID02603DE UserDefine(XEventArgs cMethod, UID02603DE _Entity)
        { 	
            return _Entity;
        }
	}
}
