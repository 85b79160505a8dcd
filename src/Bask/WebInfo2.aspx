<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.WebInfo2" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文本页面</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p>关于我们：<br /><asp:TextBox ID="aboutus" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>联系我们：<br /><asp:TextBox ID="contactus" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>网站地图：<br /><asp:TextBox ID="mapp" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>广告合作：<br /><asp:TextBox ID="adv" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p>法律声明：<br /><asp:TextBox ID="law" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
