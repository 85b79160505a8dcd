<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.CreWebInfo" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>生成页面片段</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p><asp:Button ID="Button1" runat="server" Text="生成顶部 inc/top.html" OnClick="Button1_Click" /> <asp:Label ID="lbl_top" runat="server" /></p>
<p><asp:Button ID="Button2" runat="server" Text="生成头部 inc/head.html" OnClick="Button2_Click" /> <asp:Label ID="lbl_head" runat="server" /></p>
<p><asp:Button ID="Button3" runat="server" Text="生成搜索 inc/Search.html" OnClick="Button3_Click" /> <asp:Label ID="lbl_search" runat="server" /></p>
<p><asp:Button ID="Button4" runat="server" Text="生成友情链接 inc/links.html" OnClick="Button4_Click" /> <asp:Label ID="lbl_links" runat="server" /></p>
<p><asp:Button ID="Button5" runat="server" Text="生成底部 inc/foot.html" OnClick="Button5_Click" /> <asp:Label ID="lbl_foot" runat="server" /></p>
</form>
<%=JsStr %>
</body>
</html>
