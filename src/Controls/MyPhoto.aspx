<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Controls.MyPhoto" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的相册</title></head>
<body>
<form id="form1" runat="server">
<p>相册：<asp:DropDownList ID="ddl" runat="server" DataTextField="name" DataValueField="id" /> <asp:Button ID="Button1" runat="server" Text="查看" OnClick="Button1_Click" /> <a href="UpdMulti.ashx?k=<%=ddl.SelectedValue %>">上传照片</a></p>
<asp:Repeater ID="rplist" runat="server"><ItemTemplate>
<a href="/updface/<%# Eval("path") %><%# Eval("filename") %>"><img src="/updface/<%# Eval("path") %><%# Eval("filename") %>" alt="<%# Eval("filesize") %>" width="120" /></a>
</ItemTemplate></asp:Repeater>
<p><%=PgNo %></p>
</form>
</body>
</html>
