// Replaces the missing framework class Ixlelin.Framework.Business.XEventArgs.
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>What the controller asks of the model: the action, its status and named data (Top 0 = no limit).</summary>
    public class XEventArgs
    {
        public string UDEF_CODE { get; set; } = "";
        public string Events { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string Sender { get; set; } = "";
        public int Top { get; set; }
        public VContexts Data { get; } = new VContexts();
    }
}
