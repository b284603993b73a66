// Replaces the missing framework class Ixlelin.Framework.ZZBTNS.
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.UI;

namespace Ixlelin.Framework
{
    /// <summary>
    /// The buttons of the button sets in BTNS_CODE (';' list) and class BTN_CLASS_CODE (empty: any),
    /// rows of ZZBTNS; one that needs a record only when DATA_STATUS_CODE is Verified. BTNS is null without one.
    /// </summary>
    public class ZZBTNS
    {
        public string BTNS_CODE { get; set; } = "";
        public string BTN_CLASS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string DATA_STATUS_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebBTNS BTNS { get; set; }

        public void Process()
        {
            WebBTNS buttons = new WebBTNS();
            buttons.AddRange(Trans.Rows("SELECT * FROM ZZBTNS WHERE BTNS_CODE = ANY(@p0) AND (@p1 = '' OR BTN_CLASS_CODE = @p1) ORDER BY ORDINAL",
                BTNS_CODE.Split(';').Where(c => c != "").ToArray(), BTN_CLASS_CODE)
                .Where(b => !b.getBoolean("NEEDS_RECORD") || DATA_STATUS_CODE == ZZeEditStatus.Verified.ToString()));
            BTNS = buttons.Count == 0 ? null : buttons;
        }
    }
}
