<%@ Page language="c#" Codebehind="adminlogin.aspx.cs" AutoEventWireup="false" Inherits="StatMentorNET.adminlogin" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
	<head>
		<title>StatMentor - login</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2><asp:Label id="lblHeader" runat="server">StatMentor login</asp:Label></h2>
			<table>
				<tr>
					<td><asp:Label id="Label1" runat="server">User name</asp:Label></td>
					<td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td>
				</tr>
				<tr>
					<td><asp:Label id="Label2" runat="server">Password</asp:Label></td>
					<td><asp:TextBox id="TextBox2" runat="server" TextMode="Password"></asp:TextBox></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button id="Button1" runat="server" Text="Log in"></asp:Button></td>
				</tr>
			</table>
		</form>
	</body>
</html>
