/*
 * Edits the Site_Info record matched by forum='kling'. On the first request a DBDOF_Ole built from
 * form1 and this page type reads that record. The button saves with the same filter. Failures are
 * logged from dbd.Ex, and the failure or success message goes into JsStr.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using Utility;
using Utility.Other;

namespace FlashV1.Bask
{
    [Table("Site_Info")]
    public class WebInfo : System.Web.UI.Page
    {

        private Utility.FrameW.DBDOF_Ole dbd;

        protected HtmlForm form1;
        protected TextBox url;
        protected TextBox mapptitle;
        protected TextBox title;
        protected TextBox keys;
        protected TextBox des;
        protected TextBox corp;
        protected TextBox bian;
        protected TextBox webemail;
        protected TextBox announce;
        protected TextBox countjs;
        protected CheckBox allowupd;
        protected CheckBox allowreg;
        protected CheckBox isstatic;
        protected Button Button1;

        protected string JsStr = "";




        protected void Page_Load(object sender, EventArgs e)
        {

            global.CheckBask();
            if (!IsPostBack)
            {
                LoadData();
            }
        }

        private void LoadData()
        {
            if (dbd == null)
                dbd = new Utility.FrameW.DBDOF_Ole(this.form1, this.GetType());

            // A false result logs dbd.Ex and sets the read-error message.
            if (!dbd.Read("forum='kling'"))
            {

                ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("读取数据错误.");
                return;
            }

        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            // A new page object serves each request, so the dbd made by LoadData on the first
            // request does not exist on postback and is built again here.
            if (dbd == null)
                dbd = new Utility.FrameW.DBDOF_Ole(this.form1, this.GetType());

            if (!dbd.Save("forum='kling'"))
            {

                ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("保存数据错误.");
                return;
            }

            JsStr = JsShow.GetShow("修改完成.");
        }

    }
}
