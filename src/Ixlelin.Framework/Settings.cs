/*
 * Reads configuration and metadata tables through VContexts.Rows and uses them to build SQL.
 * ZZSQLStatement loads a SELECT statement from an embedded resource into a ZZQLite. Callers add
 * filter text to the ZZQLite, and its Make joins that text into SQLStatement with an optional
 * LIMIT. ZZDataPermission and ZZDocsPermission work out what a user may see. ZZCaptions, ZZSetting
 * and ZZDefault turn stored text into captions, booleans and defaults. XLiveManagement is a single
 * shared instance, so its DbName is shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    /// The captions of the labels; a label with no caption shows as itself
    public class ZZCaptions
    {
        /// <summary>
        /// Keys have the form "UID.LABEL" and values are captions; the map stays empty until
        /// LoadCaption runs.
        /// </summary>
        private VContexts _Captions = new VContexts();

        public string DbName { get; set; } = "";

        /// <summary>
        /// Opens its own StreamContext on DbName, so DbName must be set before this call. It reads
        /// every ZZCAPTION row, and a later row with the same UID and label overwrites an earlier
        /// one.
        /// </summary>
        public void LoadCaption()
        {
            foreach (VContexts objRow in VContexts.Rows(new StreamContext(DbName), "UID_CODE,LABEL_ID,CAPTION", "ZZCAPTION"))
                _Captions[objRow["UID_CODE"] + "." + objRow["LABEL_ID"]] = objRow["CAPTION"];
        }

        /// <summary>
        /// Example: Caption("PO", "DataMiss") looks up "PO.DataMiss" and returns "DataMiss" itself
        /// when the caption found is empty.
        /// </summary>
        public string Caption(string uid, string label)
        {
            string ustr_caption = _Captions[uid + "." + label];
            return ustr_caption == "" ? label : ustr_caption;
        }

        /// <summary>
        /// Uses the empty uid, so the key starts with a dot, for example ".DataNotFd"; Window uses
        /// this form for messages.
        /// </summary>
        public string Caption(string label) { return Caption("", label); }
    }

    public class ZZSetting
    {
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; } = "";

        /// The setting, or defaultText when it is not set, read as a boolean: "YES" is true
        public bool getBoolean(string code, string defaultText)
        {
            // Only the first matching row is used if several rows share the code.
            List<VContexts> objRows = VContexts.Rows(Trans, "SETTING_VALUE", "ZZSETTING WHERE SETTING_CODE = " + VContexts.Quote(code));
            // defaultText goes through the same XConvert.ToBoolean conversion as a stored value.
            return new XConvert().ToBoolean(objRows.Count > 0 ? objRows[0]["SETTING_VALUE"] : defaultText);
        }
    }

    /// The default of a column of a UID, or the value passed in when none is set
    public class ZZDefault
    {
        public string UID_CODE { get; set; } = "";
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; } = "";

        /// <summary>
        /// Returns null only when no ZZDEFAULT row matches the UID and column. A matching row
        /// therefore wins over the caller's value, whatever text it holds.
        /// </summary>
        private string Find(string column)
        {
            List<VContexts> objRows = VContexts.Rows(Trans, "DEFAULT_VALUE", "ZZDEFAULT WHERE UID_CODE = " + VContexts.Quote(UID_CODE) + " AND COLUMN_NAME = " + VContexts.Quote(column));
            return objRows.Count > 0 ? objRows[0]["DEFAULT_VALUE"] : null;
        }

        public string getDefault(string column, string value) { return Find(column) ?? value; }

        /// <summary>
        /// Stored text is converted with XConvert.ToDateTime; with no row, the passed DateTime is
        /// returned unchanged.
        /// </summary>
        public DateTime getDefault(string column, DateTime value)
        {
            string ustr_default = Find(column);
            return ustr_default == null ? value : new XConvert().ToDateTime(ustr_default);
        }

        public bool getDefault(string column, bool value)
        {
            string ustr_default = Find(column);
            return ustr_default == null ? value : new XConvert().ToBoolean(ustr_default);
        }
    }

    /// The rights (ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE) a user holds on a UID
    public class ZZDocsPermission
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }

        /// <summary>
        /// True when at least one ZZDOCSAUTH row matches all three of uid, logonId and right.
        /// </summary>
        public bool AccessRight(string uid, string logonId, string right)
        {
            return VContexts.Rows(Trans, "RIGHT_CODE", "ZZDOCSAUTH WHERE UID_CODE = " + VContexts.Quote(uid)
                + " AND LOGON_ID = " + VContexts.Quote(logonId) + " AND RIGHT_CODE = " + VContexts.Quote(right)).Count > 0;
        }
    }

    /// Keeps a user to the rows whose ZSECURITY_CODEn match the user's non-empty SECURITY_CODEn
    public class ZZDataPermission
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string TABLE_NAME { get; set; } = "";
        public string ZZLOGON_ID { get; set; } = "";
        public VContexts ACCESS_AUTH { get; private set; } = new VContexts();

        /// <summary>
        /// Loads the first ZZDATAAUTH row of ZZLOGON_ID. It must run before the Condition methods,
        /// which otherwise work on a fresh, empty ACCESS_AUTH.
        /// </summary>
        public void DataAccessRight()
        {
            List<VContexts> objRows = VContexts.Rows(Trans, "SECURITY_CODE1,SECURITY_CODE2,SECURITY_CODE3,SECURITY_CODE4,SECURITY_CODE5,SECURITY_CODE6,SECURITY_RIGHT",
                "ZZDATAAUTH WHERE LOGON_ID = " + VContexts.Quote(ZZLOGON_ID));
            // With no row, ACCESS_AUTH is replaced by an empty VContexts rather than keeping the
            // codes of an earlier call.
            ACCESS_AUTH = objRows.Count > 0 ? objRows[0] : new VContexts();
        }

        /// <summary>
        /// Reading, updating and deleting all get the same restriction.
        /// </summary>
        public void AccessCondition(Condition objCondition) { Restrict(objCondition); }
        public void UpdateCondition(Condition objCondition) { Restrict(objCondition); }
        public void DeleteCondition(Condition objCondition) { Restrict(objCondition); }

        /// <summary>
        /// Loops n from 1 to 6. Example: when only SECURITY_CODE2 is "A", only ZSECURITY_CODE2 = A
        /// is added, and the other five columns stay unfiltered.
        /// </summary>
        private void Restrict(Condition objCondition)
        {
            for (int uint_index = 1; uint_index <= 6; uint_index++)
            {
                string ustr_code = ACCESS_AUTH["SECURITY_CODE" + uint_index];
                if (ustr_code != "") objCondition.Equals("ZSECURITY_CODE" + uint_index, ustr_code);
            }
        }
    }

    /// Loads the SQL definition of a code, shipped in the application as the resource sql.CODE.sql
    public class ZZSQLStatement
    {
        public StreamContext Trans { get; set; }
        public string UID_CODE { get; set; } = "";
        public string ZZLiveBlock { get; set; } = "";
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; private set; }

        /// <summary>
        /// Looks for the resource in this class's own assembly. A missing resource throws a
        /// LogisticException with DataNotFd and the code as Refx, and in that case oZZQLite is not
        /// set.
        /// </summary>
        public void Process(string usqlCode)
        {
            Stream objStream = typeof(ZZSQLStatement).Assembly.GetManifestResourceStream("sql." + usqlCode + ".sql");
            if (objStream == null) throw new LogisticException("USQL_CODE", "DataNotFd", usqlCode);
            // Restrict is passed on as the row limit. The using block disposes of the reader once
            // the whole text is read.
            using (StreamReader objReader = new StreamReader(objStream)) oZZQLite = new ZZQLite(objReader.ReadToEnd(), Restrict);
        }
    }

    /// A SELECT TABLE.COLUMN, ... FROM ... [ORDER BY ...] statement, to which where clauses are added
    public class ZZQLite
    {
        private string _Select;
        private string _OrderBy;
        private int _Restrict;
        /// <summary>
        /// Holds finished filter text, each entry an expression that Make joins with AND;
        /// WebCellsPanel adds to it directly.
        /// </summary>
        internal List<string> XWhere = new List<string>();

        public List<AttributeMapping> AttributeMappings { get; private set; } = new List<AttributeMapping>();
        public string SQLStatement { get; private set; } = "";

        /// <summary>
        /// The statement must begin with "SELECT " and contain " FROM ", and each selected item
        /// must be TABLE.COLUMN. Example: "SELECT a.X,\n b.Y FROM a JOIN b ON ... ORDER BY a.X"
        /// gives the mappings (a,X) and (b,Y) and the ORDER BY part " ORDER BY a.X".
        /// </summary>
        internal ZZQLite(string sql, int restrict)
        {
            // Folds newlines and runs of spaces into single spaces, so the searches for " ORDER BY
            // " and " FROM " match however the resource is laid out.
            sql = Regex.Replace(sql, @"\s+", " ").Trim();
            int uint_order = sql.IndexOf(" ORDER BY ", StringComparison.OrdinalIgnoreCase);
            _Select = uint_order < 0 ? sql : sql.Substring(0, uint_order);
            _OrderBy = uint_order < 0 ? "" : sql.Substring(uint_order);
            _Restrict = restrict;
            int uint_from = _Select.IndexOf(" FROM ", StringComparison.OrdinalIgnoreCase);
            // Skips the first seven characters without checking their case, while FROM and ORDER
            // BY are found ignoring case.
            foreach (string ustr_column in _Select.Substring("SELECT ".Length, uint_from - "SELECT ".Length).Split(','))
            {
                string[] ustr_parts = ustr_column.Trim().Split('.');
                AttributeMappings.Add(new AttributeMapping { TableName = ustr_parts[0], ColumnName = ustr_parts[1], Name = ustr_parts[1] });
            }
        }

        /// The value is looked up in any of the ';'-separated columns; an empty column or value adds nothing
        public void AddXWhereClause(string kind, string columns, string value)
        {
            // The kind argument does not change the clause that is built.
            if (string.IsNullOrEmpty(columns) || string.IsNullOrEmpty(value)) return;
            List<string> ustr_any = new List<string>();
            foreach (string ustr_column in columns.Split(';'))
            {
                // Each non-blank column is cast to TEXT and matched case-insensitively against the
                // value wrapped in % wildcards. Example: columns "a.X;b.Y" and value "ab" give
                // (CAST(a.X AS TEXT) ILIKE '%ab%' OR CAST(b.Y AS TEXT) ILIKE '%ab%').
                if (ustr_column.Trim() != "") ustr_any.Add("CAST(" + ustr_column + " AS TEXT) ILIKE " + VContexts.Quote("%" + value + "%"));
            }
            if (ustr_any.Count > 0) XWhere.Add("(" + string.Join(" OR ", ustr_any) + ")");
        }

        /// <summary>
        /// Must run after every clause has been added; SQLStatement stays "" until then. Example: a
        /// restrict of 20 gives "SELECT ... WHERE c1 AND c2 ORDER BY a.X LIMIT 20", and a restrict
        /// of 0 adds no LIMIT.
        /// </summary>
        public void Make()
        {
            SQLStatement = _Select + (XWhere.Count > 0 ? " WHERE " + string.Join(" AND ", XWhere) : "") + _OrderBy + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
        }
    }

    public class ZZCOLUMN
    {
        public StreamContext Trans { get; set; }
        public bool PK_COLUMN_BIT { get; private set; }

        /// Reads the column's definition: PK_COLUMN_BIT tells whether it is part of the table's primary key
        public void getDefault(string table, string column)
        {
            // Queries the PostgreSQL catalog for the table's primary-key index. The names are
            // lowercased because unquoted identifiers are stored in lower case. An unknown table
            // makes to_regclass yield null, so nothing matches and the result is false. Each call
            // replaces the value left by the previous call.
            PK_COLUMN_BIT = VContexts.Rows(Trans, "a.attname", "pg_index i JOIN pg_attribute a ON a.attrelid = i.indrelid AND a.attnum = ANY(i.indkey) WHERE i.indisprimary AND i.indrelid = to_regclass("
                + VContexts.Quote(table.ToLowerInvariant()) + ") AND a.attname = " + VContexts.Quote(column.ToLowerInvariant())).Count > 0;
        }
    }

    public class ZZHDKeyLib
    {
        public StreamContext Trans { get; set; }
    }

    /// The signed-in sessions (live blocks); signing in is not part of this program
    public class XLiveManagement
    {
        /// <summary>
        /// A single instance created once, so a DbName set by one caller applies to every later
        /// caller.
        /// </summary>
        private static XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance() { return _Instance; }

        public string DbName { get; set; } = "";

        /// LOGON_ID and LOGON_LANG of the live block
        public VContexts this[string liveBlock]
        {
            // Each read runs a fresh query on its own StreamContext; an unknown live block gives
            // an empty VContexts.
            get
            {
                List<VContexts> objRows = VContexts.Rows(new StreamContext(DbName), "LOGON_ID,LOGON_LANG", "ZZLIVEBLOCK WHERE LIVE_BLOCK = " + VContexts.Quote(liveBlock));
                return objRows.Count > 0 ? objRows[0] : new VContexts();
            }
        }
    }

    /// The user-defined fields configured for a UID
    public class ZZCDF
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS { get; private set; } = new List<VContexts>();

        /// <summary>
        /// Replaces ZZCDFS with the UID's rows in ORDINAL order.
        /// </summary>
        public void Process()
        {
            ZZCDFS = VContexts.Rows(Trans, "CDF_CODE,CDF_NAME01,CDF_TP_CODE,CDF_LENGTH,DECIMAL_POINT,STATUS_CODE,COLUMN_NULLABLE,LABEL_ID,ORDINAL",
                "ZZCDF WHERE UID_CODE = " + VContexts.Quote(UID_CODE) + " ORDER BY ORDINAL");
        }
    }

    /// The buttons of the ';'-separated button sets BTNS_CODE, of the class BTN_CLASS_CODE when one is given
    public class ZZBTNS
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string BTN_CLASS_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string DATA_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public Ixlelin.Framework.UI.WebBTNS BTNS { get; private set; }

        /// <summary>
        /// Builds a new WebBTNS on each call. The sets are read in the order listed, with rows
        /// ordered by ORDINAL within each set. Example: "MAIN;;NAV" queries MAIN and then NAV, and
        /// the empty entry is skipped.
        /// </summary>
        public void Process()
        {
            BTNS = new Ixlelin.Framework.UI.WebBTNS();
            foreach (string ustr_code in BTNS_CODE.Split(';'))
            {
                if (ustr_code == "") continue;
                // The BTN_CLASS_CODE filter is added only when that property is non-empty.
                BTNS.AddRange(VContexts.Rows(Trans, "EVENT_ARGS,EVENT_STATUS,CAPTION", "ZZBTNS WHERE BTNS_CODE = " + VContexts.Quote(ustr_code)
                    + (BTN_CLASS_CODE != "" ? " AND BTN_CLASS_CODE = " + VContexts.Quote(BTN_CLASS_CODE) : "") + " ORDER BY ORDINAL"));
            }
        }
    }
}
