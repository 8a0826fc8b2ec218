/*
 * Builds and draws a data grid. OnInit takes the live block from the request, filter clauses are
 * collected, and Process checks the ACCESS right before running the query. Process loads the SQL
 * definition, adds the filters, finds the primary-key columns and copies each result row into _Wxf
 * with a PK_DATA key. Render then writes those rows as an HTML table. Calls must come in that
 * order, and Render draws nothing unless IsRender is set.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// The grid of the rows of the SQL definition USQL_CODE, shown to the users with the ACCESS right on UID_CODE;
    /// with WxfLook_Up each row picks its record (PICKUP with the row's PK_DATA as ZZEventOpts)
    public class WebCellsPanel
    {
        private string _ZZLiveBlock = "";
        /// <summary>
        /// Simple clauses are stored as finished SQL text.
        /// </summary>
        private List<string> _SimpleWhere = new List<string>();
        /// <summary>
        /// Lookup clauses are stored as (kind, columns, value) triples because the ZZQLite that
        /// builds them exists only once Process has run.
        /// </summary>
        private List<string[]> _XWhere = new List<string[]>();
        private Wxf _Wxf = new Wxf();

        public string ZZMUKI_EDITION { get; set; } = "";
        public string Name { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string USQL_CODE { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public bool IsRender { get; set; }
        public string DbName { get; set; } = "";
        public int PageSize { get; set; }
        public bool WxfLook_Up { get; set; }
        public VContexts VIEW_STATUS { get; set; } = new VContexts();
        public StreamContext Trans { get; set; }
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string Pointer_Value { get; set; } = "";

        public void OnInit(HttpContext objHttpContext) { _ZZLiveBlock = objHttpContext.Request["ZZLiveBlock"] ?? ""; }

        /// Keeps the rows to those whose TABLE.COLUMN equals the value; an empty value adds nothing
        public void AddSimpleWhereClause(string table, string column, string value)
        {
            if (!string.IsNullOrEmpty(value)) _SimpleWhere.Add(table + "." + column + " = " + VContexts.Quote(value));
        }

        /// <summary>
        /// Stored without checks; ZZQLite.AddXWhereClause drops an empty column list or value
        /// later.
        /// </summary>
        public void AddXWhereClause(string kind, string columns, string value) { _XWhere.Add(new[] { kind, columns, value }); }

        public void Process()
        {
            XLiveManagement objLive = XLiveManagement.getInstance();
            // Sets DbName on the shared instance that every caller uses before reading the live
            // block.
            objLive.DbName = DbName;
            ZZDocsPermission objPermission = new ZZDocsPermission { Trans = Trans, ZZLiveBlock = _ZZLiveBlock };
            // Without the ACCESS right, Process returns before any query, so no columns or rows
            // are loaded.
            if (!objPermission.AccessRight(UID_CODE, objLive[_ZZLiveBlock].getValue("LOGON_ID"), "ACCESS")) return;

            // PageSize becomes the LIMIT; 0 leaves the rows unlimited.
            ZZSQLStatement objStatement = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE, ZZLiveBlock = _ZZLiveBlock, Restrict = PageSize };
            objStatement.Process(USQL_CODE);
            ZZQLite objQSQL = objStatement.oZZQLite;
            // Simple clauses come before the lookup clauses, and Make joins them all with AND.
            objQSQL.XWhere.AddRange(_SimpleWhere);
            foreach (string[] ustr_where in _XWhere) objQSQL.AddXWhereClause(ustr_where[0], ustr_where[1], ustr_where[2]);
            objQSQL.Make();

            ZZCOLUMN objZZCOLUMN = new ZZCOLUMN { Trans = Trans };
            List<bool> bln_keys = new List<bool>();
            _Wxf.XDeclareStart();
            // Runs one catalog query per selected column to learn whether it belongs to the
            // primary key.
            foreach (AttributeMapping objAttr in objQSQL.AttributeMappings)
            {
                _Wxf.XDeclare(objAttr);
                objZZCOLUMN.getDefault(objAttr.TableName, objAttr.ColumnName);
                bln_keys.Add(objZZCOLUMN.PK_COLUMN_BIT);
            }
            _Wxf.XDeclareFinal();
            QueryRows objSelect = new QueryRows(Trans) { CommandText = objQSQL.SQLStatement };
            for (objSelect.Open(); !objSelect.EOF; objSelect.MoveNext())
            {
                _Wxf.AddNew();
                List<string> ustr_keys = new List<string>();
                // Values are copied by position, so result column i must match mapping i and _Wxf
                // column i.
                for (int uint_index = 0; uint_index < bln_keys.Count; uint_index++)
                {
                    _Wxf[_Wxf.Columns[uint_index]] = objSelect[uint_index];
                    if (bln_keys[uint_index]) ustr_keys.Add(ZZGeneral.Base64Encoder(objQSQL.AttributeMappings[uint_index].ColumnName + "=" + objSelect[uint_index]));
                }
                _Wxf.PK_DATA = string.Join("|", ustr_keys);
                _Wxf.Update();
            }
            objSelect.Close();
        }

        internal void Render(HtmlTextWriter objTextWriter)
        {
            if (!IsRender) return;
            objTextWriter.Write("<table class=\"" + Window.Enc(Name) + "\" border=\"1\"><tr><th></th>");
            foreach (string ustr_column in _Wxf.Columns) objTextWriter.Write("<th>" + Window.Enc(ustr_column) + "</th>");
            objTextWriter.Write("</tr>");
            foreach (VContexts objRow in _Wxf.Rows)
            {
                // The row whose PK_DATA equals Pointer_Value is highlighted, and its pick button
                // is captioned "*".
                bool bln_current = objRow["PK_DATA"] == Pointer_Value;
                objTextWriter.Write(bln_current ? "<tr class=\"current\" style=\"background:#ffd\"><td>" : "<tr><td>");
                if (WxfLook_Up) Window.Button(objTextWriter, "PICKUP", objRow["PK_DATA"], "VIEW", bln_current ? "*" : "Pick");
                objTextWriter.Write("</td>");
                foreach (string ustr_column in _Wxf.Columns) objTextWriter.Write("<td>" + Window.Enc(objRow[ustr_column]) + "</td>");
                objTextWriter.Write("</tr>");
            }
            objTextWriter.Write("</table>");
        }
    }
}
