<%@ Page Language="C#" AutoEventWireup="true" Inherits="FenveTor.Hyperion.EnvConf" %>
<!DOCTYPE html>
<html>
<head><title><%= ApplicationTitle %></title><%= ScriptDeclarations %></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
