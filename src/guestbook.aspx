<%@ Page Inherits="Fentavo.Web.Gbnet.Guestbook" %>
<%@ Register TagPrefix="gb" TagName="Title" Src="Title.ascx" %>
<html><head><title>留言本</title></head><body><form runat="server">
<gb:Title id="title" runat="server" />
<p>共 <asp:Label id="gnum" runat="server" /> 条留言，每页 <asp:Label id="npp" runat="server" /> 条，共 <asp:Label id="pc" runat="server" /> 页，第 <asp:Label id="np" runat="server" /> 页
<asp:LinkButton id="first" runat="server" Text="首页" CommandName="fp" OnCommand="topages" CausesValidation="false" />
<asp:LinkButton id="pr" runat="server" Text="上一页" CommandName="prp" OnCommand="topages" CausesValidation="false" />
<asp:LinkButton id="ne" runat="server" Text="下一页" CommandName="nep" OnCommand="topages" CausesValidation="false" />
<asp:LinkButton id="back" runat="server" Text="尾页" CommandName="bp" OnCommand="topages" CausesValidation="false" /></p>
<asp:Repeater id="gb" runat="server"><ItemTemplate>
<table border="1" width="100%"><tr><td rowspan="2" width="120"><img src='<%# DataBinder.Eval(Container.DataItem, "face") %>' /><br /><%# DataBinder.Eval(Container.DataItem, "guestname") %><br />性别：<%# chkc(DataBinder.Eval(Container.DataItem, "sex").ToString()) %></td>
<td>Email：<%# chkc(DataBinder.Eval(Container.DataItem, "email").ToString()) %> 主页：<%# chkc(DataBinder.Eval(Container.DataItem, "httpname").ToString()) %> QQ：<%# chkc(DataBinder.Eval(Container.DataItem, "oicq").ToString()) %> 时间：<%# DataBinder.Eval(Container.DataItem, "addtime") %>
<asp:LinkButton runat="server" Text="回复" OnCommand="reply" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "id") %>' CausesValidation="false" />
<asp:LinkButton runat="server" Text="删除" OnCommand="delg" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "id") %>' CausesValidation="false" /></td></tr>
<tr><td><%# DataBinder.Eval(Container.DataItem, "guests") %><br />版主 <%# bz() %> 回复：<%# chkc(DataBinder.Eval(Container.DataItem, "rely").ToString()) %> <%# DataBinder.Eval(Container.DataItem, "relytime") %></td></tr></table>
</ItemTemplate></asp:Repeater>
<asp:Label id="err" runat="server" ForeColor="Red" />
<table>
<tr><td>姓名</td><td><asp:TextBox id="uname" runat="server" /><asp:RequiredFieldValidator runat="server" ControlToValidate="uname" Text="*" EnableClientScript="false" /></td></tr>
<tr><td>Email</td><td><asp:TextBox id="email" runat="server" /></td></tr>
<tr><td>主页</td><td><asp:TextBox id="url" runat="server" /></td></tr>
<tr><td>QQ</td><td><asp:TextBox id="qq" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="sex" runat="server"><asp:ListItem>帅哥</asp:ListItem><asp:ListItem>美女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>头像</td><td><asp:DropDownList id="head" runat="server" AutoPostBack="true" OnSelectedIndexChanged="toface">
<asp:ListItem Value="image/01.gif">头像1</asp:ListItem><asp:ListItem Value="image/02.gif">头像2</asp:ListItem><asp:ListItem Value="image/03.gif">头像3</asp:ListItem>
<asp:ListItem Value="image/04.gif">头像4</asp:ListItem><asp:ListItem Value="image/05.gif">头像5</asp:ListItem><asp:ListItem Value="image/06.gif">头像6</asp:ListItem>
</asp:DropDownList> <img id="cool" runat="server" src="image/01.gif" /></td></tr>
<tr><td>内容</td><td><asp:TextBox id="content" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /><asp:RequiredFieldValidator runat="server" ControlToValidate="content" Text="*" EnableClientScript="false" /></td></tr>
</table>
<asp:Button runat="server" Text="发表留言" OnClick="topost" />
<p><asp:Label id="userinfo" runat="server" /><br /><asp:Label id="copyright" runat="server" /> <asp:Label id="version" runat="server" /> <asp:Label id="none" runat="server" /></p>
</form></body></html>
