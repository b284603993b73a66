// Replaces the missing framework class Ixlelin.Framework.UI.WebTextBox.
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>A text box; with a Browser it offers the values of that browse query as a list.</summary>
    public class WebTextBox : AComponent
    {
        public WebBrowser Browser { get; set; }
        public string UGET_CODE { get; set; } = "";

        public override void Render(HtmlTextWriter writer, bool editable)
        {
            if (Browser == null)
            {
                base.Render(writer, editable);
                return;
            }
            writer.Write("<input type=\"text\"" + Attributes(editable) + " list=\"lst_" + HttpUtility.HtmlAttributeEncode(Browser.UGET_CODE)
                + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" />");
            Browser.Render(writer);
        }
    }
}
