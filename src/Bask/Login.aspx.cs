/*
 * Handles the admin login form. Button1_Click cleans each input with STR.ClearHtml and checks the
 * captcha against Session["code"]. It then uses the Sys_Ip_Error table to refuse an IP that has
 * reached global.IpErrCount failures on the current day of the year. Credentials are matched
 * against Nav_Account: a failure raises or starts that IP's counter, and a success sets
 * Session["admin"], zeroes the counter and records the login. Every outcome is reported through
 * JsStr, and any exception is logged and replaced by a fixed failure message.
 */
using FlashV1.FWS;
using System;
using System.Data;
using System.Linq;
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
    public class Login : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox uname;
        protected TextBox pwd;
        protected TextBox code;
        protected CheckBox rememberme;
        protected Button Button1;

        protected string JsStr = "";
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            string uname = STR.ClearHtml(this.uname.Text.Trim());
            string pwd = STR.ClearHtml(this.pwd.Text.Trim());
            // Lowercased here, so the exact comparison below succeeds only when the code stored in
            // the session is lowercase as well.
            string code = STR.ClearHtml(this.code.Text.Trim()).ToLower();
            if (string.IsNullOrEmpty(uname))
            {
                JsStr = Utility.Other.JsShow.GetShow("请输入用户名！");
                return;
            }
            if (string.IsNullOrEmpty(pwd))
            {
                JsStr = Utility.Other.JsShow.GetShow("请输入密码！");
                return;
            }
            // A session with no stored code is treated the same as a wrong code.
            if (Session["code"] == null || code != Session["code"].ToString())
            {
                JsStr = Utility.Other.JsShow.GetShow("验证码错误！");
                return;
            }

            try
            {
                string ip = Request.UserHostAddress;
                // Day of the year, from 1 to 366. Because dtime stores it, a counter applies only
                // on the day it was written.
                int d = DateTime.Now.DayOfYear;
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // The placeholders are out of order: {0} is the IP, {1} the day and {2} the
                    // limit. With a limit of 5, an IP whose row for today has Errcount 5 is
                    // refused before its password is checked.
                    string sql = string.Format(@"select count(1) from Sys_Ip_Error where ip='{0}' and Errcount>={2} and dtime={1}", ip, d, global.IpErrCount);
                    if (!OleHelper.ExecuteScalar(conn, CommandType.Text, sql, new OleDbParameter[0]).Equals(0))//ip错误次数过多 封ip
                    {
                        JsStr = Utility.Other.JsShow.GetShow("此IP已锁定，请等待一天！");
                        return;
                    }
                    // OleDb binds ? markers by position, so the parameters must stay in the order
                    // username, then password.
                    if (OleHelper.ExecuteScalar(conn, CommandType.Text, "select count(1) from Nav_Account where username=? and password=?", new OleDbParameter[] { new OleDbParameter("@username", uname), new OleDbParameter("@password", pwd) }).Equals(0))
                    {
                        // One of three cases follows. If a row for this IP and today exists, it is
                        // incremented. If the row is from an earlier day, it is reset to 1 and
                        // stamped with today. If no row exists, one is inserted with 1. For
                        // example, a third failure today moves Errcount from 2 to 3.
                        sql = string.Format(@"select count(1) from Sys_Ip_Error where ip='{0}' and dtime={1}", ip, d);
                        if (!OleHelper.ExecuteScalar(conn, CommandType.Text, sql, new OleDbParameter[0]).Equals(0))//ip错误次数加1
                        {
                            OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update Sys_Ip_Error set Errcount=Errcount+1 where ip='" + ip + "'", new OleDbParameter[0]);
                        }
                        else if (!OleHelper.ExecuteScalar(conn, CommandType.Text, "select count(1) from Sys_Ip_Error where ip='" + ip + "'", new OleDbParameter[0]).Equals(0))//写入
                        {
                            OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update Sys_Ip_Error set Errcount=1,dtime=" + d + " where ip='" + ip + "'", new OleDbParameter[0]);
                        }
                        else
                        {
                            OleHelper.ExecuteNonQuery(conn, CommandType.Text, "insert into Sys_Ip_Error(ip,Errcount,dtime) values('" + ip + "',1," + d + ")", new OleDbParameter[0]);
                        }

                        JsStr = Utility.Other.JsShow.GetShow("账户或者密码错误！");
                        return;
                    }
                    Session["admin"] = uname;
                    OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update Sys_Ip_Error set errcount=0,dtime='" + d + "' where ip='" + ip + "'", new OleDbParameter[0]);
                    // Counts the login and stores the caller's IP and the database's current time
                    // for this account.
                    OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update Nav_Account set lgtimes=lgtimes+1,lastip='" + ip + "',lasttime=now() where username=?", new OleDbParameter[] { new OleDbParameter("@username", uname) });
                    JsStr = Utility.Other.JsShow.GetShow("登录成功");
                    // The redirect script is appended to the message script, so JsStr carries
                    // both.
                    JsStr += Utility.Other.JsShow.GetRun("location.href='Console.html';");

                }
            }
            catch (Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                JsStr = JsShow.GetShow("登录失败.20002");
            }

        }
    }
}
