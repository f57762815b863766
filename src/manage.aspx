<%@ Page Inherits="Fentavo.Web.Gbnet.Manage" %>
<%@ Register TagPrefix="gb" TagName="Title" Src="Title.ascx" %>
<html><head><title>管理留言本</title></head><body><form runat="server">
<gb:Title id="title" runat="server" />
<asp:Label id="test" runat="server" ForeColor="Red" />
<asp:DataGrid id="ul" runat="server" AllowPaging="true" AutoGenerateColumns="false" OnPageIndexChanged="topages" OnDeleteCommand="deluser">
<Columns>
<asp:BoundColumn HeaderText="ID" DataField="id" />
<asp:BoundColumn HeaderText="帐号" DataField="uname" />
<asp:BoundColumn HeaderText="网站" DataField="sitename" />
<asp:BoundColumn HeaderText="人气" DataField="hits" />
<asp:ButtonColumn Text="删除" CommandName="Delete" />
</Columns>
</asp:DataGrid>
<p><asp:Label id="userinfo" runat="server" /><br /><asp:Label id="copyright" runat="server" /> <asp:Label id="version" runat="server" /> <asp:Label id="none" runat="server" /></p>
</form></body></html>
