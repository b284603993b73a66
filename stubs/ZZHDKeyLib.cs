// Replaces the missing framework class Ixlelin.Framework.ZZHDKeyLib.
using System.Linq;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>
    /// Document numbers: counts LAST_NO of ZZHDKEY (COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE) up inside
    /// the caller's transaction; ORD_NO is ODTP_CODE followed by the number in six digits.
    /// </summary>
    public class ZZHDKeyLib
    {
        public StreamContext Trans { get; set; }
        public string COMP_CODE { get; set; } = "";
        public string ODTP_CODE { get; set; } = "";
        public string ODTP_CLASS_CODE { get; set; } = "";
        public string ORD_NO { get; set; } = "";

        public void Process()
        {
            var row = Trans.Rows("UPDATE ZZHDKEY SET LAST_NO = LAST_NO + 1 WHERE COMP_CODE = @p0 AND ODTP_CODE = @p1 AND ODTP_CLASS_CODE = @p2 RETURNING LAST_NO",
                COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE).FirstOrDefault();
            if (row == null)
                Trans.Execute("INSERT INTO ZZHDKEY (COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE, LAST_NO) VALUES (@p0, @p1, @p2, 1)", COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE);
            ORD_NO = ODTP_CODE + (row == null ? 1 : row.getInteger("LAST_NO")).ToString("D6");
        }
    }
}
