// Replaces the missing framework class Ixlelin.Framework.UI.Window.
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The page: OnInit loads the posted values into the form, the quick search and the panels;
    /// Render writes the tabs, toolbar, messages, quick search, form, grid and status fields.
    /// </summary>
    public class Window
    {
        private const string SCRIPT = "function ZZPost(a,s,o,clear,ask){var f=document.forms.ZZForm;if(ask&&!confirm(ask))return false;"
            + "if(clear)f.querySelectorAll('.xform input:not([type=checkbox]),.xform textarea').forEach(function(e){e.value='';});"
            + "f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o||'';f.submit();return false;}"
            + "function ZZPage(n,p){var f=document.forms.ZZForm;f.elements[n].value=p;f.submit();}"
            + "function RefreshData(c,m,n){var e=document.getElementsByName(n)[0],l=document.getElementById('lst_'+c);if(e&&l)"
            + "for(var i=0;i<l.options.length;i++)if(l.options[i].value.toUpperCase()==e.value.trim().toUpperCase())e.value=l.options[i].value;}"
            + "function ZZDepend(n,d){var e=document.getElementsByName(d)[0];if(e)e.addEventListener('change',function(){document.getElementsByName(n)[0].value='';});}";
        private const string STYLE = "body{font-family:sans-serif}.tabs a,.toolbar button{margin-right:4px}.message{color:#b00}"
            + "th{text-align:left;font-weight:normal;color:#555}.grid{border-collapse:collapse;margin-top:8px}.grid td{border:1px solid #ccc;padding:2px 6px;cursor:pointer}"
            + ".grid tr.current td{background:#ffd}input[readonly],textarea[readonly]{background:#eee}";
        private readonly List<WebPanels> _Panels = new List<WebPanels>();
        private readonly List<WebCellsPanel> _Grids = new List<WebCellsPanel>();
        private WebLookup _Lookup;
        private XForm _Form;
        private WebBTNS _Buttons = new WebBTNS();

        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; } = "";
        public string LOGON_LANG { get; set; } = "";
        public string DbName { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string Template { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public XStatus WindowsStatus { get; set; } = new XStatus();
        public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

        public void AddPanels(WebPanels panels) { _Panels.Add(panels); }
        public void AddLookUp(WebLookup lookup) { _Lookup = lookup; }
        public void AddWebForm(XForm form) { _Form = form; }
        public void AddWxfPanel(WebCellsPanel grid) { _Grids.Add(grid); }
        public void AddToolBar(WebBTNS buttons) { _Buttons = buttons; }

        public void OnInit(HttpContext context)
        {
            HttpRequest request = context.Request;
            foreach (AComponent component in _Form?.Objects ?? new List<AComponent>())
                component.Text = request[component.Name] ?? component.Text;
            if (_Lookup != null)
            {
                _Lookup.Text = request[_Lookup.Name] ?? _Lookup.Text;
                _Lookup.XWebOption.Text = request[_Lookup.XWebOption.Name] ?? _Lookup.XWebOption.Text;
            }
            _Panels.ForEach(p => p.Load(request));
        }

        public void Render(HtmlTextWriter writer)
        {
            string status = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;
            writer.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>" + HttpUtility.HtmlEncode(UID_CODE) + "</title><style>" + STYLE
                + "</style><script>" + SCRIPT + "</script></head><body><form id=\"ZZForm\" name=\"ZZForm\" method=\"post\" action=\""
                + HttpUtility.HtmlAttributeEncode(UID_CODE) + ".aspx\"><button type=\"submit\" hidden=\"hidden\"></button><div class=\"tabs\">");
            foreach (VContexts tab in _Panels.SelectMany(p => p.Tabs))
                writer.Write("<a href=\"#\" onclick=\"return ZZPost('RETRIEVE;ACTIVETAB','VIEW')\">" + HttpUtility.HtmlEncode(tab.getValue("CAPTION")) + "</a>");
            writer.Write("</div><div class=\"toolbar\">");
            foreach (VContexts button in _Buttons.Where(b => b.getValue("VIEW_STATUS").Split(',').Contains(status)))
            {
                string args = button.getValue("EVENT_ARGS");
                writer.Write("<button type=\"button\" name=\"" + HttpUtility.HtmlAttributeEncode("Btn_" + button.getValue("BTN_CODE")) + "\" onclick=\""
                    + HttpUtility.HtmlAttributeEncode("return ZZPost(" + HttpUtility.JavaScriptStringEncode(args, true) + ","
                    + HttpUtility.JavaScriptStringEncode(button.getValue("EVENT_STATUS"), true) + ",''," + (args == "DEFAULT" ? "true" : "false")
                    + (args == "DELETE" ? "," + HttpUtility.JavaScriptStringEncode(button.getValue("CAPTION") + "?", true) : "") + ")")
                    + "\">" + HttpUtility.HtmlEncode(button.getValue("CAPTION")) + "</button>");
            }
            writer.Write("</div>");
            foreach (LogisticException exception in Exceptions)
                writer.Write("<p class=\"message\">" + HttpUtility.HtmlEncode(exception.Name + ": " + exception.Logistic + " " + exception.Refx) + "</p>");
            if (_Lookup != null)
            {
                writer.Write("<div class=\"lookup\"><input type=\"text\" name=\"" + HttpUtility.HtmlAttributeEncode(_Lookup.Name) + "\" value=\""
                    + HttpUtility.HtmlAttributeEncode(_Lookup.Text) + "\" />");
                _Lookup.XWebOption.Render(writer);
                writer.Write("<button type=\"button\" onclick=\"return ZZPost('RETRIEVE;LOOKUP','VIEW')\">Lookup</button></div>");
            }
            _Form?.Render(writer, status);
            _Grids.ForEach(g => g.Render(writer));
            WindowsStatus.Render(writer);
            _Panels.ForEach(p => p.Render(writer));
            writer.Write("</form></body></html>");
        }
    }
}
