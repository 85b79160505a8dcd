/*
 * Follows the same read-and-save flow as WebInfo, over a second group of Site_Info fields. On
 * first load DBDOF_Ole reads the row matching forum='kling', and the button saves with that same
 * filter, reporting through JsStr.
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
    public class WebInfo2 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox aboutus;
        protected TextBox contactus;
        protected TextBox mapp;
        protected TextBox adv;
        protected TextBox law;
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

        /// <summary>
        /// Built lazily in both LoadData and Button1_Click because each request gets a fresh page
        /// and only the first request runs LoadData.
        /// </summary>
        private Utility.FrameW.DBDOF_Ole dbd;
        private void LoadData()
        {
            if (dbd == null)
                dbd = new Utility.FrameW.DBDOF_Ole(this.form1, this.GetType());

            if (!dbd.Read("forum='kling'"))
            {

                ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("读取数据错误.");
                return;
            }

        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            if (dbd == null)
                dbd = new Utility.FrameW.DBDOF_Ole(this.form1, this.GetType());

            // Save uses the same filter string as Read, so both act on the same row. A false
            // result logs dbd.Ex and skips the success message.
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
