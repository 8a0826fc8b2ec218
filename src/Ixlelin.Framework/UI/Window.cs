/*
 * Dispatches page requests, reads the view status and draws the whole page as one post-back form.
 * XStatus and WebPanels read state from the request, and WebPanels and Window.Render write it back
 * as hidden fields for the next request. Window holds the page's panels, lookup, form, grid and
 * toolbar; they must be added before OnInit so they receive posted values, and Render then writes
 * them in a fixed order. Button submits the form with ZZEventArgs as its value and sets
 * ZZEventOpts and ZZEventStatus through script, and BaseAction.Process sends that event to the
 * matching On... method.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// A page's action: Process dispatches the request's event to its On... methods
    public class BaseAction
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string ZZVIEW_STATUS_CODE { get; set; } = "";

        public virtual void OnInit(HttpContext objHttpContext) { }
        public virtual void Render(HtmlTextWriter objTextWriter) { }
        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnAddNew() { }
        public virtual void OnUpdate() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

        /// <summary>
        /// Example: a first request with no event calls OnRetrieve(""). An event not listed, such
        /// as "APPROVE", calls OnUserDef("USERDEF", "APPROVE").
        /// </summary>
        public virtual void Process()
        {
            switch (ZZEventArgs)
            {
                case "DEFAULT": OnDefault(); break;
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                case "": case "FIRST": case "LAST": case "NEXT": case "PREV": case "CANCEL": case "LOOKUP": case "PICKUP": case "ACTIVETAB":
                    OnRetrieve(ZZEventArgs);
                    break;
                default: OnUserDef("USERDEF", ZZEventArgs); break;
            }
        }
    }

    /// The status of the view that the request carries
    public class XStatus : VContexts
    {
        public void OnInit(HttpContext objHttpContext)
        {
            // A value missing from the request becomes "", so a first, non-post request has every
            // status field empty, including IsPostBack.
            foreach (string ustr_name in new[] { "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "ZZLiveBlock", "LOGON_LANG", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack" })
                this[ustr_name] = objHttpContext.Request[ustr_name] ?? "";
        }
    }

    /// Values of the panels (uid, key), kept from request to request as the fields ZZP_uid.key
    public class WebPanels
    {
        /// <summary>
        /// Values are kept as objects so that VContexts can be stored, but only strings are written
        /// back to the page.
        /// </summary>
        private Dictionary<string, object> _Values = new Dictionary<string, object>();

        public string this[string uid, string key]
        {
            // A missing value, or one that is not a string, reads as "".
            get { return getValue(uid, key) as string ?? ""; }
            set { _Values[uid + "." + key] = value; }
        }

        public void setValue(string uid, string key, object value) { _Values[uid + "." + key] = value; }

        public VContexts getVContexts(string uid, string key) { return getValue(uid, key) as VContexts ?? new VContexts(); }

        private object getValue(string uid, string key)
        {
            object uobj_value;
            return _Values.TryGetValue(uid + "." + key, out uobj_value) ? uobj_value : null;
        }

        internal void Load(HttpRequest objRequest)
        {
            // The query string is read first and the form second, so a form value overwrites a
            // query value of the same name. Example: ZZP_ABC.NAME is stored under "ABC.NAME".
            foreach (NameValueCollection objValues in new[] { objRequest.QueryString, objRequest.Form })
            {
                foreach (string ustr_name in objValues.AllKeys)
                {
                    if (ustr_name != null && ustr_name.StartsWith("ZZP_")) _Values[ustr_name.Substring(4)] = objValues[ustr_name];
                }
            }
        }

        internal void Render(HtmlTextWriter objTextWriter)
        {
            foreach (KeyValuePair<string, object> objValue in _Values)
            {
                // Only string values are written back, so a VContexts stored with setValue does
                // not reach the next request.
                if (objValue.Value is string) Window.Hidden(objTextWriter, "ZZP_" + objValue.Key, (string)objValue.Value);
            }
        }
    }

    public class dbTab
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; private set; }

        /// <summary>
        /// Replaces Panels with an empty WebPanels, discarding any values already held.
        /// </summary>
        public void Create() { Panels = new WebPanels(); }
    }

    public class XOption
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
    }

    /// The dependencies between the fields of a UID; none are configured in this program
    public class XDepend
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public List<VContexts> Depends { get; private set; } = new List<VContexts>();

        public void Process() { }
    }

    /// Buttons, each sending its event (ZZEventArgs) and the status the view moves to (ZZEventStatus)
    public class WebBTNS : List<VContexts>
    {
        internal void Render(HtmlTextWriter objTextWriter)
        {
            foreach (VContexts objButton in this)
                Window.Button(objTextWriter, objButton["EVENT_ARGS"], "", objButton["EVENT_STATUS"], objButton["CAPTION"]);
        }
    }

    public class dbToolbar : ZZBTNS
    {
        /// <summary>
        /// Null until Process has run on this toolbar.
        /// </summary>
        public WebBTNS XWebBTNS { get { return BTNS; } }
    }

    /// The page: one form posting back to itself, with the status and panel values as hidden fields
    public class Window
    {
        private WebPanels _Panels;
        private WebLookup _Lookup;
        private XForm _Form;
        private WebCellsPanel _Wxf;
        /// <summary>
        /// Starts empty, so Render works when no toolbar was added.
        /// </summary>
        private WebBTNS _ToolBar = new WebBTNS();

        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; } = "";
        public string LOGON_LANG { get; set; } = "";
        public string DbName { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string Template { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public XStatus WindowsStatus { get; set; } = new XStatus();
        public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

        public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
        public void AddLookUp(WebLookup objLookup) { _Lookup = objLookup; }
        public void AddWebForm(XForm objForm) { _Form = objForm; }
        public void AddWxfPanel(WebCellsPanel objWxf) { _Wxf = objWxf; }
        public void AddToolBar(WebBTNS objButtons) { _ToolBar = objButtons; }

        /// Loads the posted values into the components added so far
        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest objRequest = objHttpContext.Request;
            if (_Panels != null) _Panels.Load(objRequest);
            if (_Lookup != null) _Lookup.Load(objRequest);
            if (_Form != null) _Form.Load(objRequest);
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + Enc(UID_CODE) + "</title></head><body><form method=\"post\">");
            // IsPostBack is forced to "1" so that the next request is seen as a post-back.
            WindowsStatus["IsPostBack"] = "1";
            // The option, status and stage values are cleared so they do not carry over. The
            // hidden fields still have to exist, because the buttons' onclick writes into
            // this.form.ZZEventOpts and ZZEventStatus.
            foreach (string ustr_name in new[] { "ZZEventOpts", "ZZEventStatus", "ZZEventStage" }) WindowsStatus[ustr_name] = "";
            foreach (KeyValuePair<string, string> objStatus in WindowsStatus)
            {
                // ZZEventArgs is left out because the submit button posts it by name; a hidden
                // field would send a second value.
                if (objStatus.Key != "ZZEventArgs") Hidden(objTextWriter, objStatus.Key, objStatus.Value);
            }
            if (_Panels != null) _Panels.Render(objTextWriter);
            ZZCaptions objCaptions = new ZZCaptions { DbName = DbName };
            // Captions are loaded only when there are messages, which avoids the query otherwise;
            // each message looks up its code with the empty uid.
            if (Exceptions.Count > 0) objCaptions.LoadCaption();
            foreach (LogisticException objException in Exceptions)
            {
                objTextWriter.Write("<p class=\"message\">" + Enc(objException.Name + ": " + objCaptions.Caption(objException.Logistic) + " " + objException.Refx) + "</p>");
            }
            objTextWriter.Write("<div class=\"toolbar\">");
            _ToolBar.Render(objTextWriter);
            if (_Lookup != null) _Lookup.Render(objTextWriter);
            objTextWriter.Write("</div>");
            if (_Form != null) _Form.Render(objTextWriter, VIEW_STATUS_CODE, Trans);
            if (_Wxf != null) _Wxf.Render(objTextWriter);
            objTextWriter.Write("</form></body></html>");
        }

        /// <summary>
        /// A null value is encoded as "".
        /// </summary>
        internal static string Enc(string value) { return HttpUtility.HtmlEncode(value ?? ""); }

        internal static void Hidden(HtmlTextWriter objTextWriter, string name, string value)
        {
            objTextWriter.Write("<input type=\"hidden\" name=\"" + Enc(name) + "\" value=\"" + Enc(value) + "\">");
        }

        /// A button that posts the form with its event, and the options and status it sets
        internal static void Button(HtmlTextWriter objTextWriter, string eventArgs, string eventOpts, string eventStatus, string caption)
        {
            // The onclick sets the hidden option and status fields before the form submits. Both
            // values are HTML-encoded inside a quoted script string.
            objTextWriter.Write("<button type=\"submit\" name=\"ZZEventArgs\" value=\"" + Enc(eventArgs) + "\" onclick=\"this.form.ZZEventOpts.value='"
                + Enc(eventOpts) + "';this.form.ZZEventStatus.value='" + Enc(eventStatus) + "'\">" + Enc(caption) + "</button> ");
        }
    }
}
