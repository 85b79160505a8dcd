/*
 * Second installation step: it turns the database path typed by the user into a Jet OLE DB
 * connection string and tests it by reading Site_Info. It then saves the string as the "Ole"
 * connection string in the configuration and goes on to step4. The step does nothing once
 * step4.InstalledAlert reports that the lock file exists.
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
    public class step3 : System.Web.UI.Page
    {
        protected TextBox txt_name;
        protected Button Button1;

        protected string dataBaseName;
        protected string sqlUID;
        protected string sqlPassword;
        protected string sqlPasswordConfirm;
        protected string tablePrefix;
        protected string sqlServerIP;
        protected string JsStr = "";
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // A non-empty result is the "already installed" alert, which is shown instead.
            JsStr = step4.InstalledAlert(Server);
            if (JsStr != "")
                return;
            try
            {
                //数据源 
                string ConnectionString = GetSql();
                // Tested before web.config is saved, so a wrong path leaves the site's database as it was.
                using (OleDbConnection conn = new OleDbConnection(ConnectionString))
                {
                    // Throws if the file cannot be opened or has no Site_Info table, and the outer
                    // catch then reports a connection failure.
                    OleHelper.ExecuteDataTable(conn, CommandType.Text, "select top 1 * from Site_Info", new OleDbParameter[0]);
                }
                // This inner try separates a configuration write failure from a connection
                // failure, so each gets its own message.
                try
                {
                    ConfigOperator config = new ConfigOperator(ConfigType.AppSettings);
                    config.SetConnectionString("Ole", GetSql());
                    config.Save();
                }
                catch (Exception ex)
                {
                    ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                    JsStr = JsShow.GetShow("修改web.config失败，请设置可写入权限.");
                    return;
                }

                JsStr = JsShow.GetShow("连接成功.");

            }
            catch (Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                JsStr = JsShow.GetShow("数据库连接失败.");
                return;

            }
            // Reached only when both the test and the save succeed, because every failure path
            // returns first.
            Response.Redirect("step4.aspx");

        }
        private string GetSql()
        {
            string sqlconntxt = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=$1;";
            // MapPath turns the typed virtual path, such as "/App_Data/site.mdb", into the
            // physical file path placed after Data Source.
            sqlconntxt = sqlconntxt.Replace("$1", Server.MapPath(txt_name.Text));
            return sqlconntxt;
        }
    }
}
