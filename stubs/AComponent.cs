// Replaces the missing framework class Ixlelin.Framework.UI.AComponent.
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// A form control: XForm lays it out by Index (NEW_LINE starts a row, COLSPAN spans), labels it
    /// with Caption and lets it be edited in the view statuses of STATUS_CODE.
    /// </summary>
    public class AComponent
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string Caption { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string OnBlurEvents { get; set; } = "";
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public bool Compulsory { get; set; }
        public int COLSPAN { get; set; } = 1;
        public int ROWSPAN { get; set; } = 1;
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }

        /// <summary>The input element; a control that cannot be edited is read-only and still posted.</summary>
        public virtual void Render(HtmlTextWriter writer, bool editable)
        {
            writer.Write("<input type=\"" + InputType + "\"" + Attributes(editable) + " value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" />");
        }

        protected virtual string InputType
        {
            get { return "text"; }
        }

        protected string Attributes(bool editable)
        {
            return " name=\"" + HttpUtility.HtmlAttributeEncode(Name) + "\" id=\"" + HttpUtility.HtmlAttributeEncode(Name) + "\""
                + (Length > 0 ? " size=\"" + Length + "\"" : "")
                + (editable ? "" : " readonly=\"readonly\"")
                + (Compulsory ? " required=\"required\"" : "")
                + (OnBlurEvents != "" ? " onblur=\"" + HttpUtility.HtmlAttributeEncode(OnBlurEvents) + "\"" : "");
        }
    }
}
