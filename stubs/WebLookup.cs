// Replaces the missing framework class Ixlelin.Framework.UI.WebLookup.
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>The quick search text box; XWebOption is its column list.</summary>
    public class WebLookup
    {
        public string Name { get; set; } = "Txt_Quick_Lookup";
        public string Text { get; set; } = "";
        public string UGET_CODE { get; set; } = "";
        public string DbName { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebOption XWebOption { get; set; }
    }
}
