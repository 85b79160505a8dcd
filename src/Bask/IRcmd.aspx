<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.IRcmd" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>排行榜</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<table>
<tr><th>编号</th><th>标题</th><th>文件编号</th><th>文件名</th><th>更新时间</th><th></th></tr>
<asp:Repeater ID="rplist" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("title") %></td><td><%# Eval("ids") %></td><td><a href="/IRCmd/list/<%# Eval("filename") %>"><%# Eval("filename") %></a></td><td><%# Eval("utime") %></td>
<td><asp:LinkButton runat="server" OnClick="lbtn_mod" CommandArgument='<%# Eval("id") %>'>修改</asp:LinkButton> <asp:LinkButton runat="server" OnClick="lbtn_del" CommandArgument='<%# Eval("id") %>'>删除</asp:LinkButton> <asp:LinkButton runat="server" OnClick="lbtn_Gen" CommandArgument='<%# Eval("id") %>'>生成</asp:LinkButton></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p>编号：<asp:TextBox ID="id" runat="server" /></p>
<p>标题：<asp:TextBox ID="title" runat="server" /></p>
<p>关键字：<asp:TextBox ID="keys" runat="server" /></p>
<p>描述：<asp:TextBox ID="des" runat="server" /></p>
<p>文件编号（逗号分隔）：<asp:TextBox ID="ids" runat="server" /></p>
<p>文件名：<asp:TextBox ID="filename" runat="server" /></p>
<p>更新时间：<asp:TextBox ID="utime" runat="server" /></p>
<p>已生成：<asp:TextBox ID="cre" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
