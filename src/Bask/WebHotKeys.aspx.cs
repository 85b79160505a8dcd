/*
 * Admin form for the single k_hotKeys row with id 1. After CheckBask, the first load reads that
 * row through dbd and the button saves the form back to the same row. Failures are logged from
 * dbd.Ex and reported through JsStr.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Utility;
using Utility.FrameW;
using Utility.UBB;
using Utility.File;
using Utility.Common;
using Utility.Other;
using static Utility.ErrorHandler;
using Utility.Security;

namespace FlashV1.Bask
{
    [Table("k_hotKeys")]
    public class WebHotKeys : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox keys;
        protected TextBox recmd;
        protected TextBox hot;
        protected TextBox hot1;
        protected Button Button1;
        private DBDOF_Ole dbd;
        protected string JsStr = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
            if (!IsPostBack)
            {

                LoadData();
            }
        }

        private void LoadData()
        {
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }
            // The row id is fixed at 1, so this page edits no other k_hotKeys row.
            if (!dbd.Read("id=1"))
            {
                ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("读取数据错误.");
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }

            // Only a successful save sets the completion message; a failure returns after logging.
            if (!dbd.Save("id=1"))
            {
                ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("保存数据错误.");
                return;
            }
            JsStr = JsShow.GetShow("修改完成.");
        }
    }
}
