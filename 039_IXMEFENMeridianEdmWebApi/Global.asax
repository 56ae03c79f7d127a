<%@ Application Codebehind="Global.asax.cs" Inherits="IXMEFEN.MeridianEdm.Web.Api.Global" Language="C#" %>
