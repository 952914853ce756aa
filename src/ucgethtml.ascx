<%@ Control Language="c#" AutoEventWireup="false" Codebehind="ucgethtml.ascx.cs" Inherits="StatMentorNET.ucgethtml" %>
<asp:Label id="Label1" runat="server">Paste this code into every page that you want to count:</asp:Label><br>
<asp:TextBox id="TextBox1" runat="server" TextMode="MultiLine" Rows="22" Columns="100" ReadOnly="True"></asp:TextBox>
