<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.FlistADM" %>
<%@ Register TagPrefix="uc" TagName="Editor" Src="~/Controls/Editor.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑文件</title></head>
<body>
<p><a href="Console.html">后台首页</a> | <a href="FList.aspx">文件管理</a></p>
<form id="form1" runat="server">
<p>编号：<asp:TextBox ID="id" runat="server" /></p>
<p>类别：<asp:DropDownList ID="kid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="kid_SelectedIndexChanged" DataTextField="name" DataValueField="id" />
类型：<asp:DropDownList ID="tid" runat="server" DataTextField="name" DataValueField="id" onchange="document.getElementById('sid').value = this.value;" />
类型编号：<asp:TextBox ID="sid" runat="server" /></p>
<p>标题：<asp:TextBox ID="title" runat="server" /></p>
<p>名称：<asp:TextBox ID="name" runat="server" /></p>
<p>关键字：<asp:TextBox ID="keys" runat="server" /></p>
<p>简介：<asp:TextBox ID="pre" runat="server" /></p>
<p>内容：<uc:Editor ID="ubb" runat="server" /></p>
<p>地址：<asp:TextBox ID="url" runat="server" /> 地址2：<asp:TextBox ID="url1" runat="server" /></p>
<p>添加时间：<asp:TextBox ID="atime" runat="server" /> 更新时间：<asp:TextBox ID="utime" runat="server" /></p>
<p>推荐：<asp:TextBox ID="ircmd" runat="server" /> <asp:CheckBox ID="del" runat="server" Text="删除" /> <asp:CheckBox ID="disabled" runat="server" Text="禁用" /> 生成：<asp:TextBox ID="cre" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</form>
<%=JsStr %>
</body>
</html>
