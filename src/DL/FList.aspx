<%@ Page Language="C#" AutoEventWireup="true" Buffer="false" Inherits="FlashV1.DL.FList" %>
<!DOCTYPE html>
<html>
<head runat="server">
<meta charset="utf-8" />
<title>$title - $cname - $mapp</title>
<%=keys %><%=desc %><%=date %>
</head>
<body>
<% Response.WriteFile(Server.MapPath("~/inc/top.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/head.html")); %>
<% Response.WriteFile(Server.MapPath("~/inc/Search.html")); %>
<p><a href="/"><%=mapp %></a> → <a href="getcls.aspx?id=<%=cid %>"><%=cname %></a> → <a href="FList.aspx?id=<%=id %>"><%=aname %></a></p>
<asp:Repeater ID="rp_file" runat="server"><ItemTemplate>
<h1><%# Eval("title") %></h1>
<p><%# Eval("name") %></p>
<p><img src="<%# Eval("url1") %>" alt="<%# Eval("title") %>" /></p>
<p><%# Eval("pre") %></p>
<div><%# Eval("ubbhtml") %></div>
<p>更新：<%# Eval("utime") %></p>
<div><%# GetDown(Eval("url").ToString()) %></div>
</ItemTemplate></asp:Repeater>
<% Response.WriteFile(Server.MapPath("~/inc/foot.html")); %>
</body>
</html>
