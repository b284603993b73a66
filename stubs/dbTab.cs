// Replaces the missing framework class Ixlelin.Framework.UI.dbTab.
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>A screen's tabs, rows (UID_CODE, TAB_UID, CAPTION, ORDINAL) of ZZTAB, and the panels that carry them.</summary>
    public class dbTab
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; set; } = new WebPanels();

        public void Create()
        {
            Panels = new WebPanels { Tabs = Trans.Rows("SELECT * FROM ZZTAB WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE) };
        }
    }
}
