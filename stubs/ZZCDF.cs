// Replaces the missing framework class Ixlelin.Framework.ZZCDF.
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    /// <summary>A screen's user-defined fields, rows of ZZCDF in ORDINAL order, one VContexts each.</summary>
    public class ZZCDF
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS { get; set; } = new List<VContexts>();

        public void Process()
        {
            ZZCDFS = Trans.Rows("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }
}
