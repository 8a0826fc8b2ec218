/*
 * Builds, fills and renders a web screen for ZNUSERTM records: a form of logon, name, date,
 * company, department, role and access-code fields, plus a paged grid and a column lookup. OnInit
 * must run first. It reads request status, resolves the session's logon id and language, creates
 * the shared StreamContext, lays every control onto an XForm, and registers the form, lookup and
 * grid with one Window. setValue copies control text into the entity, and getValue copies the
 * entity back into the controls. Render then builds the toolbar, writes the view status back,
 * applies the role and lookup filters to the grid, runs it and writes the window's HTML.
 */
using System;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Dot.StreamObject;
namespace Ixlelin.UserPanel {
#region Class UID02603DV

   	/// <summary>
   	/// System Role
   	/// </summary>
public class UID02603DV {
#region UID02603DV	
	/// <summary>
	/// Used as the source tag for the ZZTrace.Debug and ZZTrace.Error calls in OnInit and Render.
	/// </summary>
	private const string ZFILE_NAME = "UID02603DV";
	/// <summary>
	/// Handed to the grid panel's ZZMUKI_EDITION in OnInit; nothing else in the class reads it.
	/// </summary>
	private const string IXLELIN_EDITION = "MIN";
	/// <summary>
	/// Created in OnInit and stays null until then. Every fixed field, custom field, authorised
	/// caption and dependency is added to it before it goes to oWindow.
	/// </summary>
	private XForm oXForm;
	/// <summary>
	/// Created in OnInit from DbName and handed to every helper that takes a Trans. Render also
	/// passes it on, so calling Render before OnInit hands those helpers null.
	/// </summary>
	private StreamContext Trans;	
	/// <summary>
	/// Replaced in OnInit by the panels that dbTab builds for this screen. Render reads and writes
	/// values in it keyed by screen code and name, including the UID02603A/XROLE_CODE value that
	/// filters the grid.
	/// </summary>
	private WebPanels objWebPanels = new WebPanels();
	private XEventArgs objXEventArgs = new XEventArgs();
	private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
	/// <summary>
	/// Holds the request's status values. OnInit reads the event and view entries from it, and
	/// Render writes the view status and stage back into it before giving the whole object to the
	/// window.
	/// </summary>
	private XStatus _STATUS_DATA = new XStatus();
	/// <summary>
	/// The lookup's Text is the search text, exposed as ZZLookup. It is combined in Render with the
	/// column choice held in _WebOption.Text, which is exposed as ZZWebOption.
	/// </summary>
	private WebLookup _WebLookup = new WebLookup();
	private WebOption _WebOption = new WebOption(); 
	private Window oWindow = new Window();
	private WebBTNS objWebBTNS = new WebBTNS();
	/// <summary>
	/// The paged grid. It is configured in OnInit and then filtered and processed in Render.
	/// </summary>
	private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
	
	/// <summary>
	/// Render assigns this list to oWindow.Exceptions just before the window renders.
	/// </summary>
	public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();
	
	/// <summary>
	/// These captions show security codes, the security right, the stage and add/change audit
	/// values. getValue and Render set their Text, but they join the form only when the logon has
	/// the SECURITY_CODE access right.
	/// </summary>
	WebCaption objZNUSERTM_USECURITY_CODE1 = new WebCaption();
	WebCaption objZNUSERTM_USECURITY_CODE2 = new WebCaption();
	WebCaption objZNUSERTM_USECURITY_CODE3 = new WebCaption();
	WebCaption objZNUSERTM_USECURITY_CODE4 = new WebCaption();
	WebCaption objZNUSERTM_USECURITY_CODE5 = new WebCaption();
	WebCaption objZNUSERTM_USECURITY_CODE6 = new WebCaption();
	WebCaption objZNUSERTM_UZADD_DATE = new WebCaption();
	WebCaption objZNUSERTM_UZADD_USER = new WebCaption();
	WebCaption objZNUSERTM_UZCHG_DATE = new WebCaption();
	WebCaption objZNUSERTM_UZCHG_USER = new WebCaption();
	WebCaption objZNUSERTM_USECURITY_RIGHT = new WebCaption();
	WebCaption objZNUSERTM_USTAGE_CODE = new WebCaption();
	/// <summary>
	/// Only reached through the ATVT_CODE property.
	/// </summary>
	private string _ATVT_CODE = "";
	private string UID_CODE = "UID02603D";
	private string _DbName = "";
	/// <summary>
	/// Starts as "NONE" and is only reached through its property. Render takes its status from
	/// Entity.DATA_STATUS_CODE instead.
	/// </summary>
	private string _DATA_STATUS_CODE = "NONE";
	private string _LOGON_LANG = "";
	private string _ZZLiveBlock = "";
	private string _ZZEventOpts = "";
	private string _ZZVIEW_STATUS_CODE = "";
	private string _ZZVIEW_STAGEU_CODE = "";
	private string _ZZEventStatus = "";
	private string _ZZEventStage = "";
	private string _ZZEventArgs = "";
	private string _ZZLOGON_ID = "";
	private XConvert _Convert = new XConvert();
	private ZZCaptions _Captions = new ZZCaptions();
	/// <summary>
	/// The record being shown. setValue and getValue move data between it and the controls, and
	/// Render reads its DATA_STATUS_CODE and PK_DATA.
	/// </summary>
	private UID02603DE _UID02603DEntity = new UID02603DE();	
	
	/// <summary>
	/// These are the editable fields. OnInit sets their name, size, caption and index, and setValue
	/// and getValue read and write their Text.
	/// </summary>
	WebTextBox objZNUSERTM_LOGON_ID = new WebTextBox();
	WebTextBox objZNUSERTM_USER_NAME01 = new WebTextBox();
	WebTextBox objZNUSERTM_ALIAS_NAME = new WebTextBox();
	WebDateBox objZNUSERTM_ACTIVE_FM = new WebDateBox();
	WebDateBox objZNUSERTM_ACTIVE_TO = new WebDateBox();
	WebTextBox objZNUSERTM_COMP_CODE = new WebTextBox();
	/// <summary>
	/// Attached as the COMP_CODE field's Browser in OnInit; ROLE_CODEBrw is used the same way for
	/// ROLE_CODE.
	/// </summary>
	WebBrowser objZNUSERTM_COMP_CODEBrw = new WebBrowser();
	WebTextBox objZNUSERTM_DEPT_CODE = new WebTextBox();
	WebTextBox objZNUSERTM_LICGP_CODE = new WebTextBox();
	WebTextBox objZNUSERTM_ROLE_CODE = new WebTextBox();
	WebBrowser objZNUSERTM_ROLE_CODEBrw = new WebBrowser();
	WebTextBox objZNUSERTM_ACCESS_CODE1 = new WebTextBox();
	WebTextBox objZNUSERTM_ACCESS_CODE2 = new WebTextBox();
	WebTextBox objZNUSERTM_ACCESS_CODE3 = new WebTextBox();
	WebTextBox objZNUSERTM_ACCESS_CODE4 = new WebTextBox();
	WebTextBox objZNUSERTM_ACCESS_CODE5 = new WebTextBox();
	WebTextBox objZNUSERTM_ACCESS_CODE6 = new WebTextBox();
	WebCheckBox objZNUSERTM_ACTIVE_BIT = new WebCheckBox();
	/// <summary>
	/// A hidden field registered with Index 102002, between LOGON_ID (102000) and USER_NAME01
	/// (103000).
	/// </summary>
	WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
	/// <summary>
	/// Always added as an authorised caption, and its Text is fixed to the screen code "UID02603D".
	/// </summary>
	WebCaption objZNUSERTM_XUID_CODE = new WebCaption();
	/// <summary>
	/// Collects one control per custom field row created in OnInit. The same controls are also
	/// added to oXForm.
	/// </summary>
	private System.Collections.Generic.List<AComponent> _ZZCDFElect = new System.Collections.Generic.List<AComponent>();
	
