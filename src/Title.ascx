<%@ Control Inherits="Fentavo.Web.Gbnet.Title" %>
<p><asp:HyperLink id="home" runat="server" Text="主页" /> | <asp:HyperLink id="newuser" runat="server" Text="申请留言本" /> | <asp:HyperLink id="login" runat="server" Text="版主登录" /> | <asp:HyperLink id="info" runat="server" NavigateUrl="uinfo.aspx" Text="修改资料" /> | <asp:HyperLink id="list" runat="server" Text="留言本列表" /></p>
