/*
 * Install check, run on first load. InitCheck tests write access by writing readme.txt at the site
 * root, then checks that /dl/list and /IRCmd/list exist. Each check appends one <li> item to
 * initStr with an OK or failure text. Any failure sets isError to 1, and nothing resets it, so one
 * failed check marks the whole run.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.OleDb;

namespace FlashV1.Install
{
    public partial class step2 : System.Web.UI.Page
    {
        protected string initStr = "";
        protected int  isError;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitCheck();
            }
        }
        private void InitCheck()
        {
            try
            {
                // Writing a real file is the permission test: an exception here means the site
                // root could not be written.
                StreamWriter sw = new StreamWriter(HttpContext.Current.Server.MapPath("/readme.txt"), false, System.Text.Encoding.UTF8);
                sw.Write("示例工作室\r\nhttp://www.studio.example");
                sw.Flush();
                sw.Close();
                initStr = "<li>目录的可写权限有 <a>OK</a></li> ";
            }
            catch (Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                initStr = "<li>目录的可写权限有 <a>失败，请设置NETWORK SERVICE和Users的完全控制权限</a></li> ";
                isError = 1;
            }
            // /dl/list is the folder where the list generator writes its f_ pages.
            if (Directory.Exists(HttpContext.Current.Server.MapPath("/dl/list")))
            {
                initStr += "<li>检测/dl/list/目录是否存在 <a>OK</a></li> ";

            }
            else
            {
                initStr += "<li>检测/dl/list/目录是否存在 <a>！请创建/dl/list/文件夹，失败</a></li> ";
                isError = 1;
            }
            if (Directory.Exists(HttpContext.Current.Server.MapPath("/IRCmd/list")))
            {
                initStr += "<li>检测/IRCmd/list/目录是否存在 <a>OK</a></li> ";

            }
            else
            {
                initStr += "<li>检测/IRCmd/list/目录是否存在 <a>！请创建/IRCmd/list/文件夹，失败</a></li> ";
                isError = 1;
            }
        }
    }
}
