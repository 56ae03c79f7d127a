<%@ WebHandler Language="C#" Class="FenveTor.Hyperion.Content.ContentItemHandler" %>
