<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.Category" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>分类</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<table>
<tr><th>编号</th><th>名称</th><th>关键字</th><th>排序</th><th></th></tr>
<asp:Repeater ID="rplist" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("name") %></td><td><%# Eval("keys") %></td><td><%# Eval("odx") %></td>
<td><asp:LinkButton runat="server" OnClick="lbtn_mod" CommandArgument='<%# Eval("id") %>'>修改</asp:LinkButton> <asp:LinkButton runat="server" OnClick="lbtn_del" CommandArgument='<%# Eval("id") %>'>删除</asp:LinkButton></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p>编号：<asp:TextBox ID="id" runat="server" /></p>
<p>名称：<asp:TextBox ID="name" runat="server" /></p>
<p>关键字：<asp:TextBox ID="keys" runat="server" /></p>
<p>描述：<asp:TextBox ID="des" runat="server" TextMode="MultiLine" /></p>
<p>排序：<asp:TextBox ID="odx" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
