using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace FlashV1.Bask
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            FlashV1.@global.CheckMan();
            // Redirect(url) also ends the response, so code placed after this line would not run.
            Response.Redirect("Console.html");
        }
    }
}
