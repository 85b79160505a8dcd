<%-- Stand-in for the member sign-in of the larger member program (/Login.aspx, /login.aspx?url=),
     which is not part of this site: a member's name signs that member in
     (Session["act"], read by Controls/MyPhoto.aspx and Upd4235.aspx) and returns to url, else to
     MyPhoto. No password; it makes no admin and passes no check of the back office.
     src/Login.aspx and src/login.aspx are symlinks to this file. --%>
<%@ Page Language="C#" AutoEventWireup="true" %>
<script runat="server">
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (uname.Text.Trim() == "")
            return;
        Session["act"] = uname.Text.Trim();
        string url = Request.QueryString["url"];
        Response.Redirect(string.IsNullOrEmpty(url) ? "/Controls/MyPhoto.aspx" : url);
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员登录</title></head>
<body>
<form id="form1" runat="server">
<p>会员名：<asp:TextBox ID="uname" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
