// Replaces the missing framework class Ixlelin.Framework.Business.BaseAction.
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Base of a screen's controller: Process dispatches ZZEventArgs ("ACTION" or "ACTION;CODE") to the
    /// handlers; SAVE goes to OnAddNew or OnUpdate by ZZVIEW_STATUS_CODE.
    /// </summary>
    public abstract class BaseAction
    {
        public string DbName { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string ZZEventArgs { get; set; } = "";
        public string ZZVIEW_STATUS_CODE { get; set; } = "";

        public abstract void OnInit(HttpContext context);
        public abstract void Render(HtmlTextWriter writer);
        public abstract void OnRetrieve(string code);
        public abstract void OnDefault();
        public abstract void OnAddNew();
        public abstract void OnUpdate();
        public abstract void OnDelete();
        public abstract void OnUserDef(string action, string code);

        public virtual void Process()
        {
            string[] args = (ZZEventArgs ?? "").Split(new[] { ';' }, 2);
            string code = args.Length > 1 ? args[1] : "";
            switch (args[0])
            {
                case "":
                    OnRetrieve("");
                    break;
                case "RETRIEVE":
                    OnRetrieve(code);
                    break;
                case "DEFAULT":
                    OnDefault();
                    break;
                case "SAVE":
                    if (ZZVIEW_STATUS_CODE == "ADDNEW")
                        OnAddNew();
                    else if (ZZVIEW_STATUS_CODE == "UPDATE")
                        OnUpdate();
                    break;
                case "DELETE":
                    OnDelete();
                    break;
                default:
                    OnUserDef(args[0], code);
                    break;
            }
        }
    }
}
