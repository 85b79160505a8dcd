<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.CreGetCls" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>生成类别页</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p><input type="button" value="从头生成" onclick="run('?d=new&amp;')" /> <input type="button" value="继续生成" onclick="run('?')" /></p>
<p><asp:Label ID="lbl_top" runat="server" /></p>
</form>
<script>
// Requests the service again after each answer until it answers 生成完成 or 生成错误.
function run(q) {
  var x = new XMLHttpRequest();
  x.open('GET', 'Service/CreClass.aspx' + q + 't=' + new Date().getTime());
  x.onload = function () {
    var s = x.responseText;
    document.getElementById('lbl_top').innerHTML += s + '<br/>';
    if (x.status == 200 && s.indexOf('生成完成') < 0 && s.indexOf('生成错误') != 0) run('?');
  };
  x.onerror = function () { document.getElementById('lbl_top').innerHTML += '生成错误<br/>'; };
  x.send();
}
</script>
</body>
</html>
