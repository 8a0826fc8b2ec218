/*
 * Handles the events of a user-record panel. Each handler passes the entity held by the UID02603DV
 * view to the matching UID02603DM method. When the result carries no exceptions, or for retrieval
 * reports "Verified", the handler copies it and the event status and stage back to the view.
 * Process opens a writable StreamContext, hands it to the model, runs the base dispatch, rolls
 * back on any exception and always closes it. The handlers commit that same Trans, and OnInit must
 * run before Process because DbName comes from the view.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Dot.StreamObject;

using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    public class UID02603DUI : BaseAction
    {
        /// <summary>
        /// Tags every trace line written by this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02603DC";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Shared by OnRetrieve and OnUserDef; each of them overwrites UDEF_CODE before calling the
        /// model.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02603DM _UID02603DM = new UID02603DM();
        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        /// <summary>
        /// Receives only the view status that the ACTIVETAB branch restores from the panel store.
        /// </summary>
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();
        private UID02603DV _UID02603DV = new UID02603DV();

        public UID02603DUI() {}
/// <summary>
/// Prepares lookup arguments according to cDefined_Code and always takes ROLE_CODE from the
/// UID02603A panel. It then retrieves through the model and replaces the view's entity only on a
/// "Verified" result, while the exceptions go to the view in every case.
/// </summary>
public override void OnRetrieve(string cDefined_Code)
    {

        _XEventArgs.UDEF_CODE = cDefined_Code;

        UID02603DE entity = _UID02603DV.Entity;
        // Keeps the view's role code from before it is overwritten from the panel store. For
        // example, with view "R1", panel "R2" and an unverified result, result.ROLE_CODE ends up
        // "R1".
        string ustr_roleCode = entity.ROLE_CODE;

                if (cDefined_Code == "LOOKUP")
                {
                    // A non-empty option names the lookup column. The lookup text and column are
                    // also saved in the panel store so that ACTIVETAB can restore them.
                    if (_UID02603DV.ZZWebOption != "")
                    {
						if (_UID02603DV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
						{
							_XEventArgs.Data["LOOKUP_DATA"] = _UID02603DV.ZZLookup;
							_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02603DV.ZZWebOption;
							_UID02603DV.ZZPanels["UID02603D", "lookup"] = _UID02603DV.ZZLookup;
							_UID02603DV.ZZPanels["UID02603D", "column"] = _UID02603DV.ZZWebOption;
						}
						else
						{
							// Expands ZZLOOKUP_ANY_COLUMN into thirteen ZNUSERTM columns, each
							// prefixed by ';', giving
							// ";ZNUSERTM.LOGON_ID;ZNUSERTM.USER_NAME01;...;ZNUSERTM.ACCESS_CODE6"
							// with a leading separator.
							string cColumn_name = "";
							cColumn_name += ";ZNUSERTM.LOGON_ID";
							cColumn_name += ";ZNUSERTM.USER_NAME01";
							cColumn_name += ";ZNUSERTM.ALIAS_NAME";
							cColumn_name += ";ZNUSERTM.COMP_CODE";
							cColumn_name += ";ZNUSERTM.DEPT_CODE";
							cColumn_name += ";ZNUSERTM.LICGP_CODE";
							cColumn_name += ";ZNUSERTM.ROLE_CODE";
							cColumn_name += ";ZNUSERTM.ACCESS_CODE1";
							cColumn_name += ";ZNUSERTM.ACCESS_CODE2";
							cColumn_name += ";ZNUSERTM.ACCESS_CODE3";
							cColumn_name += ";ZNUSERTM.ACCESS_CODE4";
							cColumn_name += ";ZNUSERTM.ACCESS_CODE5";
							cColumn_name += ";ZNUSERTM.ACCESS_CODE6";
							
							_XEventArgs.Data["LOOKUP_DATA"] = _UID02603DV.ZZLookup;
							_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumn_name;
							_UID02603DV.ZZPanels["UID02603D", "lookup"] = _UID02603DV.ZZLookup;
							// The panel store keeps the marker, not the expanded list, so a later
							// ACTIVETAB puts the marker back into ZZWebOption and the next LOOKUP
							// expands it again.
							_UID02603DV.ZZPanels["UID02603D", "column"] = "ZZLOOKUP_ANY_COLUMN";
						}
                    }
                    else
                    {
                        // With no option the search uses the LOGON_ID column, while the panel
                        // store keeps the empty option itself.
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02603DV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "LOGON_ID";
                        _UID02603DV.ZZPanels["UID02603D", "lookup"] = _UID02603DV.ZZLookup;
                        _UID02603DV.ZZPanels["UID02603D", "column"] = _UID02603DV.ZZWebOption;
                    }
                }
                else if (cDefined_Code == "PICKUP")
                {
                    // Sets up Spliter with '|' and '=' separators and Base64 decoding, then reads
                    // the LOGON_ID value; this is the same key name that PK_DATA on the entity
                    // encodes.
                    Spliter spliter = new Spliter(_UID02603DV.ZZEventOpts);
                    spliter.Separator = '|';
                    spliter.Separatorb = '=';
                    spliter.DecodeBase64 = true;
                    spliter.Split();

                    entity.LOGON_ID = spliter["LOGON_ID"];
                }
                else if (cDefined_Code == "ACTIVETAB")
                {
                    // Restores the lookup, column and stage that the panel store holds for
                    // UID02603D, plus the view status kept under "view_status".
                    _UID02603DV.ZZLookup = _UID02603DV.ZZPanels["UID02603D", "lookup"];
                    _UID02603DV.ZZWebOption = _UID02603DV.ZZPanels["UID02603D", "column"];
                    _UID02603DV.ZZEventStage = _UID02603DV.ZZPanels["UID02603D", "stage"];
                    oWebWxfPanel.VIEW_STATUS = _UID02603DV.ZZPanels.getVContexts("UID02603D", "view_status");
                    entity.ROLE_CODE = _UID02603DV.ZZPanels["UID02603A", "XROLE_CODE"];
                }

        // Runs for every code, including "NEXT" from OnDelete, so retrieval always uses the role
        // code from the UID02603A panel.
        entity.ROLE_CODE = _UID02603DV.ZZPanels["UID02603A", "XROLE_CODE"];
        
        // These traces log the status, each exception's Name, Logistic and Refx, and the count;
        // they do not change the result.
        ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
        UID02603DE result = _UID02603DM.Retrieves(_XEventArgs, entity);
        if (result.DATA_STATUS_CODE != "Verified") result.ROLE_CODE = ustr_roleCode;
        ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + result.DATA_STATUS_CODE);
        foreach (LogisticException ex in result.Exceptions)
        {
            ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
        }
        ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + result.Exceptions.Count);
        ZZTrace.Debug(ZFILE_NAME, result.LOGON_ID);

                // Both branches apply one rule: only a "Verified" result replaces the view entity
                // and copies ZZEventStatus and ZZEventStage into the view codes. Otherwise the
                // view keeps its earlier entity.
                if (cDefined_Code == "LOOKUP")
                {
                    if (result.DATA_STATUS_CODE == "Verified")
                    {
                        _UID02603DV.Entity = result;
                        _UID02603DV.ZZVIEW_STATUS_CODE = _UID02603DV.ZZEventStatus;
                        _UID02603DV.ZZVIEW_STAGEU_CODE = _UID02603DV.ZZEventStage;
                    }
                }
                else
                {
                    if (result.DATA_STATUS_CODE == "Verified")
                    {
                        _UID02603DV.Entity = result;
                        _UID02603DV.ZZVIEW_STATUS_CODE = _UID02603DV.ZZEventStatus;
                        _UID02603DV.ZZVIEW_STAGEU_CODE = _UID02603DV.ZZEventStage;
                    }
                }
        // Assigned whether or not the result was verified, so a failed lookup still reports its
        // exceptions.
        _UID02603DV.Exceptions = result.Exceptions;
        }
        /// <summary>
        /// An empty exception list is the success test. Only then is Trans committed and the
        /// default entity copied to the view.
        /// </summary>
        public override void OnDefault()
        {
            UID02603DE e = _UID02603DM.Default(_UID02603DV.Entity);
            if (e.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02603DV.Entity = e;
                _UID02603DV.ZZVIEW_STATUS_CODE = _UID02603DV.ZZEventStatus;
                _UID02603DV.ZZVIEW_STAGEU_CODE = _UID02603DV.ZZEventStage;
            }
            _UID02603DV.Exceptions = e.Exceptions;
        }
        /// <summary>
        /// Uses the same commit rule as OnDefault, with traces of the status and of every exception
        /// before the check.
        /// </summary>
        public override void OnUpdate()
        {
            UID02603DE result = _UID02603DM.Update(_UID02603DV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + result.DATA_STATUS_CODE);
            foreach (LogisticException ex in result.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + result.Exceptions.Count);
            if (result.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02603DV.Entity = result;

                _UID02603DV.ZZVIEW_STATUS_CODE = _UID02603DV.ZZEventStatus;
                _UID02603DV.ZZVIEW_STAGEU_CODE = _UID02603DV.ZZEventStage;
            }
            _UID02603DV.Exceptions = result.Exceptions;
        }
        /// <summary>
        /// Follows the same steps as OnUpdate but calls the model's AddNew.
        /// </summary>
        public override void OnAddNew()
        {
            UID02603DE result = _UID02603DM.AddNew(_UID02603DV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + result.DATA_STATUS_CODE);
            foreach (LogisticException ex in result.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + result.Exceptions.Count);
            if (result.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02603DV.Entity = result;

                _UID02603DV.ZZVIEW_STATUS_CODE = _UID02603DV.ZZEventStatus;
                _UID02603DV.ZZVIEW_STAGEU_CODE = _UID02603DV.ZZEventStage;
            }
            _UID02603DV.Exceptions = result.Exceptions;
        }

        /// <summary>
        /// After a delete with no exceptions, commits and then reloads through OnRetrieve("NEXT").
        /// That code matches none of the named branches and goes straight to retrieval. The
        /// delete's exception list then replaces the list the reload assigned.
        /// </summary>
        public override void OnDelete()
        {
            UID02603DE result = _UID02603DM.Delete(_UID02603DV.Entity);
            if (result.Exceptions.Count == 0)
            {
                Trans.Commit();
                OnRetrieve("NEXT");

                _UID02603DV.ZZVIEW_STATUS_CODE = _UID02603DV.ZZEventStatus;
                _UID02603DV.ZZVIEW_STAGEU_CODE = _UID02603DV.ZZEventStage;
            }
            _UID02603DV.Exceptions = result.Exceptions;
        }

        /// <summary>
        /// Fills the shared event arguments with the action, the defined code, the view's current
        /// status and the sender "UID02603D" before calling UserDefine. The view entity is replaced
        /// only when no exceptions come back.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02603DV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02603D";

            UID02603DE result = _UID02603DM.UserDefine(_XEventArgs, _UID02603DV.Entity);

            if (result.Exceptions.Count == 0)
            {
                _UID02603DV.Entity = result;
                _UID02603DV.ZZVIEW_STATUS_CODE = _UID02603DV.ZZEventStatus;
                _UID02603DV.ZZVIEW_STAGEU_CODE = _UID02603DV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02603DV.Exceptions = result.Exceptions;
        }

        public override void Process()
        {
            try
            {
                // A new writable StreamContext for each Process call is given to the model before
                // Initialize, so model work and the handlers' Trans.Commit share one transaction.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;
                _UID02603DM.Trans = Trans;
                _UID02603DM.ZZLiveBlock = _UID02603DV.ZZLiveBlock;
                _UID02603DM.Initialize();
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException ex)
            {
                // A LogisticException goes to the view unchanged, and a failed rollback is logged.
                _UID02603DV.Exceptions.Add(ex);
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    Trans.RollBack();
                }
                catch (Exception ex1)
                {
                    ZZTrace.Error(ZFILE_NAME, ex1);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped in a LogisticException with sender "UID02603D"
                // and its message, and any failure during rollback is ignored.
                _UID02603DV.Exceptions.Add(new LogisticException("UID02603D", ex.Message, ""));
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    Trans.RollBack();
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Runs after success and after either catch.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        public override void OnInit(HttpContext objHttpContext)
        {

            // Initialises the view first because DbName, the event arguments, the view status and
            // the logon id are all copied from it.
            _UID02603DV.OnInit(objHttpContext);

            DbName = _UID02603DV.DbName;
            ZZEventArgs = _UID02603DV.ZZEventArgs;
            ZZVIEW_STATUS_CODE = _UID02603DV.ZZVIEW_STATUS_CODE;

            _UID02603DM.ZZLOGON_ID = _UID02603DV.ZZLOGON_ID;

            _UID02603DV.setValue();
        }

        public override void Render(HtmlTextWriter objTextWriter)
        {
            // Calls getValue before Render so that the view draws from its current values.
            _UID02603DV.getValue();
            _UID02603DV.Render(objTextWriter);
        }
    }
}
