<%@ WebHandler Language="C#" Class="FenveTor.Hyperion.Authentication" %>
