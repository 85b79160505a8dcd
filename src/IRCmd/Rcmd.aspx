<%@ Page Language="C#" AutoEventWireup="true" Buffer="false" Inherits="FlashV1.IRCmd.Rcmd" %>
<!DOCTYPE html>
<html>
<head runat="server">
<meta charset="utf-8" />
<title>$title - $mapp</title>
<%=keys %><%=desc %><%=date %>
</head>
<body>
<% Response.WriteFile(Server.MapPath("~/inc/top.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/head.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/Search.html")); %>
<p><a href="/"><%=mapp %></a> → <%=cname %></p>
<ul>
<asp:Repeater ID="rp_file" runat="server"><ItemTemplate>
<li><a href="/DL/FList.aspx?id=<%# Eval("id") %>"><%# Eval("title") %></a> <%# Eval("pre") %> <%# Eval("utime") %></li>
</ItemTemplate></asp:Repeater>
</ul>
<% Response.WriteFile(Server.MapPath("~/inc/foot.html")); %>
</body>
</html>
