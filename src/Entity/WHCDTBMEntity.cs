using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>One warehouse of WHCDTBM, by its code.</summary>
    public class WHCDTBMEntity : EntityObject
    {
        [AttributeMapping(TableName = "WHCDTBM", ColumnName = "WH_CODE")]
        public String WH_CODE { get; set; } = "";
    }
}
