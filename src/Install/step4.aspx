<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Install.step4" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>安装 - 管理员</title></head>
<body>
<h2>管理员账户</h2>
<form id="form_step4" runat="server">
<p>用户名：<asp:TextBox ID="txt_user" runat="server" /></p>
<p>密码：<asp:TextBox ID="txt_pwd" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="下一步" OnClick="Button1_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
