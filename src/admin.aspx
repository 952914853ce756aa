<%@ Page language="c#" Codebehind="admin.aspx.cs" AutoEventWireup="false" Inherits="StatMentorNET.admin" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
	<head>
		<title>StatMentor</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2><asp:Label id="lblHeader" runat="server"></asp:Label></h2>
			<table>
				<tr>
					<td valign="top">
						<asp:Label id="Label3" runat="server">Reports</asp:Label><br>
						<asp:ListBox id="lbReport" runat="server" AutoPostBack="True" Rows="4" DataSource="<%# GetReports() %>"></asp:ListBox>
						<p><asp:Button id="Button1" runat="server" Text="Generate HTML"></asp:Button></p>
						<p><asp:Button id="btnIgnore" runat="server" Text="Sites to ignore"></asp:Button></p>
					</td>
					<td valign="top">
						<asp:Label id="Label1" runat="server">Start</asp:Label>
						<asp:DropDownList id="ddlYearStart" runat="server" DataSource="<%# GetYears() %>" SelectedIndex='<%# GetYear("start") %>'></asp:DropDownList>
						<asp:DropDownList id="ddlMonthStart" runat="server" DataSource="<%# GetMonths() %>" SelectedIndex='<%# GetMonth("start") %>'></asp:DropDownList>
						<asp:DropDownList id="ddlDayStart" runat="server" DataSource="<%# GetDays() %>" SelectedIndex='<%# GetDay("start") %>'></asp:DropDownList>
						<asp:Label id="Label2" runat="server">End</asp:Label>
						<asp:DropDownList id="ddlYearEnd" runat="server" DataSource="<%# GetYears() %>" SelectedIndex='<%# GetYear("end") %>'></asp:DropDownList>
						<asp:DropDownList id="ddlMonthEnd" runat="server" DataSource="<%# GetMonths() %>" SelectedIndex='<%# GetMonth("end") %>'></asp:DropDownList>
						<asp:DropDownList id="ddlDayEnd" runat="server" DataSource="<%# GetDays() %>" SelectedIndex='<%# GetDay("end") %>'></asp:DropDownList>
						<asp:Button id="btnStartEnd" runat="server" Text="Set dates"></asp:Button>
						<p><asp:PlaceHolder id="m_Content" runat="server"></asp:PlaceHolder></p>
					</td>
				</tr>
			</table>
		</form>
	</body>
</html>
