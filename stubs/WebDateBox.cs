// Replaces the missing framework class Ixlelin.Framework.UI.WebDateBox.
namespace Ixlelin.Framework.UI
{
    /// <summary>A date input.</summary>
    public class WebDateBox : AComponent
    {
        protected override string InputType
        {
            get { return "date"; }
        }
    }
}
