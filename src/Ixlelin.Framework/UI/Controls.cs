/*
 * Renders form fields as hand-written HTML through HtmlTextWriter and reads their values back from
 * the posted request. AComponent holds a field's data, and its subclasses change only the input
 * type and how the posted value is read. XForm lays the fields out in a table and decides from
 * each STATUS_CODE and the view status whether a field is editable. WebBrowser fills a datalist
 * from a table column, and WebOption and WebLookup draw the quick-find controls. Every value
 * written is encoded with Window.Enc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// A field of a form. STATUS_CODE "" is editable only while adding, "UPDATE" while adding and updating,
    /// "VIEW" never, "HIDDEN" is a hidden field; a field that can't be edited still posts its value
    public class AComponent
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string Caption { get; set; } = "";
        public string OnBlurEvents { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public int COLSPAN { get; set; } = 1;
        public int ROWSPAN { get; set; } = 1;
        public int Index { get; set; }
        public bool Compulsory { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; } = true;
        public bool LINE_REVEAL { get; set; }

        /// <summary>
        /// A field missing from the request keeps its current Text, because the null result falls
        /// back to it.
        /// </summary>
        internal virtual void Load(HttpRequest objRequest) { Text = objRequest[Name] ?? Text; }

        internal virtual void Render(HtmlTextWriter objTextWriter, bool editable, StreamContext trans) { Input(objTextWriter, "text", editable, ""); }

        /// <summary>
        /// A field that cannot be edited is marked readonly rather than disabled, so its value is
        /// still posted. maxlength is written only when Length is positive. The attributes text is
        /// appended as given, so it must start with a space and be encoded by the caller.
        /// </summary>
        protected void Input(HtmlTextWriter objTextWriter, string type, bool editable, string attributes)
        {
            objTextWriter.Write("<input type=\"" + type + "\" name=\"" + Window.Enc(Name) + "\" value=\"" + Window.Enc(Text) + "\""
                + (Length > 0 ? " maxlength=\"" + Length + "\"" : "") + (editable ? "" : " readonly") + attributes + ">");
        }
    }

    public class WebTextBox : AComponent
    {
        public WebBrowser Browser { get; set; }
        public string UGET_CODE { get; set; } = "";

        internal override void Render(HtmlTextWriter objTextWriter, bool editable, StreamContext trans)
        {
            // With no Browser, or when not editable, a plain text input is drawn and the datalist
            // query is not run.
            if (Browser == null || !editable) { base.Render(objTextWriter, editable, trans); return; }
            // The list attribute points the input at the datalist whose id is Name followed by
            // "_list", which is written next.
            Input(objTextWriter, "text", editable, " list=\"" + Window.Enc(Name) + "_list\"");
            Browser.Render(objTextWriter, Name + "_list", trans);
        }
    }

    public class WebDateBox : AComponent
    {
        public string Title { get; set; } = "";

        internal override void Render(HtmlTextWriter objTextWriter, bool editable, StreamContext trans)
        {
            // A native date input; Title becomes its tooltip.
            Input(objTextWriter, "date", editable, " title=\"" + Window.Enc(Title) + "\"");
        }
    }

    public class WebFloatBox : AComponent
    {
        /// <summary>
        /// step="any" lets the number input accept any decimal, whatever Decimal_Point holds.
        /// </summary>
        internal override void Render(HtmlTextWriter objTextWriter, bool editable, StreamContext trans) { Input(objTextWriter, "number", editable, " step=\"any\""); }
    }

    public class WebHideBox : AComponent
    {
        /// <summary>
        /// Always passes editable as true, so a hidden input is never readonly and is always
        /// posted.
        /// </summary>
        internal override void Render(HtmlTextWriter objTextWriter, bool editable, StreamContext trans) { Input(objTextWriter, "hidden", true, ""); }
    }

    /// A check box posts True when checked, nothing when not
    public class WebCheckBox : AComponent
    {
        /// <summary>
        /// An unchecked box posts nothing, so the missing value becomes "" instead of the old Text;
        /// without this a box could never be cleared.
        /// </summary>
        internal override void Load(HttpRequest objRequest) { Text = objRequest[Name] ?? ""; }

        internal override void Render(HtmlTextWriter objTextWriter, bool editable, StreamContext trans)
        {
            // Checked when Text converts to true. readonly does not stop a checkbox from toggling,
            // so a non-editable one cancels its click instead.
            objTextWriter.Write("<input type=\"checkbox\" name=\"" + Window.Enc(Name) + "\" value=\"True\"" + (new XConvert().ToBoolean(Text) ? " checked" : "")
                + (editable ? "" : " onclick=\"return false\"") + ">");
        }
    }

    /// A text shown, not posted
    public class WebCaption : AComponent
    {
        /// <summary>
        /// A caption's Text is never replaced from the request.
        /// </summary>
        internal override void Load(HttpRequest objRequest) { }

        internal override void Render(HtmlTextWriter objTextWriter, bool editable, StreamContext trans) { objTextWriter.Write("<span>" + Window.Enc(Text) + "</span>"); }
    }

    /// Offers the values of the column ACTIVE_FIELD (TABLE.COLUMN) to pick from
    public class WebBrowser
    {
        public string UGET_CODE { get; set; } = "";
        public string Data_Viewer { get; set; } = "";
        public string ACTIVE_FIELD { get; set; } = "";

        internal void Render(HtmlTextWriter objTextWriter, string id, StreamContext trans)
        {
            // ACTIVE_FIELD must contain a dot: part 0 is the table and part 1 is the column. The
            // query is not DISTINCT, so repeated values give repeated options.
            string[] ustr_field = ACTIVE_FIELD.Split('.');
            objTextWriter.Write("<datalist id=\"" + Window.Enc(id) + "\">");
            foreach (VContexts objRow in VContexts.Rows(trans, ustr_field[1], ustr_field[0] + " ORDER BY " + ustr_field[1]))
                objTextWriter.Write("<option value=\"" + Window.Enc(objRow[ustr_field[1]]) + "\">");
            objTextWriter.Write("</datalist>");
        }
    }

    /// The fields of a form, laid out by Index in rows (NEW_LINE) of cells (COLSPAN, ROWSPAN), then the security block
    public class XForm
    {
        private List<AComponent> _Objects = new List<AComponent>();
        private List<AComponent> _AuthObjects = new List<AComponent>();
        /// <summary>
        /// Filled by AddXDepend; Render never reads it.
        /// </summary>
        private List<VContexts> _Depends = new List<VContexts>();

        public string UID_CODE { get; set; } = "";
        public string DbName { get; set; } = "";

        public void AddObject(AComponent objComponent) { _Objects.Add(objComponent); }
        public void AuthObject(WebCaption objCaption) { _AuthObjects.Add(objCaption); }
        public void AddXDepend(List<VContexts> objDepends) { _Depends.AddRange(objDepends); }

        internal void Load(HttpRequest objRequest)
        {
            // Only _Objects are loaded; the security block's captions are never posted.
            foreach (AComponent objComponent in _Objects) objComponent.Load(objRequest);
        }

        internal void Render(HtmlTextWriter objTextWriter, string viewStatus, StreamContext trans)
        {
            // OrderBy is stable, so fields with the same Index keep the order in which they were
            // added. The security block follows in a table of its own, in added order.
            Render(objTextWriter, _Objects.OrderBy(objComponent => objComponent.Index), viewStatus, trans);
            Render(objTextWriter, _AuthObjects, viewStatus, trans);
        }

        private void Render(HtmlTextWriter objTextWriter, IEnumerable<AComponent> objComponents, string viewStatus, StreamContext trans)
        {
            objTextWriter.Write("<table><tr>");
            foreach (AComponent objComponent in objComponents)
            {
                // A HIDDEN field gets no caption cell and takes no part in row or cell layout.
                if (objComponent.STATUS_CODE == "HIDDEN") { objComponent.Render(objTextWriter, false, trans); continue; }
                // Closes the open row and starts a new one. The table always opens with a row, so
                // NEW_LINE on the first field leaves an empty first row.
                if (objComponent.NEW_LINE) objTextWriter.Write("</tr><tr>");
                // STATUS_CODE "" is editable only while the view is ADDNEW. "UPDATE" is editable
                // in ADDNEW or UPDATE. Any other code, such as "VIEW", is never editable.
                bool bln_editable = objComponent.STATUS_CODE == "" ? viewStatus == "ADDNEW" : objComponent.STATUS_CODE == "UPDATE" && (viewStatus == "ADDNEW" || viewStatus == "UPDATE");
                // Each field takes two cells, its caption and its value. The value cell spans
                // 2*COLSPAN-1 columns so that it covers the value cells and the caption cells
                // between them. Example: COLSPAN 2 gives colspan 3.
                objTextWriter.Write("<td>" + Window.Enc(objComponent.Caption) + (objComponent.Compulsory ? " *" : "") + "</td><td colspan=\"" + (2 * objComponent.COLSPAN - 1)
                    + "\" rowspan=\"" + objComponent.ROWSPAN + "\">");
                objComponent.Render(objTextWriter, bln_editable, trans);
                objTextWriter.Write("</td>");
            }
            objTextWriter.Write("</tr></table>");
        }
    }

    public class WebOption
    {
        private List<KeyValuePair<string, string>> _Options = new List<KeyValuePair<string, string>>();

        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";

        public void Add(string value, string caption) { _Options.Add(new KeyValuePair<string, string>(value, caption)); }

        internal void Render(HtmlTextWriter objTextWriter)
        {
            objTextWriter.Write("<select name=\"" + Window.Enc(Name) + "\">");
            // An option is selected only when its value equals Text exactly.
            foreach (KeyValuePair<string, string> objOption in _Options)
                objTextWriter.Write("<option value=\"" + Window.Enc(objOption.Key) + "\"" + (objOption.Key == Text ? " selected" : "") + ">" + Window.Enc(objOption.Value) + "</option>");
            objTextWriter.Write("</select>");
        }
    }

    /// The lookup: the column chooser (XWebOption), the text Txt_Quick_Find and the LOOKUP button
    public class WebLookup
    {
        public string UGET_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public WebOption XWebOption { get; set; }
        public string Text { get; set; } = "";

        internal void Load(HttpRequest objRequest)
        {
            // The quick-find text and the chosen column keep their old values when they are not in
            // the request.
            Text = objRequest["Txt_Quick_Find"] ?? Text;
            if (XWebOption != null) XWebOption.Text = objRequest[XWebOption.Name] ?? XWebOption.Text;
        }

        internal void Render(HtmlTextWriter objTextWriter)
        {
            if (XWebOption != null) XWebOption.Render(objTextWriter);
            objTextWriter.Write("<input type=\"text\" name=\"Txt_Quick_Find\" value=\"" + Window.Enc(Text) + "\"> ");
            // The LOOKUP button sends no options and sets the status to VIEW.
            Window.Button(objTextWriter, "LOOKUP", "", "VIEW", "Look up");
        }
    }
}
