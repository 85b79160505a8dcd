/*
 * Final installation step: it writes the typed user name and password into Nav_Account, creates
 * the lock file, stores the user in Session["install"] and moves to succeed.aspx. InstalledAlert
 * is shared with step3, so after the lock file is written both steps refuse to run.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Utility;
using Utility.Other;
using Utility.Other.Files;
namespace FlashV1.Install
{
    public class step4 : System.Web.UI.Page
    {
        protected HtmlForm form_step4;
        protected TextBox txt_user;
        protected TextBox txt_pwd;
        protected Button Button1;

        protected string JsStr = "";
        // Written once the admin account is set: step3 and step4 then change nothing until it is deleted.
        internal const string LockFile = "/App_Data/install.lock";

        /// <summary>
        /// The alert that refuses setup once LockFile exists, else "".
        /// </summary>
        internal static string InstalledAlert(HttpServerUtility server)
        {
            // The path is mapped from the site root, and the alert names the file that must be
            // deleted before installing again.
            return System.IO.File.Exists(server.MapPath(LockFile)) ? JsShow.GetShow("已经安装，重新安装请先删除" + LockFile + ".") : "";
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            JsStr = InstalledAlert(Server);
            if (JsStr != "")
                return;
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {

                    // The update has no WHERE clause, so every account row gets these values. The
                    // ? markers are bound by position.
                    OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update [Nav_Account] set [username]=?,[password]=?", new OleDbParameter[] { new OleDbParameter("@username", txt_user.Text.Trim()), new OleDbParameter("@password", txt_pwd.Text.Trim()) });
                }
                // Written only after the update succeeds, so a failed update leaves no lock and
                // the step can be run again.
                System.IO.File.WriteAllText(Server.MapPath(LockFile), DateTime.Now.ToString());
                // succeed.aspx shows the account only when this session value is present.
                Session["install"] = txt_user.Text.Trim();
                JsStr = JsShow.GetShow("创建用户成功.");
            }
            catch (Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                JsStr = JsShow.GetShow("创建用户失败.");
                return;
            }
            Response.Redirect("succeed.aspx");
        }
    }
}
