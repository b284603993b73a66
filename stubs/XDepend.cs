// Replaces the missing framework class Ixlelin.Framework.XDepend.
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    /// <summary>A screen's field dependencies, rows (UID_CODE, FIELD_NAME, DEPEND_NAME) of ZZXDEPEND.</summary>
    public class XDepend
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public List<VContexts> Depends { get; set; } = new List<VContexts>();

        public void Process()
        {
            Depends = Trans.Rows("SELECT * FROM ZZXDEPEND WHERE UID_CODE = @p0", UID_CODE);
        }
    }
}