	#endregion
	
	#region Setting Business	
	 
    /// <summary>
    /// Copies each editable control's Text into the entity through _Convert, so it must run after
    /// the controls hold the posted values. Only editable fields are read; the captions that
    /// getValue fills are never copied back.
    /// </summary>
    public void setValue()
    {       
        _UID02603DEntity.LOGON_ID = _Convert.ToString(objZNUSERTM_LOGON_ID.Text);
        // On a first request, where IsPostBack is empty in the status data, a non-empty
        // lnk_ZNUSERTM_LOGON_ID request value replaces the logon id just read from the text box.
        // On postbacks the text box value stands.
        if( _STATUS_DATA["IsPostBack"] =="" ) 		    
		{
			if(  ZZGeneral.XRequest("lnk_ZNUSERTM_LOGON_ID")!= "") 
			 _UID02603DEntity.LOGON_ID = ZZGeneral.XRequest("lnk_ZNUSERTM_LOGON_ID");
		}  
        _UID02603DEntity.USER_NAME01 = _Convert.ToString(objZNUSERTM_USER_NAME01.Text);
        _UID02603DEntity.ALIAS_NAME = _Convert.ToString(objZNUSERTM_ALIAS_NAME.Text);
        // The two dates go through ToDateTime and ACTIVE_BIT through ToBoolean, so whatever
        // XConvert does with blank or unparseable text decides the stored value.
        _UID02603DEntity.ACTIVE_FM = _Convert.ToDateTime(objZNUSERTM_ACTIVE_FM.Text);
        _UID02603DEntity.ACTIVE_TO = _Convert.ToDateTime(objZNUSERTM_ACTIVE_TO.Text);
        _UID02603DEntity.COMP_CODE = _Convert.ToString(objZNUSERTM_COMP_CODE.Text);
        _UID02603DEntity.DEPT_CODE = _Convert.ToString(objZNUSERTM_DEPT_CODE.Text);
        _UID02603DEntity.LICGP_CODE = _Convert.ToString(objZNUSERTM_LICGP_CODE.Text);
        _UID02603DEntity.ROLE_CODE = _Convert.ToString(objZNUSERTM_ROLE_CODE.Text);
        _UID02603DEntity.ACCESS_CODE1 = _Convert.ToString(objZNUSERTM_ACCESS_CODE1.Text);
        _UID02603DEntity.ACCESS_CODE2 = _Convert.ToString(objZNUSERTM_ACCESS_CODE2.Text);
        _UID02603DEntity.ACCESS_CODE3 = _Convert.ToString(objZNUSERTM_ACCESS_CODE3.Text);
        _UID02603DEntity.ACCESS_CODE4 = _Convert.ToString(objZNUSERTM_ACCESS_CODE4.Text);
        _UID02603DEntity.ACCESS_CODE5 = _Convert.ToString(objZNUSERTM_ACCESS_CODE5.Text);
        _UID02603DEntity.ACCESS_CODE6 = _Convert.ToString(objZNUSERTM_ACCESS_CODE6.Text);
        _UID02603DEntity.ACTIVE_BIT = _Convert.ToBoolean(objZNUSERTM_ACTIVE_BIT.Text);
    }
    
    /// <summary>
    /// The reverse of setValue: each editable control gets the entity value as text through
    /// _Convert. It also fills the security, right and audit captions that setValue never reads
    /// back, which makes them display-only.
    /// </summary>
    public void getValue()
    {        
        objZNUSERTM_LOGON_ID.Text =_Convert.ToString(_UID02603DEntity.LOGON_ID);
        objZNUSERTM_USER_NAME01.Text =_Convert.ToString(_UID02603DEntity.USER_NAME01);
        objZNUSERTM_ALIAS_NAME.Text =_Convert.ToString(_UID02603DEntity.ALIAS_NAME);
        objZNUSERTM_ACTIVE_FM.Text =_Convert.ToString(_UID02603DEntity.ACTIVE_FM);
        objZNUSERTM_ACTIVE_TO.Text =_Convert.ToString(_UID02603DEntity.ACTIVE_TO);
        objZNUSERTM_COMP_CODE.Text =_Convert.ToString(_UID02603DEntity.COMP_CODE);
        objZNUSERTM_DEPT_CODE.Text =_Convert.ToString(_UID02603DEntity.DEPT_CODE);
        objZNUSERTM_LICGP_CODE.Text =_Convert.ToString(_UID02603DEntity.LICGP_CODE);
        objZNUSERTM_ROLE_CODE.Text =_Convert.ToString(_UID02603DEntity.ROLE_CODE);
        objZNUSERTM_ACCESS_CODE1.Text =_Convert.ToString(_UID02603DEntity.ACCESS_CODE1);
        objZNUSERTM_ACCESS_CODE2.Text =_Convert.ToString(_UID02603DEntity.ACCESS_CODE2);
        objZNUSERTM_ACCESS_CODE3.Text =_Convert.ToString(_UID02603DEntity.ACCESS_CODE3);
        objZNUSERTM_ACCESS_CODE4.Text =_Convert.ToString(_UID02603DEntity.ACCESS_CODE4);
        objZNUSERTM_ACCESS_CODE5.Text =_Convert.ToString(_UID02603DEntity.ACCESS_CODE5);
        objZNUSERTM_ACCESS_CODE6.Text =_Convert.ToString(_UID02603DEntity.ACCESS_CODE6);
        objZNUSERTM_ACTIVE_BIT.Text =_Convert.ToString(_UID02603DEntity.ACTIVE_BIT);
        // The security and audit captions are assigned straight from the entity rather than
        // through _Convert. USECURITY_RIGHT is turned into text with ToString().
        objZNUSERTM_USECURITY_CODE1.Text = _UID02603DEntity.USECURITY_CODE1; 
        objZNUSERTM_USECURITY_CODE2.Text = _UID02603DEntity.USECURITY_CODE2; 
        objZNUSERTM_USECURITY_CODE3.Text = _UID02603DEntity.USECURITY_CODE3; 
        objZNUSERTM_USECURITY_CODE4.Text = _UID02603DEntity.USECURITY_CODE4; 
        objZNUSERTM_USECURITY_CODE5.Text = _UID02603DEntity.USECURITY_CODE5; 
        objZNUSERTM_USECURITY_CODE6.Text = _UID02603DEntity.USECURITY_CODE6; 
        objZNUSERTM_USECURITY_RIGHT.Text = _UID02603DEntity.USECURITY_RIGHT.ToString(); 
        objZNUSERTM_UZADD_DATE.Text = _UID02603DEntity.UZADD_DATE; 
        objZNUSERTM_UZADD_USER.Text = _UID02603DEntity.UZADD_USER; 
        objZNUSERTM_UZCHG_DATE.Text = _UID02603DEntity.UZCHG_DATE; 
        objZNUSERTM_UZCHG_USER.Text = _UID02603DEntity.UZCHG_USER;	
	
    }
	/// <summary>
	/// Order matters here. DbName comes before the StreamContext, and the StreamContext comes
	/// before any helper receives Trans. Captions are loaded before the first Caption call. All
	/// controls and dependencies are added to oXForm before it joins the window, and oWindow.OnInit
	/// runs last.
	/// </summary>
	public void OnInit(HttpContext objHttpContext) {
        // The database name comes from ZZGeneral, and every later helper gets either it or the
        // Trans built from it.
        UID_CODE = "UID02603D"; DbName = ZZGeneral.DbName();

		// The status object is initialised from the HTTP context before anything reads it. The
		// screen code and grid query code are then stamped into it.
		_STATUS_DATA.OnInit(objHttpContext);
		_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
		_STATUS_DATA["ZZUSQL_CODE"] = "QID02603D";	
		// Copies the event and view entries out of the status data into the properties. Render
		// later writes the two view entries back.
		ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
		ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
		LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
		ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
		ZZEventStage = _STATUS_DATA["ZZEventStage"];
		ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
		ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
		ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];		
        Trans = new StreamContext(DbName);
		// Trace line that records the live block key for this request.
		ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
		// The live-session manager is a shared instance obtained through getInstance. Indexing it
		// by ZZLiveBlock gives the current session's values, such as LOGON_ID.
		XLiveManagement trxlive = XLiveManagement.getInstance();
		trxlive.DbName = DbName;
		ZZLOGON_ID = trxlive[ZZLiveBlock].getValue("LOGON_ID");		
 		// A language already present in the status data wins. The session's LOGON_LANG is used
 		// only when the status entry is empty.
 		if (LOGON_LANG == "") LOGON_LANG = trxlive[ZZLiveBlock].getValue("LOGON_LANG");
        _Convert.ZZLiveBlock = ZZLiveBlock;
        _Convert.Trans = Trans;
        // Replaces the ZZCaptions created by the field initialiser. LoadCaption must run before
        // the first Caption call that follows.
        _Captions = new ZZCaptions();
        _Captions.DbName = DbName;
		_DocsPermission.Trans = this.Trans;		
		// dbTab creates the tab panels for UID02603D, and those panels become objWebPanels and are
		// added to the window.
		dbTab ctrTab = new dbTab();
		ctrTab.UID_CODE = "UID02603D";
		ctrTab.Trans = Trans;
		ctrTab.Create();
		objWebPanels = ctrTab.Panels;
		oWindow.AddPanels(objWebPanels);
		oWindow.Trans = Trans;
		oWindow.ZZLiveBlock = ZZLiveBlock;
		oWindow.LOGON_LANG = LOGON_LANG;		

