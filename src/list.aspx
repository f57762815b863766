<%@ Page Inherits="Fentavo.Web.Gbnet.List" %>
<%@ Register TagPrefix="gb" TagName="Title" Src="Title.ascx" %>
<html><head><title>留言本列表</title></head><body><form runat="server">
<gb:Title id="title" runat="server" />
<asp:DataGrid id="ul" runat="server" AllowPaging="true" AutoGenerateColumns="false" OnPageIndexChanged="topages">
<Columns>
<asp:TemplateColumn HeaderText="留言本"><ItemTemplate><a href="guestbook.aspx?user=<%# Server.UrlEncode(Eval("uname").ToString()) %>"><%# Eval("uname") %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="网站" DataField="sitename" />
<asp:BoundColumn HeaderText="站长" DataField="webmaster" />
<asp:BoundColumn HeaderText="人气" DataField="hits" />
</Columns>
</asp:DataGrid>
<p><asp:Label id="userinfo" runat="server" /><br /><asp:Label id="copyright" runat="server" /> <asp:Label id="version" runat="server" /> <asp:Label id="none" runat="server" /></p>
</form></body></html>
