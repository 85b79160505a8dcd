<%@ WebHandler Language="C#" Class="FlashV1.Controls.UpdMultiPage" %>
// The upload page. A .ashx holds no markup, so this subclass of the page class UpdMulti builds its
// controls (form1) the way a compiled .aspx would, and adds the form that posts one chosen file as
// Filedata with its album k to Upd4235.aspx (?k= fills in the album).
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace FlashV1.Controls
{
    public class UpdMultiPage : UpdMulti
    {
        protected override void FrameworkInitialize()
        {
            form1 = new HtmlForm { ID = "form1" };
            Controls.Add(new LiteralControl("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\" /><title>上传照片</title></head>\n<body>\n"));
            Controls.Add(form1);
            Controls.Add(new LiteralControl(@"
<form action=""Upd4235.aspx"" method=""post"" enctype=""multipart/form-data"">
<p>相册编号：<input type=""text"" name=""k"" value=""" + HttpUtility.HtmlAttributeEncode(Request.QueryString["k"]) + @""" /></p>
<p>照片：<input type=""file"" name=""Filedata"" /></p>
<p><input type=""submit"" value=""上传"" /> <a href=""MyPhoto.aspx"">我的相册</a></p>
</form>
</body>
</html>
"));
        }
    }
}
