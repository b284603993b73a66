// Replaces the missing framework class Ixlelin.Framework.Business.BLogic.
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>Base of a screen's model: its transaction and the signed-in user.</summary>
    public class BLogic
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; } = "";
        public string ZZLOGON_ID { get; set; } = "";
    }
}
