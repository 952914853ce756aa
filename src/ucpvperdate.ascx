<%@ Control Language="c#" AutoEventWireup="false" Codebehind="ucpvperdate.ascx.cs" Inherits="StatMentorNET.ucpvperdate" %>
<asp:DataGrid id="oDataGrid" runat="server" DataKeyField="fldAuto" AutoGenerateColumns="False" CellPadding="3">
	<Columns>
		<asp:BoundColumn DataField="datum" HeaderText="Date"></asp:BoundColumn>
		<asp:BoundColumn DataField="pageviews" HeaderText="Pageviews"></asp:BoundColumn>
	</Columns>
</asp:DataGrid>
