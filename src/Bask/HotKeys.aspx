<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.WebHotKeys1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>热门搜索与推荐模板（静态）</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p>热门搜索：<br /><asp:TextBox ID="keyshtml" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>推荐：<br /><asp:TextBox ID="recmdhtml" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>热门：<br /><asp:TextBox ID="hothtml" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>热门分类：<br /><asp:TextBox ID="hot1html" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
