/*
 * Shared helpers for a web application: conversions between strings, dates and booleans, lookups
 * of request and configuration values, console tracing, and case-insensitive maps of named values.
 * VContexts is the common container: Spliter fills one from delimited text, Rows fills a list of
 * them from a query, and Wxf keeps one for each in-memory row. Missing or null entries read as "".
 * Failed conversions fall back to "", 0, false or default(DateTime) instead of throwing, except
 * for base64 decoding in Spliter.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;

using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    public class Util
    {
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }

    public class ZZGeneral
    {
        public static string Base64Encoder(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        /// The current request's value, or ""
        public static string XRequest(string name)
        {
            // Outside a request, where there is no current context, this gives "" instead of
            // failing; the request indexer searches the query string, form, cookies and server
            // variables in turn.
            return HttpContext.Current == null ? "" : HttpContext.Current.Request[name] ?? "";
        }

        /// The configured database name, which names its connection string
        public static string DbName()
        {
            return ConfigurationManager.AppSettings["DbName"] ?? "";
        }
    }

    public class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string file, string message)
        {
            // Debug lines are written only while the static flag is set, but Error always writes
            // to standard error.
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(file + " DEBUG " + message);
        }

        public static void Error(string file, object message)
        {
            Console.Error.WriteLine(file + " ERROR " + message);
        }
    }

    public class XConvert
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }

        public string ToString(string value) { return value ?? ""; }
        public string ToString(bool value) { return value ? "True" : "False"; }

        /// An unset DateTime gives ""
        public string ToString(DateTime value)
        {
            // The format is fixed by the invariant culture, so the output does not change with the
            // server culture.
            return value == default(DateTime) ? "" : value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public string ToDateTimeString(DateTime value)
        {
            return value == default(DateTime) ? "" : value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public DateTime ToDateTime(string value)
        {
            DateTime udt_value;
            // Any string that fails to parse, including null or "", yields default(DateTime),
            // which the ToString overloads turn back into "".
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out udt_value) ? udt_value : default(DateTime);
        }

        public bool ToBoolean(string value) { return IsTrue(value); }

        internal static bool IsTrue(string value)
        {
            // Trimming and upper-casing make " yes " and "True" both true; anything else, such as
            // "1" or "Y", is false.
            string ustr_value = (value ?? "").Trim().ToUpperInvariant();
            return ustr_value == "TRUE" || ustr_value == "YES";
        }
    }

    /// Reads what PK_DATA writes: parts joined by Separator, each KEY Separatorb value, base64 when DecodeBase64
    public class Spliter
    {
        private string _Text;
        private VContexts _Values = new VContexts();

        public char Separator { get; set; } = '|';
        public char Separatorb { get; set; } = '=';
        public bool DecodeBase64 { get; set; }

        public Spliter(string text)
        {
            _Text = text ?? "";
        }

        public void Split()
        {
            foreach (string ustr_part in _Text.Split(Separator))
            {
                // Empty parts, such as those from a trailing separator or "||", are skipped.
                if (ustr_part == "") continue;
                // A part that is not valid base64 makes Convert.FromBase64String throw, which ends
                // the whole split.
                string ustr_pair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(ustr_part)) : ustr_part;
                // Only the first Separatorb splits key from value, so "B=x=y" stores B as "x=y". A
                // part with no separator, or one that starts with it, is dropped. A repeated key
                // keeps its last value.
                int uint_index = ustr_pair.IndexOf(Separatorb);
                if (uint_index > 0) _Values[ustr_pair.Substring(0, uint_index)] = ustr_pair.Substring(uint_index + 1);
            }
        }

        /// <summary>
        /// Before Split runs, and for any unknown key, the indexer reads "".
        /// </summary>
        public string this[string key] { get { return _Values[key]; } }
    }

    /// Named values; a missing name reads as ""
    public class VContexts : Dictionary<string, string>
    {
        /// <summary>
        /// Keys compare ordinally and ignore case, so "Name" and "NAME" are the same entry.
        /// </summary>
        public VContexts() : base(StringComparer.OrdinalIgnoreCase) { }

        public new string this[string key]
        {
            // Unlike the base Dictionary indexer, a missing key or a stored null gives "" instead
            // of throwing.
            get { string ustr_value; return TryGetValue(key, out ustr_value) && ustr_value != null ? ustr_value : ""; }
            set { base[key] = value; }
        }

        public string getValue(string key) { return this[key]; }

        public int getInteger(string key)
        {
            int uint_value;
            // A missing key reads as "" and fails TryParse, so it gives 0, as do "abc" and values
            // outside the int range.
            return int.TryParse(this[key], out uint_value) ? uint_value : 0;
        }

        public bool getBoolean(string key) { return XConvert.IsTrue(this[key]); }

        internal static string Quote(string value)
        {
            // The value is wrapped in single quotes with inner quotes doubled, so it's becomes
            // 'it''s', and null becomes ''.
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        /// The rows of SELECT columns FROM source, each keyed by the column names
        internal static List<VContexts> Rows(StreamContext trans, string columns, string source)
        {
            QueryRows objSelect = new QueryRows(trans);
            objSelect.CommandText = "SELECT " + columns + " FROM " + source;
            objSelect.Open();
            // Each value is keyed by the position of its trimmed column name, so "A, B" maps field
            // 0 to "A" and field 1 to "B"; a column expression that itself contains a comma would
            // shift these keys.
            string[] ustr_names = columns.Split(',');
            List<VContexts> objRows = new List<VContexts>();
            for (; !objSelect.EOF; objSelect.MoveNext())
            {
                VContexts objRow = new VContexts();
                for (int uint_index = 0; uint_index < ustr_names.Length; uint_index++) objRow[ustr_names[uint_index].Trim()] = Convert.ToString(objSelect[uint_index], CultureInfo.InvariantCulture);
                objRows.Add(objRow);
            }
            objSelect.Close();
            return objRows;
        }
    }

    /// Rows of a query in memory, each with its PK_DATA
    public class Wxf
    {
        private VContexts _Row = new VContexts();

        public List<string> Columns { get; private set; } = new List<string>();
        public List<VContexts> Rows { get; private set; } = new List<VContexts>();

        public void XDeclareStart()
        {
            // The row in progress is not reset here; only AddNew replaces it.
            Columns.Clear();
            Rows.Clear();
        }

        public void XDeclare(AttributeMapping attribute) { Columns.Add(attribute.Name); }
        public void XDeclareFinal() { }
        /// <summary>
        /// For each row, call AddNew, set its fields through the indexer, then call Update. Update
        /// appends the same object, so calling Update again without AddNew adds that row twice.
        /// </summary>
        public void AddNew() { _Row = new VContexts(); }
        public void Update() { Rows.Add(_Row); }

        public object this[string name]
        {
            get { return _Row[name]; }
            // Values are stored as invariant-culture strings, so 1.5 is kept as "1.5" on any
            // server, and reading it back returns a string.
            set { _Row[name] = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        public string PK_DATA
        {
            get { return _Row["PK_DATA"]; }
            set { _Row["PK_DATA"] = value; }
        }
    }
}
