<%@ Control Language="c#" AutoEventWireup="false" Codebehind="ucreferer.ascx.cs" Inherits="StatMentorNET.ucreferer" %>
<asp:DataGrid id="oDataGrid" runat="server" DataKeyField="fldAuto" AutoGenerateColumns="False" CellPadding="3">
	<Columns>
		<asp:BoundColumn DataField="page" HeaderText="Referer"></asp:BoundColumn>
		<asp:BoundColumn DataField="antal" HeaderText="Count"></asp:BoundColumn>
	</Columns>
</asp:DataGrid>
