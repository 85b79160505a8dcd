<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.CreIndex" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>生成静态页</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p><asp:Button ID="Button1" runat="server" Text="生成首页 index.shtml" OnClick="Button1_Click" /> <asp:Label ID="lbl_index" runat="server" /> <a href="/index.shtml">查看</a></p>
<p><asp:Button ID="Button2" runat="server" Text="生成每日更新 IRCmd/list/update.shtml" OnClick="Button2_Click" /> <asp:Label ID="lbl_update" runat="server" /> <a href="/IRCmd/list/update.shtml">查看</a></p>
<p><asp:Button ID="Button3" runat="server" Text="生成关于我们等五个页面" OnClick="Button3_Click" /> <asp:Label ID="lbl_about" runat="server" /> <a href="/IRCmd/list/aboutus.shtml">查看</a></p>
</form>
<%=JsStr %>
</body>
</html>
