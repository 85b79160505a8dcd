<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Install.succeed" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>安装完成</title></head>
<body>
<h2>安装完成</h2>
<p>管理员用户名：<%=uid %></p>
<p>管理员密码：<%=pwd %></p>
<p><a href="/Bask/login.aspx">进入后台</a></p>
</body>
</html>
