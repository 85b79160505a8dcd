/*
 * Writes the physical path that the site root "/" maps to into the response on each load, so the
 * server's root folder can be seen in a browser.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace FlashV1
{
    public class GetPath : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Write("网站的根目录是： " + Server.MapPath("/"));
        }
    }
}
