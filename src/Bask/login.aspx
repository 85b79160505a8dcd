<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理登录</title></head>
<body>
<form id="form1" runat="server">
<p>用户名：<asp:TextBox ID="uname" runat="server" /></p>
<p>密码：<asp:TextBox ID="pwd" runat="server" TextMode="Password" /></p>
<p>验证码：<asp:TextBox ID="code" runat="server" /> <img src="/GetCode.aspx" alt="验证码" onclick="this.src='/GetCode.aspx?'+Math.random()" /></p>
<p><asp:CheckBox ID="rememberme" runat="server" Text="记住我" /></p>
<p><asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
