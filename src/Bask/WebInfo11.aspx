<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.WebInfo11" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>页面片段模板（静态）</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p>顶部：<br /><asp:TextBox ID="tophtml" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>头部：<br /><asp:TextBox ID="headhtml" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>分类：<br /><asp:TextBox ID="categoryhtml" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>搜索：<br /><asp:TextBox ID="searchhtml" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>友情链接：<br /><asp:TextBox ID="linkshtml" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>底部：<br /><asp:TextBox ID="foothtml" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
