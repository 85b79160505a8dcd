/*
 * Page with five buttons, each calling one method on a fresh GenIncFile instance: GenTopInc,
 * GenHeadInc, GenSearch, GenLinksInc or GenFootInc. Each click handler takes that method's boolean
 * result and writes a done or error text into the label beside its button. It also puts the same
 * text, through JsShow.GetShow, into JsStr. The handlers share only JsStr, so one click reports
 * only its own result. Page_Load calls @global.CheckBask first on every request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utility;
using Utility.FrameW;
using Utility.Other;

namespace FlashV1.Bask
{
    [TableAttribute("Site_Info")]
    public partial class CreWebInfo : System.Web.UI.Page
    {
        protected string JsStr = "";
        private DBDOF_Ole dbd;
        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
        }
        private void LoadData()
        {
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }
            if (!dbd.Read("forum='kling'"))
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("读取数据错误.");
            }
        }

        /// <summary>
        /// Button1 pairs with lbl_top. The boolean from GenTopInc picks between the done and error
        /// messages. Nothing is caught here, so an exception thrown by GenIncFile leaves the
        /// handler unhandled.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            GenIncFile gif = new GenIncFile();
            if (gif.GenTopInc())
            {
                lbl_top.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                lbl_top.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }
        /// <summary>
        /// Same pattern as Button1, with GenHeadInc and lbl_head.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            GenIncFile gif = new GenIncFile();
            if (gif.GenHeadInc())
            {
                lbl_head.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                lbl_head.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }
        /// <summary>
        /// Same pattern as Button1, with GenSearch and lbl_search.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            GenIncFile gif = new GenIncFile();
            if (gif.GenSearch())
            {
                lbl_search.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                lbl_search.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }
        /// <summary>
        /// Same pattern as Button1, with GenLinksInc and lbl_links.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e)
        {
            GenIncFile gif = new GenIncFile();
            if (gif.GenLinksInc())
            {
                lbl_links.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                lbl_links.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }
        /// <summary>
        /// Same pattern as Button1, with GenFootInc and lbl_foot.
        /// </summary>
        protected void Button5_Click(object sender, EventArgs e)
        {
            GenIncFile gif = new GenIncFile();
            if (gif.GenFootInc())
            {
                lbl_foot.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                lbl_foot.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }
    }
}
