// Replaces the missing framework class Ixlelin.Framework.UI.WebOption.
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>The quick search column list; a hidden field holding the first key when STATUS_CODE is HIDDEN.</summary>
    public class WebOption
    {
        private readonly List<KeyValuePair<string, string>> _Options = new List<KeyValuePair<string, string>>();

        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";

        public void Add(string key, string caption)
        {
            _Options.Add(new KeyValuePair<string, string>(key, caption));
        }

        public void Render(HtmlTextWriter writer)
        {
            string name = HttpUtility.HtmlAttributeEncode(Name);
            if (STATUS_CODE == "HIDDEN")
            {
                writer.Write("<input type=\"hidden\" name=\"" + name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(_Options.Select(o => o.Key).FirstOrDefault() ?? "") + "\" />");
                return;
            }
            writer.Write("<select name=\"" + name + "\">");
            foreach (var option in _Options)
                writer.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(option.Key) + "\"" + (option.Key == Text ? " selected=\"selected\"" : "") + ">"
                    + HttpUtility.HtmlEncode(option.Value) + "</option>");
            writer.Write("</select>");
        }
    }
}
