<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.FList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文件管理</title></head>
<body>
<p><a href="Console.html">后台首页</a> | <a href="FlistADM.aspx?d=a">添加文件</a></p>
<form id="form1" runat="server">
<input type="hidden" id="linkHtml" name="linkHtml" value="" />
<script type="text/javascript">
function OnSub(n) { document.getElementById('linkHtml').value = n; document.getElementById('form1').submit(); }
</script>
<p>类别：<asp:DropDownList ID="kid" runat="server" DataTextField="name" DataValueField="id" />
名称：<asp:TextBox ID="name" runat="server" />
推荐：<asp:TextBox ID="ircmd" runat="server" />
地址：<asp:TextBox ID="url" runat="server" />
排序：<asp:TextBox ID="odx" runat="server" />
编号：<asp:TextBox ID="id" runat="server" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<table>
<tr><th>编号</th><th>标题</th><th>名称</th><th>类别</th><th>类型</th><th>推荐</th><th>排序</th><th>更新时间</th><th></th></tr>
<asp:Repeater ID="rplist" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("title") %></td><td><%# Eval("name") %></td><td><%# Eval("kid") %></td><td><%# Eval("sid") %></td><td><%# Eval("ircmd") %></td><td><%# Eval("odx") %></td><td><%# Eval("utime") %></td>
<td><a href="FlistADM.aspx?id=<%# Eval("id") %>">编辑</a> <asp:LinkButton runat="server" OnClick="lbtn_mod" CommandArgument='<%# Eval("id") %>'>读取</asp:LinkButton> <asp:LinkButton runat="server" OnClick="lbtn_del" CommandArgument='<%# Eval("id") %>'>删除</asp:LinkButton></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p><%=PgEm %> <%=PgNo %></p>
</form>
<%=JsStr %>
</body>
</html>
