// Replaces the missing framework class Ixlelin.Framework.ZZQLite.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>
    /// A stored query: its select items as AttributeMappings, where clauses on its own columns, and
    /// the statement that Make builds; the values wait on the StreamContext for QueryRows to bind.
    /// </summary>
    public class ZZQLite
    {
        private readonly StreamContext _Trans;
        private readonly string _Text;
        private readonly int _Restrict;
        private readonly List<string> _Where = new List<string>();

        public List<AttributeMapping> AttributeMappings { get; } = new List<AttributeMapping>();
        public string SQLStatement { get; private set; } = "";

        public ZZQLite(StreamContext trans, string text, int restrict)
        {
            _Trans = trans;
            _Text = text.Trim().TrimEnd(';');
            _Restrict = restrict;
            Match select = Regex.Match(_Text, @"^SELECT\s+(.*?)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            foreach (string item in select.Groups[1].Value.Split(','))
            {
                string[] parts = item.Trim().ToUpperInvariant().Split('.');
                AttributeMappings.Add(new AttributeMapping { TableName = parts.Length > 1 ? parts[0] : "", ColumnName = parts.Last(), Name = parts.Last() });
            }
        }

        /// <summary>
        /// Kind "": the column contains the value; "ZZLOOKUP_ANY_COLUMN": any column of the ';' list
        /// does. Nothing for an empty column or value, or a column that is not the query's.
        /// </summary>
        public void AddXWhereClause(string kind, string column, string value)
        {
            if (string.IsNullOrEmpty(column) || string.IsNullOrEmpty(value))
                return;
            List<string> columns = (kind == "ZZLOOKUP_ANY_COLUMN" ? column.Split(';') : new[] { column })
                .Select(Find).Where(c => c != null).ToList();
            if (columns.Count == 0)
                return;
            string name = "@z" + _Trans.Values.Count + "z";
            _Trans.Values[name] = "%" + Condition.Like(value) + "%";
            _Where.Add("(" + string.Join(" OR ", columns.Select(c => "CAST(" + Condition.Column(c) + " AS TEXT) ILIKE " + name)) + ")");
        }

        public void Make()
        {
            SQLStatement = "SELECT * FROM (" + _Text + ") ZZQ"
                + (_Where.Count == 0 ? "" : " WHERE " + string.Join(" AND ", _Where))
                + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
        }

        /// <summary>The query's column for TABLE.COLUMN or COLUMN, or null.</summary>
        private string Find(string column)
        {
            string[] parts = column.Trim().ToUpperInvariant().Split('.');
            AttributeMapping found = AttributeMappings.FirstOrDefault(a => a.ColumnName == parts.Last()
                && (parts.Length == 1 || a.TableName == parts[0]));
            return found?.ColumnName;
        }
    }
}
