<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.CreHotkeys" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>生成热门与推荐</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p><asp:Button ID="Button1" runat="server" Text="生成热门搜索 inc/hotkeys.html" OnClick="Button1_Click" /> <asp:Label ID="lbl_hotkeys" runat="server" /></p>
<p><asp:Button ID="Button2" runat="server" Text="生成推荐 inc/recmd.html" OnClick="Button2_Click" /> <asp:Label ID="lbl_recmd" runat="server" /></p>
<p><asp:Button ID="Button3" runat="server" Text="生成热门 inc/hot.html" OnClick="Button3_Click" /> <asp:Label ID="lbl_hot" runat="server" /></p>
<p><asp:Button ID="Button4" runat="server" Text="生成热门分类 inc/hot1.html" OnClick="Button4_Click" /> <asp:Label ID="lbl_hot1" runat="server" /></p>
</form>
<%=JsStr %>
</body>
</html>
