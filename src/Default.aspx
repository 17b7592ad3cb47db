<%-- Stands in for the host application: opens the log applets and lists the logs. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="Welririx.Billing" %>
<%@ Import Namespace="Welririx.Core.SystemServices" %>
<script runat="server">
    void AddLog(object sender, EventArgs e) {
        var applet = new LogAddApplet();
        lblResult.Text = HttpUtility.HtmlEncode(applet.Initialize() + applet.InitView(int.Parse(tbAccountKey.Text)));
    }

    void UpdateLog(object sender, EventArgs e) {
        var applet = new LogUpdateApplet();
        lblResult.Text = HttpUtility.HtmlEncode(applet.Initialize() + applet.InitView(int.Parse(tbLogKey.Text)));
    }

    void Page_PreRender(object sender, EventArgs e) {
        gvLogs.DataSource = DataStore.Table("Log");
        gvLogs.DataBind();
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Welririx Billing</title></head>
<body>
<form runat="server">
    <p>Account <asp:TextBox ID="tbAccountKey" runat="server" /> <asp:Button ID="btnAddLog" runat="server" Text="Add Log" OnClick="AddLog" /></p>
    <p>Log <asp:TextBox ID="tbLogKey" runat="server" /> <asp:Button ID="btnUpdateLog" runat="server" Text="Update Log" OnClick="UpdateLog" /></p>
    <pre><asp:Label ID="lblResult" runat="server" /></pre>
    <asp:GridView ID="gvLogs" runat="server" />
</form>
</body>
</html>
