/*
 * Code-behind for a page whose load handler does one thing: it calls @global.CheckBask on every
 * request, first load and postback alike, with no other server-side handling.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utility;

namespace FlashV1.Bask
{
    [TableAttribute("Site_Info")]
    public partial class CreFList : System.Web.UI.Page
    {
        protected string JsStr = "";
        private Utility.FrameW.DBDOF_Ole dbd;
        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
        }
    }
}
