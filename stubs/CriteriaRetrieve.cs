// Replaces the missing framework class Dot.StreamObject.CriteriaRetrieve.
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;

namespace Dot.StreamObject
{
    /// <summary>A query on the table of an entity type: its condition, order and row limit (Top 0 = no limit).</summary>
    public class CriteriaRetrieve
    {
        private readonly Condition _Condition = new Condition();
        private readonly List<string> _OrderBy = new List<string>();

        public Type EntityType { get; }
        public int Top { get; set; }

        public CriteriaRetrieve(Type type)
        {
            EntityType = type;
        }

        public Condition NewCondition()
        {
            return _Condition;
        }

        public void OrderBy(string column, bool ascending)
        {
            _OrderBy.Add(Condition.Column(column) + (ascending ? " ASC" : " DESC"));
        }

        internal void Build(NpgsqlCommand command)
        {
            string where = _Condition.Build(command);
            command.CommandText = "SELECT * FROM " + Condition.Column(EntityObject.TableOf(EntityType))
                + (where == "" ? "" : " WHERE " + where)
                + (_OrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", _OrderBy))
                + (Top > 0 ? " LIMIT " + Top : "");
        }
    }
}
