using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>One order type of ZUODTPTM, by its code.</summary>
    public class ZUODTPTMEntity : EntityObject
    {
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_CODE")]
        public String ODTP_CODE { get; set; } = "";
    }
}
