<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Install.step3" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>安装 - 数据库</title></head>
<body>
<h2>数据库设置</h2>
<form id="form1" runat="server">
<p>数据库路径：<asp:TextBox ID="txt_name" runat="server" /> （站内路径，例如 /App_Data/flash.mdb）</p>
<p><asp:Button ID="Button1" runat="server" Text="下一步" OnClick="Button1_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
