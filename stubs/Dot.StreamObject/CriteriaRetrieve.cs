// Stand-in for the Dot.StreamObject library: criteria, conditions and entity mapping of its data layer.
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
    public class EntityObject
    {
        public bool Verified { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string Name { get; set; } = "";
        public string TableName { get; set; } = "";
        public string ColumnName { get; set; } = "";
    }

    public class CriteriaRetrieve
    {
        internal Type EntityType;
        private List<Condition> _Conditions = new List<Condition>();
        private List<string> _OrderBy = new List<string>();

        /// Rows read at most, 0 for no limit
        public int Top { get; set; }

        public CriteriaRetrieve(Type entityType)
        {
            EntityType = entityType;
        }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            _Conditions.Add(objCondition);
            return objCondition;
        }

        public void OrderBy(string column, bool ascending)
        {
            _OrderBy.Add(column + (ascending ? " ASC" : " DESC"));
        }

        internal string Sql(List<object> args)
        {
            List<string> ustr_where = new List<string>();
            foreach (Condition objCondition in _Conditions)
            {
                string ustr_sql = objCondition.Sql(args);
                if (ustr_sql != "") ustr_where.Add(ustr_sql);
            }
            return (ustr_where.Count > 0 ? " WHERE " + string.Join(" AND ", ustr_where) : "")
                + (_OrderBy.Count > 0 ? " ORDER BY " + string.Join(", ", _OrderBy) : "")
                + (Top > 0 ? " LIMIT " + Top : "");
        }
    }

    /// Its own terms are AND-ed; its sub-conditions are OR-ed with one another, and that group is AND-ed with the terms
    public class Condition
    {
        private List<KeyValuePair<string, object>> _Terms = new List<KeyValuePair<string, object>>();
        private List<Condition> _Conditions = new List<Condition>();

        public void Equals(string column, object value) { _Terms.Add(new KeyValuePair<string, object>(column + " = ", value)); }
        public void GreaterThan(string column, object value) { _Terms.Add(new KeyValuePair<string, object>(column + " > ", value)); }
        public void LessThan(string column, object value) { _Terms.Add(new KeyValuePair<string, object>(column + " < ", value)); }

        /// A lookup match: the column (TABLE.COLUMN or COLUMN) contains the data; an empty column adds nothing
        public void Expression(string column, string data)
        {
            if (column == "") return;
            _Terms.Add(new KeyValuePair<string, object>("CAST(" + column + " AS TEXT) ILIKE ", "%" + data + "%"));
        }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            _Conditions.Add(objCondition);
            return objCondition;
        }

        internal string Sql(List<object> args)
        {
            List<string> ustr_terms = new List<string>();
            foreach (KeyValuePair<string, object> objTerm in _Terms)
            {
                args.Add(objTerm.Value);
                ustr_terms.Add(objTerm.Key + "@p" + (args.Count - 1));
            }
            List<string> ustr_any = new List<string>();
            foreach (Condition objCondition in _Conditions)
            {
                string ustr_sql = objCondition.Sql(args);
                if (ustr_sql != "") ustr_any.Add(ustr_sql);
            }
            if (ustr_any.Count > 0) ustr_terms.Add("(" + string.Join(" OR ", ustr_any) + ")");
            return ustr_terms.Count > 0 ? "(" + string.Join(" AND ", ustr_terms) + ")" : "";
        }
    }

    /// The rows of a plain SQL query, read into memory at Open so that no connection stays open
    public class QueryRows
    {
        private StreamContext _Trans;
        private List<object[]> _Rows = new List<object[]>();
        private int _Index;

        public string CommandText { get; set; } = "";
        public int Top { get; set; }

        public QueryRows(StreamContext trans)
        {
            _Trans = trans;
        }

        public void Open()
        {
            _Rows = _Trans.Rows(CommandText, new List<object>(), Top);
            _Index = 0;
        }

        public bool EOF { get { return _Index >= _Rows.Count; } }
        public void MoveNext() { _Index++; }
        public object this[int index] { get { return _Rows[_Index][index]; } }
        public void Close() { _Rows.Clear(); }
    }
}
