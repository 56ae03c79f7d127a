<%@ Application Language="C#" Inherits="FenveTor.Hyperion.Global" %>
