// Replaces the missing framework class Ixlelin.Framework.ZZDefault.
using System.Linq;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>A screen's field defaults: rows (UID_CODE, FIELD_NAME, DEFAULT_VALUE) of ZZDEFAULT.</summary>
    public class ZZDefault
    {
        public string UID_CODE { get; set; } = "";
        public string ZZLiveBlock { get; set; } = "";
        public string ZZLOGON_ID { get; set; } = "";
        public StreamContext Trans { get; set; }

        /// <summary>A stored default fills an empty value; a value that is there stays.</summary>
        public string getDefault(string field, string value)
        {
            if (!string.IsNullOrEmpty(value))
                return value;
            var row = Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND FIELD_NAME = @p1", UID_CODE, field).FirstOrDefault();
            return row == null ? value : row.getValue("DEFAULT_VALUE");
        }
    }
}
