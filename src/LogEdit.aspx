<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Billing.LogEdit" %>
<%@ Register TagPrefix="w" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server" />
<body>
<form runat="server">
    <w:GroupArea ID="gaEditPayment" runat="server" GroupingText="Log">
        <p>Type <w:EditBox ID="ebType" runat="server" Component="Log" Property="Type" /></p>
        <p>Log By <w:EditBox ID="ebLogBy" runat="server" Component="Log" Property="EnteredBy.EmployeeID" ReadOnly="true" /></p>
        <p>From Date <w:EditBox ID="ebLogFromDate" runat="server" Component="Log" Property="LogFromDate" /></p>
        <p>To Date <w:EditBox ID="ebToDate" runat="server" Component="Log" Property="ToDate" /></p>
    </w:GroupArea>
    <w:GroupArea ID="gpComments" runat="server" GroupingText="Comments">
        <w:Label ID="lblAddViewComments" runat="server" Text="Comments" />
        <w:TextTemplate ID="ttCommentsLink" runat="server" />
        <w:UserControlContainer ID="uccComments" runat="server" />
    </w:GroupArea>
    <w:NavigationBar ID="nbEditPayment" runat="server">
        <asp:Button ID="btnSave" runat="server" Text="Save" CommandName="OnClickEditLogSave" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CommandName="OnCloseCancel" />
    </w:NavigationBar>
</form>
</body>
</html>
