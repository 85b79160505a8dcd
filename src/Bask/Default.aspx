<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台管理</title></head>
<body>
<form id="form1" runat="server"></form>
</body>
</html>
