<%@ Application Codebehind="Global.asax.cs" Inherits="velmeLio.MvcApplication" Language="C#" %>
