<%@ WebHandler Language="C#" Class="FenveTor.Hyperion.Handlers.ExportHandler" %>
