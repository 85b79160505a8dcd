<%@ Page Language="C#" AutoEventWireup="true" Buffer="false" Inherits="FlashV1.DL.GetCls" %>
<!DOCTYPE html>
<html>
<head runat="server">
<meta charset="utf-8" />
<title>$title 第$page页 $Od - $mapp</title>
<%=keys %><%=desc %><%=date %>
</head>
<body>
<% Response.WriteFile(Server.MapPath("~/inc/top.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/head.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/Search.html")); %>
<p><a href="/"><%=mapp %></a> → <a href="getcls.aspx?id=<%=cid %>"><%=cname %></a></p>
<p><a href="getcls.aspx?id=<%=cid %>&d=0">按更新</a> | <a href="getcls.aspx?id=<%=cid %>&d=1">按下载</a> | <a href="getcls.aspx?id=<%=cid %>&d=2">按评分</a></p>
<ul>
<asp:Repeater ID="rp_file" runat="server"><ItemTemplate>
<li><a href="FList.aspx?id=<%# Eval("id") %>"><%# Eval("title") %></a> <%# Eval("pre") %> <%# Eval("utime") %></li>
</ItemTemplate></asp:Repeater>
</ul>
<p><%=PgNo %></p>
<% Response.WriteFile(Server.MapPath("~/inc/foot.html")); %>
</body>
</html>
