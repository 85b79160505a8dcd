/*
 * Admin page whose four buttons each run one GenIncFile generation step (GenHotKeysInc,
 * GenRecmdInc, GenhotInc, Genhot1Inc) and report its boolean result. Each handler writes one text
 * into its own label and a JsShow.GetShow string into JsStr. It uses the first pair of texts on
 * true and the second on false. The handlers share only JsStr, which starts empty on each request.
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
    public class CreHotkeys : System.Web.UI.Page
    {
        private Utility.FrameW.DBDOF_Ole dbd;

        protected HtmlForm form1;
        protected Button Button1;
        protected Label lbl_hotkeys;
        protected Button Button2;
        protected Label lbl_recmd;
        protected Button Button3;
        protected Label lbl_hot;
        protected Button Button4;
        protected Label lbl_hot1;

        protected string JsStr = "";

        /// <summary>
        /// global.CheckBask runs on every request, first load and postback alike. It runs before
        /// any button handler, because ASP.NET raises click events after Page_Load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            global.CheckBask();
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            GenIncFile gn = new GenIncFile();
            // A new GenIncFile is created for each click. Only its boolean result reaches this
            // page, so the labels can show only success or failure.
            if (gn.GenHotKeysInc())
            {
                this.lbl_hotkeys.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                this.lbl_hotkeys.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            GenIncFile gn = new GenIncFile();
            if (gn.GenRecmdInc())
            {
                this.lbl_recmd.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                this.lbl_recmd.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            GenIncFile gn = new GenIncFile();
            if (gn.GenhotInc())
            {
                this.lbl_hot.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                this.lbl_hot.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }



        protected void Button4_Click(object sender, EventArgs e)
        {
            GenIncFile gn = new GenIncFile();
            if (gn.Genhot1Inc())
            {
                this.lbl_hot1.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                this.lbl_hot1.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }
    }
}
