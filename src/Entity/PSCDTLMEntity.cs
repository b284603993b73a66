using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>One detail line of PSCDTLM, keyed by its header's PSC_NO and a line number.</summary>
    public class PSCDTLMEntity : EntityObject
    {
        [AttributeMapping(TableName = "PSCDTLM", ColumnName = "PSC_NO")]
        public String PSC_NO { get; set; } = "";
        [AttributeMapping(TableName = "PSCDTLM", ColumnName = "LINE_NO")]
        public int LINE_NO { get; set; }
    }
}
