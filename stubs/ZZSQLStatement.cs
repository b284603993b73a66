// Replaces the missing framework class Ixlelin.Framework.ZZSQLStatement.
using System.Linq;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>Reads a screen's query (USQL_CODE, SQL_TEXT) from ZZSQL into oZZQLite, limited to Restrict rows when set.</summary>
    public class ZZSQLStatement
    {
        public StreamContext Trans { get; set; }
        public string UID_CODE { get; set; } = "";
        public string ZZLiveBlock { get; set; } = "";
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; set; }

        public void Process(string code)
        {
            var row = Trans.Rows("SELECT SQL_TEXT FROM ZZSQL WHERE USQL_CODE = @p0", code).FirstOrDefault();
            if (row == null)
                throw new LogisticException(code, "DataNotFd", "ZZSQL");
            oZZQLite = new ZZQLite(Trans, row.getValue("SQL_TEXT"), Restrict);
        }
    }
}
