<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.WebLinks" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>友情链接</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<table>
<tr><th>编号</th><th>标题</th><th>网址</th><th>图片</th><th>图片链接</th><th>排序</th><th></th></tr>
<asp:Repeater ID="rplist" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("title") %></td><td><%# Eval("url") %></td><td><%# Eval("pic") %></td><td><%# Eval("ispic") %></td><td><%# Eval("odx") %></td>
<td><asp:LinkButton runat="server" OnClick="lbtn_mod" CommandArgument='<%# Eval("id") %>'>修改</asp:LinkButton> <asp:LinkButton runat="server" OnClick="lbtn_del" CommandArgument='<%# Eval("id") %>'>删除</asp:LinkButton></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p>编号：<asp:TextBox ID="id" runat="server" /></p>
<p>标题：<asp:TextBox ID="title" runat="server" /></p>
<p>网址：<asp:TextBox ID="url" runat="server" /></p>
<p>图片：<asp:TextBox ID="pic" runat="server" /> <asp:CheckBox ID="ispic" runat="server" Text="图片链接" /></p>
<p>排序：<asp:TextBox ID="odx" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" /> <asp:Button ID="Button3" runat="server" Text="生成友情链接" OnClick="Button3_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
