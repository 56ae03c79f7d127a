<%@ Page Language="C#" AutoEventWireup="true" Inherits="FenveTor.Hyperion.ErrorPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><%= ApplicationTitle %></title></head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Label ID="errHeader" runat="server" /></h2>
        <p><asp:Label ID="errMessage" runat="server" /></p>
        <p><%= ApplicationCopyRight %></p>
    </form>
</body>
</html>
