// Replaces the missing framework class Ixlelin.Framework.UI.WebHideBox.
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>A hidden field.</summary>
    public class WebHideBox : AComponent
    {
        public override void Render(HtmlTextWriter writer, bool editable)
        {
            writer.Write("<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(Name) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" />");
        }
    }
}
