<%@ Page Inherits="Fentavo.Web.Gbnet.UInfo" %>
<%@ Register TagPrefix="gb" TagName="Title" Src="Title.ascx" %>
<html><head><title>修改资料</title></head><body><form runat="server">
<gb:Title id="title" runat="server" />
<asp:Label id="err" runat="server" ForeColor="Red" Visible="false" />
<table>
<tr><td>帐号</td><td><asp:Label id="uname" runat="server" /></td></tr>
<tr><td>密码</td><td><asp:TextBox id="pwd1" runat="server" TextMode="Password" /><asp:RequiredFieldValidator runat="server" ControlToValidate="pwd1" Text="*" /></td></tr>
<tr><td>确认密码</td><td><asp:TextBox id="pwd2" runat="server" TextMode="Password" /><asp:CompareValidator runat="server" ControlToValidate="pwd1" ControlToCompare="pwd2" Text="两次密码不一致" /></td></tr>
<tr><td>站长</td><td><asp:TextBox id="sitemaster" runat="server" /><asp:RequiredFieldValidator runat="server" ControlToValidate="sitemaster" Text="*" /></td></tr>
<tr><td>Email</td><td><asp:TextBox id="email" runat="server" /></td></tr>
<tr><td>网站名称</td><td><asp:TextBox id="sitename" runat="server" /></td></tr>
<tr><td>网站地址</td><td><asp:TextBox id="url" runat="server" /></td></tr>
<tr><td>网站简介</td><td><asp:TextBox id="content" runat="server" TextMode="MultiLine" Rows="4" Columns="40" /></td></tr>
</table>
<asp:Button id="tosub" runat="server" Text="保存" OnClick="Ontosub" /> <asp:Button id="nosub" runat="server" Text="重写" CausesValidation="false" OnClientClick="this.form.reset();return false;" />
<p><asp:Label id="userinfo" runat="server" /><br /><asp:Label id="copyright" runat="server" /> <asp:Label id="version" runat="server" /> <asp:Label id="none" runat="server" /></p>
</form></body></html>
