// Replaces the missing framework class Dot.StreamObject.EntityObject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dot.StreamObject
{
    /// <summary>
    /// Base of every entity. Verified is true once the row was read from or written to the database.
    /// </summary>
    public class EntityObject
    {
        public bool Verified { get; set; }

        internal static string TableOf(Type type)
        {
            return Columns(type).Select(c => c.Value.TableName).First();
        }

        /// <summary>The mapped properties of a type, each with its mapping.</summary>
        internal static List<KeyValuePair<PropertyInfo, AttributeMapping>> Columns(Type type)
        {
            return type.GetProperties()
                .Select(p => new KeyValuePair<PropertyInfo, AttributeMapping>(p, p.GetCustomAttribute<AttributeMapping>()))
                .Where(p => p.Value != null).ToList();
        }

        /// <summary>Sets a property from a database value: NULL reads as "" for strings, MinValue for dates, 0 for numbers.</summary>
        internal static void SetValue(object entity, PropertyInfo property, object value)
        {
            Type type = property.PropertyType;
            if (value == null || value is DBNull)
                value = type == typeof(string) ? "" : Activator.CreateInstance(type);
            property.SetValue(entity, type == typeof(string) ? value.ToString() : Convert.ChangeType(value, type));
        }
    }
}
