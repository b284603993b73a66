// Replaces the missing framework class Ixlelin.Framework.UI.WebPanels.
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>Named values per screen, strings or VContexts, that round-trip through the page as hidden fields.</summary>
    public class WebPanels
    {
        private const string PREFIX = "ZZPanel|";
        private readonly VContexts _Values = new VContexts();

        /// <summary>The tabs of the screen (ZZTAB rows), when dbTab made these panels.</summary>
        public List<VContexts> Tabs { get; set; } = new List<VContexts>();

        public string this[string uid, string name]
        {
            get { return _Values[uid + "|" + name]; }
            set { _Values[uid + "|" + name] = value; }
        }

        public void setValue(string uid, string name, VContexts values)
        {
            this[uid, name] = string.Join("&", values.Select(v => HttpUtility.UrlEncode(v.Key) + "=" + HttpUtility.UrlEncode(v.Value)));
        }

        public VContexts getVContexts(string uid, string name)
        {
            VContexts values = new VContexts();
            var pairs = HttpUtility.ParseQueryString(this[uid, name]);
            foreach (string key in pairs.AllKeys.Where(k => k != null))
                values[key] = pairs[key];
            return values;
        }

        internal void Load(HttpRequest request)
        {
            foreach (string key in request.Form.AllKeys.Concat(request.QueryString.AllKeys).Where(k => k != null && k.StartsWith(PREFIX)))
                _Values[key.Substring(PREFIX.Length)] = request[key];
        }

        internal void Render(HtmlTextWriter writer)
        {
            foreach (var value in _Values)
                writer.Write("<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(PREFIX + value.Key) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(value.Value) + "\" />");
        }
    }
}
