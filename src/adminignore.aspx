<%@ Page language="c#" Codebehind="adminignore.aspx.cs" AutoEventWireup="false" Inherits="StatMentorNET.adminignore" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
	<head>
		<title>StatMentor - sites to ignore</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2><asp:Label id="lblHeader" runat="server">Sites to ignore</asp:Label></h2>
			<p>Referers that start with one of these sites are not counted.</p>
			<asp:DataGrid id="oDataGrid" runat="server" DataKeyField="fldAuto" AutoGenerateColumns="False" CellPadding="3">
				<Columns>
					<asp:TemplateColumn HeaderText="Sites to ignore">
						<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "site") %></ItemTemplate>
						<EditItemTemplate>
							<asp:TextBox id="txtEditSite" runat="server" Columns="60" Text='<%# DataBinder.Eval(Container.DataItem, "site") %>'></asp:TextBox>
							<asp:RequiredFieldValidator id="rfvEditSite" runat="server" ControlToValidate="txtEditSite" ErrorMessage="Enter a site"></asp:RequiredFieldValidator>
						</EditItemTemplate>
					</asp:TemplateColumn>
					<asp:TemplateColumn></asp:TemplateColumn>
					<asp:TemplateColumn></asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
			<p><a href="admin.aspx">Back to the reports</a></p>
		</form>
	</body>
</html>
