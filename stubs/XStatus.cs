// Replaces the missing framework class Ixlelin.Framework.UI.XStatus.
using System.Linq;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The status values a request carries; written back as hidden fields with IsPostBack set and
    /// the event fields empty, for the buttons to fill.
    /// </summary>
    public class XStatus
    {
        private static readonly string[] NAMES = { "ZZLiveBlock", "LOGON_LANG", "IsPostBack", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE" };
        private static readonly string[] EVENTS = { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts" };
        private readonly VContexts _Values = new VContexts();

        public string this[string name]
        {
            get { return _Values[name]; }
            set { _Values[name] = value; }
        }

        public void OnInit(HttpContext context)
        {
            foreach (string name in NAMES.Concat(EVENTS))
                _Values[name] = context.Request[name] ?? "";
        }

        public void Render(HtmlTextWriter writer)
        {
            _Values["IsPostBack"] = "YES";
            foreach (string name in EVENTS)
                _Values[name] = "";
            foreach (var value in _Values)
                writer.Write("<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(value.Key) + "\" id=\"" + HttpUtility.HtmlAttributeEncode(value.Key)
                    + "\" value=\"" + HttpUtility.HtmlAttributeEncode(value.Value) + "\" />");
        }
    }
}