		// Reads ZZLOOKUP_ANY_COLUMN, called with "YES" as the second argument. When it is true, an
		// "any column" entry is added first and the option control's STATUS_CODE and
		// VIEW_STAGEU_CODE become HIDDEN instead of VIEW.
		ZZSetting trxsetting = new ZZSetting();
		trxsetting.Trans = Trans; 
		
		_Captions.LoadCaption();		
		_WebOption.Name = "Txt_Quick_Field";
		_WebOption.STATUS_CODE = "VIEW";
		_WebOption.VIEW_STATUS_CODE = "VIEW";
		bool bln_LookupAnyColumn = trxsetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
		if( bln_LookupAnyColumn == true )
		{
			_WebOption.Add("ZZLOOKUP_ANY_COLUMN",_Captions.Caption("UID02603D","lbl_ZZLOOKUP_ANY_COLUMN"));
			_WebOption.STATUS_CODE = "HIDDEN";
			_WebOption.VIEW_STAGEU_CODE="HIDDEN";
		}
		// Adds one searchable column per entry, keyed as table.column with its caption. Render's
		// lookup_where list names the same 13 columns, so the two must be changed together.
		_WebOption.Add("ZNUSERTM.LOGON_ID", _Captions.Caption("UID02603D", "lbl_LOGON_ID"));
		_WebOption.Add("ZNUSERTM.USER_NAME01", _Captions.Caption("UID02603D", "lbl_USER_NAME01"));
		_WebOption.Add("ZNUSERTM.ALIAS_NAME", _Captions.Caption("UID02603D", "lbl_ALIAS_NAME"));
		_WebOption.Add("ZNUSERTM.COMP_CODE", _Captions.Caption("UID02603D", "lbl_COMP_CODE"));
		_WebOption.Add("ZNUSERTM.DEPT_CODE", _Captions.Caption("UID02603D", "lbl_DEPT_CODE"));
		_WebOption.Add("ZNUSERTM.LICGP_CODE", _Captions.Caption("UID02603D", "lbl_LICGP_CODE"));
		_WebOption.Add("ZNUSERTM.ROLE_CODE", _Captions.Caption("UID02603D", "lbl_ROLE_CODE"));
		_WebOption.Add("ZNUSERTM.ACCESS_CODE1", _Captions.Caption("UID02603D", "lbl_ACCESS_CODE1"));
		_WebOption.Add("ZNUSERTM.ACCESS_CODE2", _Captions.Caption("UID02603D", "lbl_ACCESS_CODE2"));
		_WebOption.Add("ZNUSERTM.ACCESS_CODE3", _Captions.Caption("UID02603D", "lbl_ACCESS_CODE3"));
		_WebOption.Add("ZNUSERTM.ACCESS_CODE4", _Captions.Caption("UID02603D", "lbl_ACCESS_CODE4"));
		_WebOption.Add("ZNUSERTM.ACCESS_CODE5", _Captions.Caption("UID02603D", "lbl_ACCESS_CODE5"));
		_WebOption.Add("ZNUSERTM.ACCESS_CODE6", _Captions.Caption("UID02603D", "lbl_ACCESS_CODE6"));
		// The lookup uses query code QDD02603D and the option list built above, and is registered
		// on the window.
		_WebLookup.UGET_CODE ="QDD02603D";
		_WebLookup.Trans =Trans;
		_WebLookup.DbName =DbName;		
		_WebLookup.XWebOption = _WebOption;															
		oWindow.AddLookUp(_WebLookup);		
		
		XOption options = new XOption();
		options.UID_CODE = UID_CODE;
		options.Trans = Trans;
		
		// The dependency and custom-field helpers are only configured here. trxZZCDF.Process runs
		// after the fixed fields are added, and trxXDep.Process runs just before the form joins
		// the window.
		XDepend trxXDep = new XDepend();
		trxXDep.UID_CODE = UID_CODE;
		trxXDep.Trans = Trans;
		ZZCDF trxZZCDF = new ZZCDF();
		trxZZCDF.UID_CODE = UID_CODE;
		trxZZCDF.Trans = Trans;
		oXForm = new XForm();
		oXForm.UID_CODE = UID_CODE;
		oXForm.DbName = DbName;
			
		// Every fixed-field block follows this pattern. Index rises by 1000 per field, from 102000
		// for LOGON_ID to 117000 for ACTIVE_BIT. LOGON_ID, USER_NAME01, the two dates and
		// ROLE_CODE leave STATUS_CODE empty, while the other fields use "UPDATE".
		objZNUSERTM_LOGON_ID.Name = "Txt_ZNUSERTM_LOGON_ID";
		objZNUSERTM_LOGON_ID.OnBlurEvents = "";
		objZNUSERTM_LOGON_ID.Length = 10;
		objZNUSERTM_LOGON_ID.Height = 0;
		objZNUSERTM_LOGON_ID.Decimal_Point = 0;
		objZNUSERTM_LOGON_ID.STATUS_CODE = "";
		objZNUSERTM_LOGON_ID.Compulsory = false;
		objZNUSERTM_LOGON_ID.Caption = _Captions.Caption(UID_CODE,"lbl_LOGON_ID");
		objZNUSERTM_LOGON_ID.COLSPAN = 1;
		objZNUSERTM_LOGON_ID.ROWSPAN = 1;
		objZNUSERTM_LOGON_ID.Index = 102000;
		objZNUSERTM_LOGON_ID.NEW_LINE = true;
		objZNUSERTM_LOGON_ID.NEW_CELL = true;
		objZNUSERTM_LOGON_ID.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_LOGON_ID);		
			
