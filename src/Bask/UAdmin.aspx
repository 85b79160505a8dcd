<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.UAdmin" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理员账户</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<table>
<tr><th>编号</th><th>用户名</th><th>登录次数</th><th>最后IP</th><th>最后登录</th><th></th></tr>
<asp:Repeater ID="rplist" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("username") %></td><td><%# Eval("lgtimes") %></td><td><%# Eval("lastip") %></td><td><%# Eval("lasttime") %></td>
<td><asp:LinkButton runat="server" OnClick="lbtn_mod" CommandArgument='<%# Eval("id") %>'>修改</asp:LinkButton> <asp:LinkButton runat="server" OnClick="lbtn_del" CommandArgument='<%# Eval("id") %>'>删除</asp:LinkButton></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p>编号：<asp:TextBox ID="id" runat="server" /></p>
<p>用户名：<asp:TextBox ID="username" runat="server" /></p>
<p>密码：<asp:TextBox ID="password" runat="server" /></p>
<p>登录次数：<asp:TextBox ID="lgtimes" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
