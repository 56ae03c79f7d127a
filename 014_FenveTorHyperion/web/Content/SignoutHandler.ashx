<%@ WebHandler Language="C#" Class="FenveTor.Hyperion.Content.SignoutHandler" %>
