// Replaces the missing framework class Ixlelin.Framework.UI.WebCheckBox.
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>A check box that posts "YES" when checked.</summary>
    public class WebCheckBox : AComponent
    {
        public override void Render(HtmlTextWriter writer, bool editable)
        {
            writer.Write("<input type=\"checkbox\"" + Attributes(editable) + " value=\"YES\"" + (Text == "YES" ? " checked=\"checked\"" : "")
                + (editable ? "" : " onclick=\"return false\"") + " />");
        }
    }
}
