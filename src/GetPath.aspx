<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.GetPath" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>GetPath</title></head>
<body>
<form id="form1" runat="server"></form>
</body>
</html>
