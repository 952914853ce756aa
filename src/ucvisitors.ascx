<%@ Control Language="c#" AutoEventWireup="false" Codebehind="ucvisitors.ascx.cs" Inherits="StatMentorNET.ucvisitors" %>
<asp:DataGrid id="oDataGrid" runat="server" DataKeyField="fldAuto" AutoGenerateColumns="False" CellPadding="3">
	<Columns>
		<asp:BoundColumn DataField="datum" HeaderText="Date"></asp:BoundColumn>
		<asp:BoundColumn DataField="visitors" HeaderText="Visitors"></asp:BoundColumn>
	</Columns>
</asp:DataGrid>
