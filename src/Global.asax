<%@ Application Codebehind="Global.asax.cs" Inherits="StatMentorNET.Global" %>
