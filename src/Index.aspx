<%@ Page Language="C#" AutoEventWireup="true" Buffer="false" Inherits="FlashV1.Index" %>
<!DOCTYPE html>
<html>
<head runat="server">
<meta charset="utf-8" />
<title>$title</title>
<%=keys %><%=desc %><%=date %>
</head>
<body>
<% Response.WriteFile(Server.MapPath("~/inc/top.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/head.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/Search.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/hotkeys.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/recmd.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/hot.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/hot1.html")); %>
<h2><%=mapp %> 最新文件</h2>
<ul>
<asp:Repeater ID="rplist" runat="server"><ItemTemplate>
<li><a href="/DL/FList.aspx?id=<%# Eval("id") %>"><%# Eval("title") %></a> <%# Eval("pre") %> <%# Eval("utime") %></li>
</ItemTemplate></asp:Repeater>
</ul>
<% Response.WriteFile(Server.MapPath("~/inc/links.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/foot.html")); %>
</body>
</html>
