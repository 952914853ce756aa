<%@ Page language="c#" Codebehind="WebForm2.aspx.cs" AutoEventWireup="false" Inherits="StatMentorNET.WebForm2" ContentType="image/gif" %>
