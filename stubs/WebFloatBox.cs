// Replaces the missing framework class Ixlelin.Framework.UI.WebFloatBox.
namespace Ixlelin.Framework.UI
{
    /// <summary>A number input.</summary>
    public class WebFloatBox : AComponent
    {
        protected override string InputType
        {
            get { return "number"; }
        }
    }
}
