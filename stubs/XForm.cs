// Replaces the missing framework class Ixlelin.Framework.UI.XForm.
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The record form: its controls laid out by Index, the security captions after them, and the
    /// field dependencies (a field is cleared in the browser when the field it depends on changes).
    /// </summary>
    public class XForm
    {
        public string UID_CODE { get; set; } = "";
        public string DbName { get; set; } = "";
        public List<AComponent> Objects { get; } = new List<AComponent>();
        public List<AComponent> AuthObjects { get; } = new List<AComponent>();
        private List<VContexts> _Depends = new List<VContexts>();

        public void AddObject(AComponent component)
        {
            Objects.Add(component);
        }

        public void AuthObject(AComponent component)
        {
            AuthObjects.Add(component);
        }

        public void AddXDepend(List<VContexts> depends)
        {
            _Depends = depends;
        }

        /// <summary>STATUS_CODE empty: always editable; else editable in the view statuses it lists.</summary>
        public void Render(HtmlTextWriter writer, string viewStatus)
        {
            StreamContext trans = new StreamContext(DbName);
            List<AComponent> shown = Objects.OrderBy(c => c.Index).ToList();
            foreach (AComponent hidden in shown.Where(c => c.STATUS_CODE == "HIDDEN" || c is WebHideBox))
                new WebHideBox { Name = hidden.Name, Text = hidden.Text }.Render(writer, false);
            writer.Write("<table class=\"xform\">");
            Table(writer, shown.Where(c => c.STATUS_CODE != "HIDDEN" && !(c is WebHideBox)), component =>
            {
                if (component is WebTextBox && ((WebTextBox)component).Browser != null)
                    ((WebTextBox)component).Browser.Trans = trans;
                component.Render(writer, component.STATUS_CODE == "" || component.STATUS_CODE.Split(',').Contains(viewStatus));
            });
            writer.Write("</table><table class=\"xauth\">");
            Table(writer, AuthObjects, component => component.Render(writer, false));
            writer.Write("</table><script>");
            foreach (VContexts depend in _Depends)
                writer.Write("ZZDepend(" + HttpUtility.JavaScriptStringEncode(depend.getValue("FIELD_NAME"), true) + ","
                    + HttpUtility.JavaScriptStringEncode(depend.getValue("DEPEND_NAME"), true) + ");");
            writer.Write("</script>");
        }

        private static void Table(HtmlTextWriter writer, IEnumerable<AComponent> components, System.Action<AComponent> render)
        {
            bool open = false;
            foreach (AComponent component in components)
            {
                if (component.NEW_LINE || !open)
                    writer.Write((open ? "</tr>" : "") + "<tr>");
                open = true;
                writer.Write("<th>" + HttpUtility.HtmlEncode(component.Caption) + (component.Compulsory ? " *" : "") + "</th><td colspan=\""
                    + System.Math.Max(1, component.COLSPAN - 1) + "\">");
                render(component);
                writer.Write("</td>");
            }
            if (open)
                writer.Write("</tr>");
        }
    }
}
