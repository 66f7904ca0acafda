<%@ Application Codebehind="Global.asax.cs" Inherits="AlneRio.MvcApplication" Language="C#" %>
