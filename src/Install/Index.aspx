<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Install.Index" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>安装</title></head>
<body>
<h2>安装向导</h2>
<p>欢迎安装本站程序。</p>
<p><a href="step2.aspx">开始安装</a></p>
</body>
</html>
