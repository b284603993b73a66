// Replaces the missing framework class Ixlelin.Framework.UI.dbToolbar.
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>The standard toolbar: the buttons of the sets in BTNS_CODE, read through ZZBTNS.</summary>
    public class dbToolbar
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string DATA_STATUS_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebBTNS XWebBTNS { get; set; } = new WebBTNS();

        public void Process()
        {
            ZZBTNS buttons = new ZZBTNS { BTNS_CODE = BTNS_CODE, UID_CODE = UID_CODE, DATA_STATUS_CODE = DATA_STATUS_CODE, Trans = Trans };
            buttons.Process();
            XWebBTNS = buttons.BTNS ?? new WebBTNS();
        }
    }
}
