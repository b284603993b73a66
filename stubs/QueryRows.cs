// Replaces the missing framework class Dot.StreamObject.QueryRows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dot.StreamObject
{
    /// <summary>
    /// Reads the rows of CommandText, at most Top of them (0 = all), binding the values that ZZQLite
    /// left on the same StreamContext.
    /// </summary>
    public class QueryRows
    {
        private readonly StreamContext _Trans;
        private List<object[]> _Rows = new List<object[]>();
        private int _Position;

        public string CommandText { get; set; } = "";
        public int Top { get; set; }

        public QueryRows(StreamContext trans)
        {
            _Trans = trans;
        }

        public bool EOF
        {
            get { return _Position >= _Rows.Count; }
        }

        /// <summary>The value of column i of the current row; NULL reads as "".</summary>
        public object this[int i]
        {
            get { return _Rows[_Position][i] is DBNull ? "" : _Rows[_Position][i]; }
        }

        public void Open()
        {
            _Position = 0;
            _Rows = _Trans.Run(command =>
            {
                command.CommandText = CommandText;
                foreach (var value in _Trans.Values.Where(v => CommandText.Contains(v.Key)))
                    command.Parameters.AddWithValue(value.Key, value.Value);
                List<object[]> rows = new List<object[]>();
                using (IDataReader reader = command.ExecuteReader())
                {
                    while ((Top <= 0 || rows.Count < Top) && reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
                return rows;
            });
        }

        public void MoveNext()
        {
            _Position++;
        }

        public void Close()
        {
            _Rows = new List<object[]>();
            _Position = 0;
        }
    }
}
