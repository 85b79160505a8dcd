<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Install.step2" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>安装 - 环境检测</title></head>
<body>
<h2>环境检测</h2>
<ul>
<%=initStr %>
</ul>
<% if (isError == 0) { %><p><a href="step3.aspx">下一步</a></p><% } else { %><p>检测未通过，请修正后<a href="step2.aspx">重新检测</a>。</p><% } %>
</body>
</html>
