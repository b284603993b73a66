// Replaces the missing framework class Ixlelin.Framework.UI.WebMemoBox.
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>A text area, Length columns wide.</summary>
    public class WebMemoBox : WebTextBox
    {
        public override void Render(HtmlTextWriter writer, bool editable)
        {
            writer.Write("<textarea" + Attributes(editable).Replace(" size=", " cols=") + " rows=\"" + (Height > 0 ? Height : 2) + "\">"
                + HttpUtility.HtmlEncode(Text) + "</textarea>");
        }
    }
}
