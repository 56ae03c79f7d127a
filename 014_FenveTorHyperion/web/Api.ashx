<%@ WebHandler Language="C#" Class="FenveTor.Hyperion.Api" %>
