<%@ Page Language="C#" AutoEventWireup="true" Inherits="FenveTor.Hyperion.Config" %>
<%= DocTypeSpec %>
<html <%= HtmlNamespace %>>
<head id="Head1" runat="server">
    <%= MetaTag %>
    <title><%= ApplicationTitle %></title>
    <link rel="stylesheet" type="text/css" href="<%= AppThemeRef %>" />
    <%= ScriptDeclarations %>
</head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
