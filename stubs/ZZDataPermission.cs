// Replaces the missing framework class Ixlelin.Framework.ZZDataPermission.
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    /// <summary>
    /// A user's data filter per table: the row (LOGON_ID, TABLE_NAME) of ZZDATAAUTH with its
    /// SECURITY_CODE1..6 and SECURITY_RIGHT, matched against a row's ZSECURITY_CODE1..6 and ZSECURITY_RIGHT.
    /// </summary>
    public class ZZDataPermission
    {
        public string ZZLiveBlock { get; set; } = "";
        public string ZZLOGON_ID { get; set; } = "";
        public string TABLE_NAME { get; set; } = "";
        public StreamContext Trans { get; set; }
        public VContexts ACCESS_AUTH { get; set; } = new VContexts();

        /// <summary>Loads the user's row for TABLE_NAME into ACCESS_AUTH; no row gives empty codes and right 0.</summary>
        public void DataAccessRight()
        {
            ACCESS_AUTH = Auth();
        }

        /// <summary>Restricts to rows with each security code that the user's row for TABLE_NAME sets.</summary>
        public void AccessCondition(Condition condition)
        {
            Codes(condition, Auth());
        }

        public void UpdateCondition(Condition condition)
        {
            Codes(condition, ACCESS_AUTH);
            condition.LessThan("ZSECURITY_RIGHT", ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
        }

        public void DeleteCondition(Condition condition)
        {
            UpdateCondition(condition);
        }

        private VContexts Auth()
        {
            VContexts auth = Trans.Rows("SELECT * FROM ZZDATAAUTH WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID ?? "", TABLE_NAME).FirstOrDefault();
            return auth ?? new VContexts { ["SECURITY_RIGHT"] = "0" };
        }

        private static void Codes(Condition condition, VContexts auth)
        {
            for (int n = 1; n <= 6; n++)
            {
                if (auth.getValue("SECURITY_CODE" + n) != "")
                    condition.Equals("ZSECURITY_CODE" + n, auth.getValue("SECURITY_CODE" + n));
            }
        }
    }
}
