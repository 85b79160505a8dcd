<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlashV1.Bask.Updates" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>更新数据</title></head>
<body>
<p><a href="Console.html">后台首页</a></p>
<form id="form1" runat="server">
<p><input type="button" value="开始更新" onclick="run('?d=chk&amp;')" /></p>
<p><asp:Label ID="lbl_top" runat="server" /></p>
</form>
<script>
// Asks for the count, then requests the import again after each answer until it answers 更新完毕, limit or an error.
function run(q) {
  var x = new XMLHttpRequest();
  x.open('GET', 'Service/Update.aspx' + q + 't=' + new Date().getTime());
  x.onload = function () {
    var s = x.responseText;
    document.getElementById('lbl_top').innerHTML += s + '<br/>';
    if (x.status == 200 && (s.indexOf('共有') == 0 || /^更新\d+完成/.test(s))) run('?');
  };
  x.onerror = function () { document.getElementById('lbl_top').innerHTML += '更新错误<br/>'; };
  x.send();
}
</script>
</body>
</html>
