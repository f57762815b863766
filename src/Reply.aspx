<%@ Page Inherits="Fentavo.Web.Gbnet.Reply" %>
<%@ Register TagPrefix="gb" TagName="Title" Src="Title.ascx" %>
<html><head><title>回复留言</title></head><body><form runat="server">
<gb:Title id="title" runat="server" />
<p>回复内容：<br /><asp:TextBox id="rp" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /><br />
<asp:Button id="topost" runat="server" Text="回复" OnClick="onpost" /> <asp:Button id="nopost" runat="server" Text="返回" OnClientClick="history.back();return false;" /></p>
<p><asp:Label id="userinfo" runat="server" /><br /><asp:Label id="copyright" runat="server" /> <asp:Label id="version" runat="server" /> <asp:Label id="none" runat="server" /></p>
</form></body></html>
