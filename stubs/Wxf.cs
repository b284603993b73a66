// Replaces the missing framework class Ixlelin.Framework.Util.Wxf.
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    /// <summary>Rows of named values with the columns declared first; each kept row has its key PK_DATA.</summary>
    public class Wxf
    {
        private VContexts _Row;

        public List<AttributeMapping> Columns { get; } = new List<AttributeMapping>();
        public List<VContexts> Rows { get; } = new List<VContexts>();

        public void XDeclareStart()
        {
            Columns.Clear();
        }

        public void XDeclare(AttributeMapping column)
        {
            Columns.Add(column);
        }

        /// <summary>Ends the declaration: rows kept before it no longer fit the columns.</summary>
        public void XDeclareFinal()
        {
            Rows.Clear();
        }

        public void AddNew()
        {
            _Row = new VContexts();
        }

        public object this[string name]
        {
            get { return _Row.getValue(name); }
            set { _Row[name] = Convert.ToString(value); }
        }

        /// <summary>The key of the row being written, as ZZGeneral.Base64Encoder("COLUMN=value") pieces joined by '|'.</summary>
        public string PK_DATA
        {
            get { return _Row.getValue("PK_DATA"); }
            set { _Row["PK_DATA"] = value; }
        }

        public void Update()
        {
            Rows.Add(_Row);
        }
    }
}
