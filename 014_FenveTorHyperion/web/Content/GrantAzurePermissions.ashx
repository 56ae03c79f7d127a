<%@ WebHandler Language="C#" Class="FenveTor.Hyperion.Content.GrantAzurePermissions" %>