		objZNUSERTM_USER_NAME01.Name = "Txt_ZNUSERTM_USER_NAME01";
		objZNUSERTM_USER_NAME01.OnBlurEvents = "";
		objZNUSERTM_USER_NAME01.Length = 30;
		objZNUSERTM_USER_NAME01.Height = 0;
		objZNUSERTM_USER_NAME01.Decimal_Point = 0;
		objZNUSERTM_USER_NAME01.STATUS_CODE = "";
		objZNUSERTM_USER_NAME01.Compulsory = false;
		objZNUSERTM_USER_NAME01.Caption = _Captions.Caption(UID_CODE,"lbl_USER_NAME01");
		// USER_NAME01 is the only fixed field with COLSPAN above 1.
		objZNUSERTM_USER_NAME01.COLSPAN = 4;
		objZNUSERTM_USER_NAME01.ROWSPAN = 1;
		objZNUSERTM_USER_NAME01.Index = 103000;
		objZNUSERTM_USER_NAME01.NEW_LINE = true;
		objZNUSERTM_USER_NAME01.NEW_CELL = true;
		objZNUSERTM_USER_NAME01.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_USER_NAME01);		
			
		objZNUSERTM_ALIAS_NAME.Name = "Txt_ZNUSERTM_ALIAS_NAME";
		objZNUSERTM_ALIAS_NAME.OnBlurEvents = "";
		objZNUSERTM_ALIAS_NAME.Length = 10;
		objZNUSERTM_ALIAS_NAME.Height = 0;
		objZNUSERTM_ALIAS_NAME.Decimal_Point = 0;
		objZNUSERTM_ALIAS_NAME.STATUS_CODE = "UPDATE";
		objZNUSERTM_ALIAS_NAME.Compulsory = false;
		objZNUSERTM_ALIAS_NAME.Caption = _Captions.Caption(UID_CODE,"lbl_ALIAS_NAME");
		objZNUSERTM_ALIAS_NAME.COLSPAN = 1;
		objZNUSERTM_ALIAS_NAME.ROWSPAN = 1;
		objZNUSERTM_ALIAS_NAME.Index = 104000;
		objZNUSERTM_ALIAS_NAME.NEW_LINE = true;
		objZNUSERTM_ALIAS_NAME.NEW_CELL = true;
		objZNUSERTM_ALIAS_NAME.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_ALIAS_NAME);		
			
		objZNUSERTM_ACTIVE_FM.Name = "Txt_ZNUSERTM_ACTIVE_FM";
		objZNUSERTM_ACTIVE_FM.OnBlurEvents = "";
		objZNUSERTM_ACTIVE_FM.Length = 0;
		objZNUSERTM_ACTIVE_FM.Height = 0;
		objZNUSERTM_ACTIVE_FM.Decimal_Point = 0;
		objZNUSERTM_ACTIVE_FM.STATUS_CODE = "";
		objZNUSERTM_ACTIVE_FM.Compulsory = false;
		objZNUSERTM_ACTIVE_FM.Caption = _Captions.Caption(UID_CODE,"lbl_ACTIVE_FM");
		objZNUSERTM_ACTIVE_FM.COLSPAN = 1;
		objZNUSERTM_ACTIVE_FM.ROWSPAN = 1;
		objZNUSERTM_ACTIVE_FM.Index = 105000;
		objZNUSERTM_ACTIVE_FM.NEW_LINE = true;
		objZNUSERTM_ACTIVE_FM.NEW_CELL = true;
		objZNUSERTM_ACTIVE_FM.LINE_REVEAL = false;
		// The date boxes also get a Title, looked up by the single-argument Caption overload with
		// no screen code.
		objZNUSERTM_ACTIVE_FM.Title = _Captions.Caption("lbl_Date_Column_Title");
		oXForm.AddObject(objZNUSERTM_ACTIVE_FM);		
			
		objZNUSERTM_ACTIVE_TO.Name = "Txt_ZNUSERTM_ACTIVE_TO";
		objZNUSERTM_ACTIVE_TO.OnBlurEvents = "";
		objZNUSERTM_ACTIVE_TO.Length = 0;
		objZNUSERTM_ACTIVE_TO.Height = 0;
		objZNUSERTM_ACTIVE_TO.Decimal_Point = 0;
		objZNUSERTM_ACTIVE_TO.STATUS_CODE = "";
		objZNUSERTM_ACTIVE_TO.Compulsory = false;
		objZNUSERTM_ACTIVE_TO.Caption = _Captions.Caption(UID_CODE,"lbl_ACTIVE_TO");
		objZNUSERTM_ACTIVE_TO.COLSPAN = 1;
		objZNUSERTM_ACTIVE_TO.ROWSPAN = 1;
		objZNUSERTM_ACTIVE_TO.Index = 106000;
		// ACTIVE_TO, DEPT_CODE, ROLE_CODE and ACCESS_CODE2, 4 and 6 set NEW_LINE to false. Every
		// other fixed field sets it to true.
		objZNUSERTM_ACTIVE_TO.NEW_LINE = false;
		objZNUSERTM_ACTIVE_TO.NEW_CELL = true;
		objZNUSERTM_ACTIVE_TO.LINE_REVEAL = false;
		objZNUSERTM_ACTIVE_TO.Title = _Captions.Caption("lbl_Date_Column_Title");
		oXForm.AddObject(objZNUSERTM_ACTIVE_TO);		
			
		objZNUSERTM_COMP_CODE.Name = "Txt_ZNUSERTM_COMP_CODE";
		objZNUSERTM_COMP_CODE.OnBlurEvents = "";
		objZNUSERTM_COMP_CODE.Length = 8;
		objZNUSERTM_COMP_CODE.Height = 0;
		objZNUSERTM_COMP_CODE.Decimal_Point = 0;
		objZNUSERTM_COMP_CODE.STATUS_CODE = "UPDATE";
		objZNUSERTM_COMP_CODE.Compulsory = false;
		objZNUSERTM_COMP_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_COMP_CODE");
		objZNUSERTM_COMP_CODE.COLSPAN = 1;
		objZNUSERTM_COMP_CODE.ROWSPAN = 1;
		objZNUSERTM_COMP_CODE.Index = 107000;
		objZNUSERTM_COMP_CODE.NEW_LINE = true;
		objZNUSERTM_COMP_CODE.NEW_CELL = true;
		objZNUSERTM_COMP_CODE.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_COMP_CODE);			
		// The browser link, its settings and the RefreshData blur script are assigned after
		// AddObject. The blur script replaces the empty OnBlurEvents set above and names the same
		// code and control as the browser.
		objZNUSERTM_COMP_CODE.Browser = objZNUSERTM_COMP_CODEBrw;
		objZNUSERTM_COMP_CODEBrw.UGET_CODE = "COMP_CODE";
		objZNUSERTM_COMP_CODEBrw.Data_Viewer = "";
		objZNUSERTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
		objZNUSERTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_ZNUSERTM_COMP_CODE');";
		objZNUSERTM_COMP_CODE.UGET_CODE = "COMP_CODE";
		objZNUSERTM_DEPT_CODE.Name = "Txt_ZNUSERTM_DEPT_CODE";
		objZNUSERTM_DEPT_CODE.OnBlurEvents = "";
		objZNUSERTM_DEPT_CODE.Length = 8;
		objZNUSERTM_DEPT_CODE.Height = 0;
		objZNUSERTM_DEPT_CODE.Decimal_Point = 0;
		objZNUSERTM_DEPT_CODE.STATUS_CODE = "UPDATE";
		objZNUSERTM_DEPT_CODE.Compulsory = false;
		objZNUSERTM_DEPT_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_DEPT_CODE");
		objZNUSERTM_DEPT_CODE.COLSPAN = 1;
		objZNUSERTM_DEPT_CODE.ROWSPAN = 1;
		objZNUSERTM_DEPT_CODE.Index = 108000;
		objZNUSERTM_DEPT_CODE.NEW_LINE = false;
		objZNUSERTM_DEPT_CODE.NEW_CELL = true;
		objZNUSERTM_DEPT_CODE.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_DEPT_CODE);		
			
		objZNUSERTM_LICGP_CODE.Name = "Txt_ZNUSERTM_LICGP_CODE";
		objZNUSERTM_LICGP_CODE.OnBlurEvents = "";
		objZNUSERTM_LICGP_CODE.Length = 8;
		objZNUSERTM_LICGP_CODE.Height = 0;
		objZNUSERTM_LICGP_CODE.Decimal_Point = 0;
		objZNUSERTM_LICGP_CODE.STATUS_CODE = "UPDATE";
		objZNUSERTM_LICGP_CODE.Compulsory = false;
		objZNUSERTM_LICGP_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_LICGP_CODE");
		objZNUSERTM_LICGP_CODE.COLSPAN = 1;
		objZNUSERTM_LICGP_CODE.ROWSPAN = 1;
		objZNUSERTM_LICGP_CODE.Index = 109000;
		objZNUSERTM_LICGP_CODE.NEW_LINE = true;
		objZNUSERTM_LICGP_CODE.NEW_CELL = true;
		objZNUSERTM_LICGP_CODE.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_LICGP_CODE);		
			
		objZNUSERTM_ROLE_CODE.Name = "Txt_ZNUSERTM_ROLE_CODE";
		objZNUSERTM_ROLE_CODE.OnBlurEvents = "";
		objZNUSERTM_ROLE_CODE.Length = 8;
		objZNUSERTM_ROLE_CODE.Height = 0;
		objZNUSERTM_ROLE_CODE.Decimal_Point = 0;
		objZNUSERTM_ROLE_CODE.STATUS_CODE = "";
		// ROLE_CODE is the only fixed field marked Compulsory. Its browser uses code BXD20016A,
		// with ACTIVE_FIELD set to ZNROLETM.ROLE_CODE.
		objZNUSERTM_ROLE_CODE.Compulsory = true;
		objZNUSERTM_ROLE_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_ROLE_CODE");
		objZNUSERTM_ROLE_CODE.COLSPAN = 1;
		objZNUSERTM_ROLE_CODE.ROWSPAN = 1;
		objZNUSERTM_ROLE_CODE.Index = 110000;
		objZNUSERTM_ROLE_CODE.NEW_LINE = false;
		objZNUSERTM_ROLE_CODE.NEW_CELL = true;
		objZNUSERTM_ROLE_CODE.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_ROLE_CODE);			
		objZNUSERTM_ROLE_CODE.Browser = objZNUSERTM_ROLE_CODEBrw;
		objZNUSERTM_ROLE_CODEBrw.UGET_CODE = "BXD20016A";
		objZNUSERTM_ROLE_CODEBrw.Data_Viewer = "";
		objZNUSERTM_ROLE_CODEBrw.ACTIVE_FIELD = "ZNROLETM.ROLE_CODE";
		objZNUSERTM_ROLE_CODE.OnBlurEvents = "RefreshData('BXD20016A','XREF','Txt_ZNUSERTM_ROLE_CODE');";
		objZNUSERTM_ROLE_CODE.UGET_CODE = "BXD20016A";
		objZNUSERTM_ACCESS_CODE1.Name = "Txt_ZNUSERTM_ACCESS_CODE1";
		objZNUSERTM_ACCESS_CODE1.OnBlurEvents = "";
		objZNUSERTM_ACCESS_CODE1.Length = 20;
		objZNUSERTM_ACCESS_CODE1.Height = 0;
		objZNUSERTM_ACCESS_CODE1.Decimal_Point = 0;
		objZNUSERTM_ACCESS_CODE1.STATUS_CODE = "UPDATE";
		objZNUSERTM_ACCESS_CODE1.Compulsory = false;
		objZNUSERTM_ACCESS_CODE1.Caption = _Captions.Caption(UID_CODE,"lbl_ACCESS_CODE1");
		objZNUSERTM_ACCESS_CODE1.COLSPAN = 1;
		objZNUSERTM_ACCESS_CODE1.ROWSPAN = 1;
		objZNUSERTM_ACCESS_CODE1.Index = 111000;
		objZNUSERTM_ACCESS_CODE1.NEW_LINE = true;
		objZNUSERTM_ACCESS_CODE1.NEW_CELL = true;
		objZNUSERTM_ACCESS_CODE1.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_ACCESS_CODE1);		
			
		objZNUSERTM_ACCESS_CODE2.Name = "Txt_ZNUSERTM_ACCESS_CODE2";
		objZNUSERTM_ACCESS_CODE2.OnBlurEvents = "";
		objZNUSERTM_ACCESS_CODE2.Length = 20;
		objZNUSERTM_ACCESS_CODE2.Height = 0;
		objZNUSERTM_ACCESS_CODE2.Decimal_Point = 0;
		objZNUSERTM_ACCESS_CODE2.STATUS_CODE = "UPDATE";
		objZNUSERTM_ACCESS_CODE2.Compulsory = false;
		objZNUSERTM_ACCESS_CODE2.Caption = _Captions.Caption(UID_CODE,"lbl_ACCESS_CODE2");
		objZNUSERTM_ACCESS_CODE2.COLSPAN = 1;
		objZNUSERTM_ACCESS_CODE2.ROWSPAN = 1;
		objZNUSERTM_ACCESS_CODE2.Index = 112000;
		objZNUSERTM_ACCESS_CODE2.NEW_LINE = false;
		objZNUSERTM_ACCESS_CODE2.NEW_CELL = true;
		objZNUSERTM_ACCESS_CODE2.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_ACCESS_CODE2);		
			
		objZNUSERTM_ACCESS_CODE3.Name = "Txt_ZNUSERTM_ACCESS_CODE3";
		objZNUSERTM_ACCESS_CODE3.OnBlurEvents = "";
		objZNUSERTM_ACCESS_CODE3.Length = 20;
		objZNUSERTM_ACCESS_CODE3.Height = 0;
		objZNUSERTM_ACCESS_CODE3.Decimal_Point = 0;
		objZNUSERTM_ACCESS_CODE3.STATUS_CODE = "UPDATE";
		objZNUSERTM_ACCESS_CODE3.Compulsory = false;
		objZNUSERTM_ACCESS_CODE3.Caption = _Captions.Caption(UID_CODE,"lbl_ACCESS_CODE3");
		objZNUSERTM_ACCESS_CODE3.COLSPAN = 1;
		objZNUSERTM_ACCESS_CODE3.ROWSPAN = 1;
		objZNUSERTM_ACCESS_CODE3.Index = 113000;
		objZNUSERTM_ACCESS_CODE3.NEW_LINE = true;
		objZNUSERTM_ACCESS_CODE3.NEW_CELL = true;
		objZNUSERTM_ACCESS_CODE3.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_ACCESS_CODE3);		
			
		objZNUSERTM_ACCESS_CODE4.Name = "Txt_ZNUSERTM_ACCESS_CODE4";
		objZNUSERTM_ACCESS_CODE4.OnBlurEvents = "";
		objZNUSERTM_ACCESS_CODE4.Length = 20;
		objZNUSERTM_ACCESS_CODE4.Height = 0;
		objZNUSERTM_ACCESS_CODE4.Decimal_Point = 0;
		objZNUSERTM_ACCESS_CODE4.STATUS_CODE = "UPDATE";
		objZNUSERTM_ACCESS_CODE4.Compulsory = false;
		objZNUSERTM_ACCESS_CODE4.Caption = _Captions.Caption(UID_CODE,"lbl_ACCESS_CODE4");
		objZNUSERTM_ACCESS_CODE4.COLSPAN = 1;
		objZNUSERTM_ACCESS_CODE4.ROWSPAN = 1;
		objZNUSERTM_ACCESS_CODE4.Index = 114000;
		objZNUSERTM_ACCESS_CODE4.NEW_LINE = false;
		objZNUSERTM_ACCESS_CODE4.NEW_CELL = true;
		objZNUSERTM_ACCESS_CODE4.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_ACCESS_CODE4);		
			
		objZNUSERTM_ACCESS_CODE5.Name = "Txt_ZNUSERTM_ACCESS_CODE5";
		objZNUSERTM_ACCESS_CODE5.OnBlurEvents = "";
		objZNUSERTM_ACCESS_CODE5.Length = 20;
		objZNUSERTM_ACCESS_CODE5.Height = 0;
		objZNUSERTM_ACCESS_CODE5.Decimal_Point = 0;
		objZNUSERTM_ACCESS_CODE5.STATUS_CODE = "UPDATE";
		objZNUSERTM_ACCESS_CODE5.Compulsory = false;
		objZNUSERTM_ACCESS_CODE5.Caption = _Captions.Caption(UID_CODE,"lbl_ACCESS_CODE5");
		objZNUSERTM_ACCESS_CODE5.COLSPAN = 1;
		objZNUSERTM_ACCESS_CODE5.ROWSPAN = 1;
		objZNUSERTM_ACCESS_CODE5.Index = 115000;
		objZNUSERTM_ACCESS_CODE5.NEW_LINE = true;
		objZNUSERTM_ACCESS_CODE5.NEW_CELL = true;
		objZNUSERTM_ACCESS_CODE5.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_ACCESS_CODE5);		
			
		objZNUSERTM_ACCESS_CODE6.Name = "Txt_ZNUSERTM_ACCESS_CODE6";
		objZNUSERTM_ACCESS_CODE6.OnBlurEvents = "";
		objZNUSERTM_ACCESS_CODE6.Length = 20;
		objZNUSERTM_ACCESS_CODE6.Height = 0;
		objZNUSERTM_ACCESS_CODE6.Decimal_Point = 0;
		objZNUSERTM_ACCESS_CODE6.STATUS_CODE = "UPDATE";
		objZNUSERTM_ACCESS_CODE6.Compulsory = false;
		objZNUSERTM_ACCESS_CODE6.Caption = _Captions.Caption(UID_CODE,"lbl_ACCESS_CODE6");
		objZNUSERTM_ACCESS_CODE6.COLSPAN = 1;
		objZNUSERTM_ACCESS_CODE6.ROWSPAN = 1;
		objZNUSERTM_ACCESS_CODE6.Index = 116000;
		objZNUSERTM_ACCESS_CODE6.NEW_LINE = false;
		objZNUSERTM_ACCESS_CODE6.NEW_CELL = true;
		objZNUSERTM_ACCESS_CODE6.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_ACCESS_CODE6);		
			
		// ACTIVE_BIT is a checkbox. setValue reads its Text through ToBoolean, and getValue writes
		// the boolean back as text.
		objZNUSERTM_ACTIVE_BIT.Name = "Txt_ZNUSERTM_ACTIVE_BIT";
		objZNUSERTM_ACTIVE_BIT.OnBlurEvents = "";
		objZNUSERTM_ACTIVE_BIT.Length = 20;
		objZNUSERTM_ACTIVE_BIT.Height = 0;
		objZNUSERTM_ACTIVE_BIT.Decimal_Point = 0;
		objZNUSERTM_ACTIVE_BIT.STATUS_CODE = "UPDATE";
		objZNUSERTM_ACTIVE_BIT.Compulsory = false;
		objZNUSERTM_ACTIVE_BIT.Caption = _Captions.Caption(UID_CODE,"lbl_ACTIVE_BIT");
		objZNUSERTM_ACTIVE_BIT.COLSPAN = 1;
		objZNUSERTM_ACTIVE_BIT.ROWSPAN = 1;
		objZNUSERTM_ACTIVE_BIT.Index = 117000;
		objZNUSERTM_ACTIVE_BIT.NEW_LINE = true;
		objZNUSERTM_ACTIVE_BIT.NEW_CELL = true;
		objZNUSERTM_ACTIVE_BIT.LINE_REVEAL = false;
		oXForm.AddObject(objZNUSERTM_ACTIVE_BIT);		
		
        // Process loads the custom field rows, and each row becomes one control. CDF_TP_CODE "D"
        // gives a date box, "L" a checkbox and "N" a float box; any other value, including empty,
        // gives a text box. For example, a row with type N, CDF_CODE X1 and DECIMAL_POINT 2
        // becomes a WebFloatBox named Txt_CDF_X1 with 2 decimal places.
        trxZZCDF.Process();
        foreach (VContexts context in trxZZCDF.ZZCDFS)
        {
          AComponent objAComponent;
          if (context.getValue("CDF_TP_CODE") == "D"){objAComponent =new WebDateBox();}
		  else if (context.getValue("CDF_TP_CODE") == "L") { objAComponent=new  WebCheckBox();}
          else if (context.getValue("CDF_TP_CODE") == "N") { objAComponent =new WebFloatBox(); }
          else{  objAComponent=new WebTextBox();}
          objAComponent.Name = "Txt_CDF_" + context.getValue("CDF_CODE");
          objAComponent.Length = context.getInteger("CDF_LENGTH");
          // Custom fields get Height 1, unlike the 0 used by the fixed fields, and their Index
          // comes from ORDINAL instead of the 1000-step values.
          objAComponent.Height = 1;
          objAComponent.Decimal_Point = context.getInteger("DECIMAL_POINT");
          objAComponent.STATUS_CODE = context.getValue("STATUS_CODE");
          // A field is compulsory exactly when COLUMN_NULLABLE is false.
          objAComponent.Compulsory = !context.getBoolean("COLUMN_NULLABLE");          
          // A non-empty LABEL_ID is resolved through the caption table for this screen. Otherwise
          // the raw CDF_NAME01 text becomes the caption.
          if (context.getValue("LABEL_ID") != "") objAComponent.Caption = _Captions.Caption(UID_CODE, context.getValue("LABEL_ID"));
         else objAComponent.Caption = context.getValue("CDF_NAME01");
          objAComponent.COLSPAN = 1;
          objAComponent.ROWSPAN = 1;
          objAComponent.Index = context.getInteger("ORDINAL");
          objAComponent.NEW_LINE = true;
          objAComponent.NEW_CELL = true;
          objAComponent.LINE_REVEAL = false;
          _ZZCDFElect.Add(objAComponent);
          oXForm.AddObject(objAComponent);
        }		
		
		// Only when this logon has the SECURITY_CODE access right are the security, right, stage
		// and audit captions attached, and they go through AuthObject rather than AddObject.
		// Without the right they never join the form, though getValue and Render still set their
		// Text.
		if (_DocsPermission.AccessRight(UID_CODE,ZZLOGON_ID, "SECURITY_CODE") == true) 
		{
			// NEW_LINE is set to true on codes 1, 3 and 5, the right and the first of each audit
			// pair. The remaining captions keep whatever default WebCaption gives them, except
			// USTAGE_CODE, which is set to false.
			objZNUSERTM_USECURITY_CODE1.NEW_LINE = true;
			objZNUSERTM_USECURITY_CODE1.Name = "Txt_ZNUSERTM_USECURITY_CODE1";
			objZNUSERTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1");
			oXForm.AuthObject(objZNUSERTM_USECURITY_CODE1);
			objZNUSERTM_USECURITY_CODE2.Name = "Txt_ZNUSERTM_USECURITY_CODE2";
			objZNUSERTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2");
			oXForm.AuthObject(objZNUSERTM_USECURITY_CODE2);
			objZNUSERTM_USECURITY_CODE3.NEW_LINE = true;
			objZNUSERTM_USECURITY_CODE3.Name = "Txt_ZNUSERTM_USECURITY_CODE3";
			objZNUSERTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3");
			oXForm.AuthObject(objZNUSERTM_USECURITY_CODE3);
			objZNUSERTM_USECURITY_CODE4.Name = "Txt_ZNUSERTM_USECURITY_CODE4";
			objZNUSERTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4");
			oXForm.AuthObject(objZNUSERTM_USECURITY_CODE4);
			objZNUSERTM_USECURITY_CODE5.NEW_LINE = true;
			objZNUSERTM_USECURITY_CODE5.Name = "Txt_ZNUSERTM_USECURITY_CODE5";
			objZNUSERTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5");
			oXForm.AuthObject(objZNUSERTM_USECURITY_CODE5);
			objZNUSERTM_USECURITY_CODE6.Name = "Txt_ZNUSERTM_USECURITY_CODE6";
			objZNUSERTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6");
			oXForm.AuthObject(objZNUSERTM_USECURITY_CODE6);
			objZNUSERTM_USECURITY_RIGHT.NEW_LINE = true;
			objZNUSERTM_USECURITY_RIGHT.Name = "Txt_ZNUSERTM_USECURITY_RIGHT";
			objZNUSERTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT");
			oXForm.AuthObject(objZNUSERTM_USECURITY_RIGHT);
			objZNUSERTM_USTAGE_CODE.NEW_LINE = false;
			objZNUSERTM_USTAGE_CODE.Name = "Txt_ZNUSERTM_USTAGE_CODE";
			objZNUSERTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE");
			oXForm.AuthObject(objZNUSERTM_USTAGE_CODE);
			objZNUSERTM_UZADD_DATE.NEW_LINE = true;
			objZNUSERTM_UZADD_DATE.Name = "Txt_ZNUSERTM_UZADD_DATE";
			objZNUSERTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_DATE");
			oXForm.AuthObject(objZNUSERTM_UZADD_DATE);
			objZNUSERTM_UZADD_USER.Name = "Txt_ZNUSERTM_UZADD_USER";
			objZNUSERTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_USER");
			oXForm.AuthObject(objZNUSERTM_UZADD_USER);
			objZNUSERTM_UZCHG_DATE.NEW_LINE = true;
			objZNUSERTM_UZCHG_DATE.Name = "Txt_ZNUSERTM_UZCHG_DATE";
			objZNUSERTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE");
			oXForm.AuthObject(objZNUSERTM_UZCHG_DATE);
			objZNUSERTM_UZCHG_USER.Name = "Txt_ZNUSERTM_UZCHG_USER";
			objZNUSERTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_USER");
			oXForm.AuthObject(objZNUSERTM_UZCHG_USER);
		}
		// This field is added with STATUS_CODE HIDDEN, so it is part of the form without being
		// shown as an input.
		objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
		objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE");
		objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
		objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
		objDATA_VFS_UXDIR_CODE.Index= 102002;
		objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
		oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
		// Unlike the captions above, this one is attached whatever the access right.
		objZNUSERTM_XUID_CODE.NEW_LINE = true;
		objZNUSERTM_XUID_CODE.Name = "Txt_ZNUSERTM_XUID_CODE";
		objZNUSERTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
		objZNUSERTM_XUID_CODE.Text = "UID02603D";
		oXForm.AuthObject(objZNUSERTM_XUID_CODE);
		// Dependencies are processed and attached only after every fixed and custom control is on
		// the form. The form is then added to the window.
		trxXDep.Process();
		oXForm.AddXDepend(trxXDep.Depends);
		oWindow.AddWebForm(oXForm);
		// The grid uses query QID02603D, the same code stored as ZZUSQL_CODE in the status data.
		// It starts in VIEW status with 15 rows per page, and its OnInit runs before WxfLook_Up is
		// set.
		_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
		_WebCellsPanel.Name = "Wxf";
		_WebCellsPanel.UID_CODE = UID_CODE;
		_WebCellsPanel.USQL_CODE = "QID02603D";
		_WebCellsPanel.STATUS_CODE = "VIEW";
		_WebCellsPanel.IsRender = true;
		_WebCellsPanel.DbName = DbName;
		_WebCellsPanel.PageSize = 15;
		_WebCellsPanel.OnInit(objHttpContext);		
		_WebCellsPanel.WxfLook_Up = true;
		// The grid is added to the window only when it has a query code.
		if (_WebCellsPanel.USQL_CODE != "") oWindow.AddWxfPanel(_WebCellsPanel);
		oWindow.DbName = DbName;
		// The window's own OnInit runs last, after its panels, lookup, form and grid have all been
		// added.
		oWindow.OnInit(objHttpContext);
	}
   	/// <summary>
   	/// Needs OnInit to have run, because it uses Trans, the panels and the configured grid. It
   	/// writes the view state back, builds the toolbar, filters and processes the grid, and finally
   	/// renders the window.
   	/// </summary>
   	public void Render(HtmlTextWriter objTextWriter){
		// Records the grid's view status and the current stage in the panels under screen
		// UID02603D.
		objWebPanels.setValue("UID02603D","view_status",_WebCellsPanel.VIEW_STATUS);
		objWebPanels["UID02603D","stage"] = ZZVIEW_STAGEU_CODE;
		// The toolbar is built from button code "UREAD;" and the entity's DATA_STATUS_CODE. The
		// resulting buttons are added to the window.
		dbToolbar trxdbTool = new dbToolbar();
		trxdbTool.BTNS_CODE = "UREAD;";
		trxdbTool.UID_CODE = UID_CODE;
		trxdbTool.Trans = Trans;

		trxdbTool.DATA_STATUS_CODE =	this.Entity.DATA_STATUS_CODE;
		trxdbTool.Process();
		objWebBTNS = trxdbTool.XWebBTNS;
        // Two button sets are built and processed with the entity's data status: function buttons
        // from "UID02603D_FUNS;Basic_VFS" in class FUNS, and print buttons from
        // "ADVANCE;UID02603D" in class PRINT.
        ZZBTNS trxFUN = new ZZBTNS();
        trxFUN.BTNS_CODE = "UID02603D_FUNS;Basic_VFS";
        trxFUN.UID_CODE = UID_CODE;
        trxFUN.BTN_CLASS_CODE = "FUNS";
        trxFUN.Trans = this.Trans;
        trxFUN.DATA_STATUS_CODE = this.Entity.DATA_STATUS_CODE;
        trxFUN.Process();
        if (trxFUN.BTNS != null) {}

        ZZBTNS trxbtns = new ZZBTNS();
        trxbtns.BTNS_CODE = "ADVANCE;UID02603D";
        trxbtns.UID_CODE = UID_CODE;
        trxbtns.BTN_CLASS_CODE = "PRINT";
        trxbtns.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
        trxbtns.Trans = Trans;
        trxbtns.DATA_STATUS_CODE = this.Entity.DATA_STATUS_CODE;
        trxbtns.Process();
        if (trxbtns.BTNS != null) {}

		oWindow.AddToolBar(objWebBTNS);
		// The stage caption shows the current stage, and both view values go back into the status
		// data that OnInit read them from.
		objZNUSERTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
		_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
		_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
		oWindow.VIEW_STATUS_CODE=ZZVIEW_STATUS_CODE;
		oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;		
		_WebCellsPanel.Trans =Trans;
		_WebCellsPanel.VIEW_STATUS_CODE=ZZVIEW_STATUS_CODE;
		_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
		_WebCellsPanel.ZZEventArgs = ZZEventArgs;
		// Passes the entity's PK_DATA to the grid as its Pointer_Value.
		_WebCellsPanel.Pointer_Value = _UID02603DEntity.PK_DATA;
		if (_WebCellsPanel.USQL_CODE != "")
		{
		// The grid is limited to rows whose ZNUSERTM.ROLE_CODE equals the XROLE_CODE value that
		// the panels hold for UID02603A.
		_WebCellsPanel.AddSimpleWhereClause("ZNUSERTM","ROLE_CODE",objWebPanels["UID02603A","XROLE_CODE"]);
		// A lookup filter is added only when both a column choice and search text are present. If
		// either is empty, only the role filter applies.
		if (_WebOption.Text != "" && _WebLookup.Text != "") {
		
			// This builds a semicolon-led list of the 13 searchable columns,
			// ";ZNUSERTM.LOGON_ID;ZNUSERTM.USER_NAME01;…;ZNUSERTM.ACCESS_CODE6". It is used when
			// the "any column" option is chosen.
			string lookup_where  = "";
			lookup_where += ";ZNUSERTM.LOGON_ID";
			lookup_where += ";ZNUSERTM.USER_NAME01";
			lookup_where += ";ZNUSERTM.ALIAS_NAME";
			lookup_where += ";ZNUSERTM.COMP_CODE";
			lookup_where += ";ZNUSERTM.DEPT_CODE";
			lookup_where += ";ZNUSERTM.LICGP_CODE";
			lookup_where += ";ZNUSERTM.ROLE_CODE";
			lookup_where += ";ZNUSERTM.ACCESS_CODE1";
			lookup_where += ";ZNUSERTM.ACCESS_CODE2";
			lookup_where += ";ZNUSERTM.ACCESS_CODE3";
			lookup_where += ";ZNUSERTM.ACCESS_CODE4";
			lookup_where += ";ZNUSERTM.ACCESS_CODE5";
			lookup_where += ";ZNUSERTM.ACCESS_CODE6";

			// Logs the chosen option text at error level.
			ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
			// There are three cases. Option text that contains ";" is passed as is under the
			// ZZLOOKUP_ANY_COLUMN key. The exact text ZZLOOKUP_ANY_COLUMN is replaced by
			// lookup_where. Anything else is treated as one column with an empty key; for example,
			// option ZNUSERTM.DEPT_CODE with text D1 gives AddXWhereClause("",
			// "ZNUSERTM.DEPT_CODE", "D1").
			if (_WebOption.Text.IndexOf(";") >= 0)
			{				
				_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",_WebOption.Text,_WebLookup.Text);
				
			}
			else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
			{
				_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",lookup_where,_WebLookup.Text);
			}
			else
			{
				_WebCellsPanel.AddXWhereClause("",_WebOption.Text,_WebLookup.Text);
			}
		}
		}
		// The grid is processed only after all of its where clauses have been added.
		_WebCellsPanel.Process();				
		// The window receives the status data, screen code, an empty template, Trans and the
		// exception list before it writes its HTML.
		oWindow.WindowsStatus  = _STATUS_DATA;
		oWindow.UID_CODE = UID_CODE;
		oWindow.Template = "";
		oWindow.Trans = Trans;
		oWindow.Exceptions = this.Exceptions;
		oWindow.Render(objTextWriter);
    }
	#endregion									

	#region Property 	
	/// <summary>
	/// The setter replaces the record object that setValue, getValue and Render all use.
	/// </summary>
	public UID02603DE Entity{
		set { _UID02603DEntity = value;}
		get { return _UID02603DEntity; }
	}			
	/// <summary>
	/// This lookup text and the ZZWebOption column choice are the two inputs that Render's lookup
	/// filter needs.
	/// </summary>
	public string ZZLookup{
		set { _WebLookup.Text = value; } 
		get { return _WebLookup.Text; }
	}
	public string ZZWebOption{
		set { _WebOption.Text = value; } 
		get { return _WebOption.Text; }
	}
	/// <summary>
	/// OnInit replaces this value with the panels built by dbTab, so a value set earlier does not
	/// survive it.
	/// </summary>
	public WebPanels ZZPanels{
		set { objWebPanels = value; } 
		get { return objWebPanels; }
	}
	/// <summary>
	/// OnInit overwrites this with ZZGeneral.DbName() before creating Trans.
	/// </summary>
	public string DbName{
		set { _DbName = value; } 
		get { return _DbName; }
	}
	public string ZZLiveBlock{
		set { _ZZLiveBlock = value; } 
		get { return _ZZLiveBlock; }
	}
	public string ZZLOGON_ID{
		set { _ZZLOGON_ID = value; } 
		get { return _ZZLOGON_ID; }
	}
	public string ZZEventOpts{
		set { _ZZEventOpts = value; } 
		get { return _ZZEventOpts; }
	}
	public string ZZVIEW_STATUS_CODE{
		set { _ZZVIEW_STATUS_CODE = value; } 
		get { return _ZZVIEW_STATUS_CODE; }
	}
	public string ZZVIEW_STAGEU_CODE{
		set { _ZZVIEW_STAGEU_CODE = value; } 
		get { return _ZZVIEW_STAGEU_CODE; }
	}
	public string ZZEventStatus{
		set { _ZZEventStatus = value; } 
		get { return _ZZEventStatus; }
	}
	public string ZZEventStage{
		set { _ZZEventStage = value; } 
		get { return _ZZEventStage; }
	}
	public string ZZEventArgs{
		set { _ZZEventArgs = value; } 
		get { return _ZZEventArgs; }
	}
	public string LOGON_LANG{
		set { _LOGON_LANG = value; } 
		get { return _LOGON_LANG; }
	}
	public string ATVT_CODE{
		set { _ATVT_CODE = value; } 
		get { return _ATVT_CODE; }
	}
	/// <summary>
	/// Render reads the entity's DATA_STATUS_CODE instead of this property's value.
	/// </summary>
	public string DATA_STATUS_CODE {
		get { return _DATA_STATUS_CODE; }
		set { _DATA_STATUS_CODE = value; }
        }
	#endregion
   }
   
   #endregion
   
}
