<%@ Control Language="c#" AutoEventWireup="false" Codebehind="ucpvperpage.ascx.cs" Inherits="StatMentorNET.ucpvperpage" %>
<asp:DataGrid id="oDataGrid" runat="server" DataKeyField="fldAuto" AutoGenerateColumns="False" CellPadding="3">
	<Columns>
		<asp:BoundColumn DataField="page" HeaderText="Page"></asp:BoundColumn>
		<asp:BoundColumn DataField="pageviews" HeaderText="Pageviews"></asp:BoundColumn>
	</Columns>
</asp:DataGrid>
