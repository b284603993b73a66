// Replaces the missing framework class Ixlelin.Framework.XOption.
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>A screen's options; this screen only names it.</summary>
    public class XOption
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
    }
}
