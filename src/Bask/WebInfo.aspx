<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.WebInfo1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>页面片段模板</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p>顶部：<br /><asp:TextBox ID="top" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>头部：<br /><asp:TextBox ID="head" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>分类：<br /><asp:TextBox ID="category" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>搜索：<br /><asp:TextBox ID="search" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>友情链接：<br /><asp:TextBox ID="links" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>底部：<br /><asp:TextBox ID="foot" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
