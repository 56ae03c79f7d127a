<%@ Page Language="C#" AutoEventWireup="true" Inherits="FenveTor.Hyperion.Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Login ID="login" runat="server" OnAuthenticate="login_Authenticate" />
    </form>
</body>
</html>
