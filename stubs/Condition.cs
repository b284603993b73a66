// Replaces the missing framework class Dot.StreamObject.Condition.
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;

namespace Dot.StreamObject
{
    /// <summary>
    /// A where clause: its own terms are ANDed; its nested conditions are ORed with each other and
    /// the group is ANDed with the rest. Values always go as parameters.
    /// </summary>
    public class Condition
    {
        private readonly List<Func<NpgsqlCommand, string>> _Terms = new List<Func<NpgsqlCommand, string>>();
        private readonly List<Condition> _Nested = new List<Condition>();

        public void Equals(string column, object value) { Add(column, "{0} = {1}", value); }
        public void GreaterThan(string column, object value) { Add(column, "{0} > {1}", value); }
        public void LessThan(string column, object value) { Add(column, "{0} < {1}", value); }

        /// <summary>The column contains the value, case-insensitive.</summary>
        public void Expression(string column, object value)
        {
            Add(column, "CAST({0} AS TEXT) ILIKE {1}", "%" + Like(Convert.ToString(value)) + "%");
        }

        public Condition NewCondition()
        {
            Condition condition = new Condition();
            _Nested.Add(condition);
            return condition;
        }

        private void Add(string column, string format, object value)
        {
            if (string.IsNullOrEmpty(column))
                return;
            _Terms.Add(command => string.Format(format, Column(column), Parameter(command, value)));
        }

        /// <summary>The SQL of this condition with its values added to the command; "" when it holds nothing.</summary>
        internal string Build(NpgsqlCommand command)
        {
            List<string> parts = _Terms.Select(term => term(command)).ToList();
            List<string> nested = _Nested.Select(c => c.Build(command)).Where(s => s != "").ToList();
            if (nested.Count > 0)
                parts.Add("(" + string.Join(" OR ", nested.Select(s => "(" + s + ")")) + ")");
            return string.Join(" AND ", parts);
        }

        /// <summary>A column written COLUMN or TABLE.COLUMN, quoted as PostgreSQL folds it.</summary>
        internal static string Column(string column)
        {
            return string.Join(".", column.Trim().Split('.').Select(p => "\"" + p.ToLowerInvariant().Replace("\"", "\"\"") + "\""));
        }

        internal static string Parameter(NpgsqlCommand command, object value)
        {
            string name = "@p" + command.Parameters.Count;
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            return name;
        }

        internal static string Like(string value)
        {
            return value.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }
    }
}
