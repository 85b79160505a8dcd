/*
 * Edits the Site_Info row where forum='kling'. The first load reads it into the form through
 * DBDOF_Ole, and Button1 saves the form back under the same condition. A read or save failure logs
 * dbd.Ex and puts an error message in JsStr. A good save puts a done message there instead.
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
    public partial class WebInfo1 : System.Web.UI.Page
    {
        protected string JsStr = "";
        private Utility.FrameW.DBDOF_Ole dbd;
        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
            // The read is skipped on postback because Page_Load runs before Button1_Click.
            // Reloading here would replace the user's edits with the stored values before they are
            // saved.
            if (!IsPostBack)
            {
                LoadData();
            }
        }
        private void LoadData()
        {
            if (dbd == null)
            {
                dbd = new Utility.FrameW.DBDOF_Ole(form1, GetType());
            }
            if (!dbd.Read("forum='kling'"))
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = Utility.Other.JsShow.GetShow("读取数据错误.");
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (dbd == null)
            {
                dbd = new Utility.FrameW.DBDOF_Ole(form1, GetType());
            }
            if (!dbd.Save("forum='kling'"))
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = Utility.Other.JsShow.GetShow("保存数据错误.");
            }
            else
            {
                JsStr = Utility.Other.JsShow.GetShow("修改完成.");
            }
        }
    }
}
