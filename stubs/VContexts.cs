// Replaces the missing framework class Ixlelin.Framework.Util.VContexts.
using System;
using System.Collections.Generic;

namespace Ixlelin.Framework.Util
{
    /// <summary>Named string values, names without regard to case; a name not set reads as "".</summary>
    public class VContexts : Dictionary<string, string>
    {
        public VContexts() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        public new string this[string name]
        {
            get { return getValue(name); }
            set { base[name] = value ?? ""; }
        }

        public string getValue(string name)
        {
            string value;
            return TryGetValue(name, out value) ? value : "";
        }

        public int getInteger(string name)
        {
            int value;
            return int.TryParse(getValue(name), out value) ? value : 0;
        }

        /// <summary>True for "YES" or "TRUE", in any case.</summary>
        public bool getBoolean(string name)
        {
            string value = getValue(name).ToUpperInvariant();
            return value == "YES" || value == "TRUE";
        }
    }
}
