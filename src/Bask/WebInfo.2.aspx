<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.WebInfo" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>网站设置</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p>网址：<asp:TextBox ID="url" runat="server" /></p>
<p>网站名称：<asp:TextBox ID="mapptitle" runat="server" /></p>
<p>标题：<asp:TextBox ID="title" runat="server" /></p>
<p>关键字：<asp:TextBox ID="keys" runat="server" /></p>
<p>描述：<asp:TextBox ID="des" runat="server" TextMode="MultiLine" /></p>
<p>公司：<asp:TextBox ID="corp" runat="server" /></p>
<p>备案号：<asp:TextBox ID="bian" runat="server" /></p>
<p>邮箱：<asp:TextBox ID="webemail" runat="server" /></p>
<p>公告：<asp:TextBox ID="announce" runat="server" TextMode="MultiLine" /></p>
<p>统计代码：<asp:TextBox ID="countjs" runat="server" TextMode="MultiLine" /></p>
<p><asp:CheckBox ID="allowupd" runat="server" Text="允许上传" /> <asp:CheckBox ID="allowreg" runat="server" Text="允许注册" /> <asp:CheckBox ID="isstatic" runat="server" Text="静态页面" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
