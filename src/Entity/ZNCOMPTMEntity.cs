using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>One company of ZNCOMPTM, by its code.</summary>
    public class ZNCOMPTMEntity : EntityObject
    {
        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "COMP_CODE")]
        public String COMP_CODE { get; set; } = "";
    }
}
