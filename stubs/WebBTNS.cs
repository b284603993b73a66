// Replaces the missing framework class Ixlelin.Framework.UI.WebBTNS.
using System.Collections.Generic;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>A set of buttons, rows of ZZBTNS.</summary>
    public class WebBTNS : List<VContexts>
    {
    }
}
