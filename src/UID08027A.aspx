<%@ Page Language="C#" %>
<%@ Import Namespace="Ixlelin.UserPanel" %>
<script runat="server">
    // The page the host calls: the screen's controller loads the request, runs its event and writes the page.
    protected override void Render(HtmlTextWriter writer)
    {
        UID08027AUI screen = new UID08027AUI();
        screen.OnInit(Context);
        screen.Process();
        screen.Render(writer);
    }
</script>
