// Replaces the missing framework class Ixlelin.Framework.ZZCOLUMN.
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>Facts of a table column; PK_COLUMN_BIT tells a primary key column, from the database.</summary>
    public class ZZCOLUMN
    {
        public StreamContext Trans { get; set; }
        public bool PK_COLUMN_BIT { get; set; }

        public void getDefault(string table, string column)
        {
            PK_COLUMN_BIT = Trans.Keys(table).Contains(column.ToLowerInvariant());
        }
    }
}
