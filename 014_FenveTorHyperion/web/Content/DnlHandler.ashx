<%@ WebHandler Language="C#" Class="FenveTor.Hyperion.Content.DnlHandler" %>
