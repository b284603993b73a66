// Replaces the missing framework class Ixlelin.Framework.UI.WebCaption.
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>A text shown, not posted.</summary>
    public class WebCaption : AComponent
    {
        public override void Render(HtmlTextWriter writer, bool editable)
        {
            writer.Write("<span id=\"" + HttpUtility.HtmlAttributeEncode(Name) + "\">" + HttpUtility.HtmlEncode(Text) + "</span>");
        }
    }
}
