// Replaces the missing framework class Dot.StreamObject.AttributeMapping.
using System;

namespace Dot.StreamObject
{
    /// <summary>
    /// Marks a property as a table column, and describes a query column (Name, TableName, ColumnName).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string Name { get; set; } = "";
        public string TableName { get; set; } = "";
        public string ColumnName { get; set; } = "";
    }
}
