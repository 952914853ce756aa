<%@ Page language="c#" Codebehind="WebForm1.aspx.cs" AutoEventWireup="false" Inherits="StatMentorNET.WebForm1" %>
<%@ Register TagPrefix="uc" TagName="gethtml" Src="ucgethtml.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
	<head>
		<title>StatMentor</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>StatMentor</h2>
			<uc:gethtml id="ucGetHtml" runat="server"></uc:gethtml>
			<p><a href="adminlogin.aspx">Administrator login</a></p>
		</form>
	</body>
</html>
