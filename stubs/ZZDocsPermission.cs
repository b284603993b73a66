// Replaces the missing framework class Ixlelin.Framework.ZZDocsPermission.
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>A user's rights on a screen: rows (UID_CODE, LOGON_ID, RIGHT_CODE) of ZZDOCSRIGHT.</summary>
    public class ZZDocsPermission
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }

        public bool AccessRight(string uid, string logonId, string right)
        {
            return Trans.Rows("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
                uid, logonId ?? "", right).Count > 0;
        }
    }
}
