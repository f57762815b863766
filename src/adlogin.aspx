<%@ Page Inherits="Fentavo.Web.Gbnet.Adlogin" %>
<%@ Register TagPrefix="gb" TagName="Title" Src="Title.ascx" %>
<html><head><title>超级管理员登录</title></head><body><form runat="server">
<gb:Title id="title" runat="server" />
<p>帐号：<asp:TextBox id="uname" runat="server" /><asp:RequiredFieldValidator runat="server" ControlToValidate="uname" Text="*" /><br />
密码：<asp:TextBox id="psw" runat="server" TextMode="Password" /><asp:RequiredFieldValidator runat="server" ControlToValidate="psw" Text="*" /><br />
<asp:Button id="topost" runat="server" Text="登录" OnClick="onpost" /></p>
<p><asp:Label id="userinfo" runat="server" /><br /><asp:Label id="copyright" runat="server" /> <asp:Label id="version" runat="server" /> <asp:Label id="none" runat="server" /></p>
</form></body></html>
