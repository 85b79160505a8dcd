/*
 * Static helpers shared by the site's pages: a cached application path, appSettings accessors,
 * session checks that admit a request or redirect it to a login page, a pager HTML builder, a
 * session cache for the Site_Info mapptitle value and meta tag builders. The admin pages call
 * CheckBask at the start of Page_Load. The download page calls GetMappInfo before reading
 * Session["mapp"]. Both rely on session state being present. When the test setting is debug,
 * CheckLogin and CheckBask fill the session themselves instead of redirecting.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Data.OleDb;
using Utility;

namespace FlashV1
{
	public class @global
	{
        
        #region 公共变量，属性

        /// <summary>
        /// 项目的发布路径！
        /// </summary>
        private static string _appPath;
        /// <summary>
        /// The first call caches the request's ApplicationPath, with a trailing slash, in a static
        /// field shared by all requests. "/" stays "/", and "/site" becomes "/site/".
        /// </summary>
        public static string AppPath
        {
            get
            {
                if (string.IsNullOrEmpty(_appPath))
                {
                    _appPath = System.Web.HttpContext.Current.Request.ApplicationPath;
                    if (!_appPath.EndsWith("/"))
                    {
                        _appPath += "/";
                    }
                }
                return _appPath;
            }
        }


        /// <summary>
        /// 企业作者名称
        /// </summary>
        public static string Author
        {
            // This and the properties below read appSettings on every get and return null for a
            // key that is absent.
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["author"];
            }
        }
        /// <summary>
        /// 作者先缀
        /// </summary>
        public static string CookName
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["cook"];
            }
        }
        /// <summary>
        /// 域名
        /// </summary>
        public static string DoMain
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["domain"];
            }
        }
        /// <summary>
        /// 系统版本
        /// </summary>
        public static string Sys
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["sys"];
            }
        }
        /// <summary>
        /// 企业管理KEY
        /// </summary>
        public static string ServiceKey
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["servicekey"];
            }
        }
        /// <summary>
        /// 输入错误次数
        /// </summary>
        public static string IpErrCount
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["IpErrCount"];
            }
        }
        /// <summary>
        /// 企业管理KEY
        /// </summary>
        public static string LocalServiceKey
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["localservicekey"];
            }
        }

        #endregion


        #region 公共方法

        /// <summary>
        /// 检测是是否进入系统！
        /// </summary>
        internal static void CheckLogin()
        {
            // A test key must exist in appSettings, since Equals is called on its value. With
            // test=debug a demo session is filled in. Otherwise the user is sent to the root login
            // page with the current URL encoded in the url parameter.
            if (System.Web.HttpContext.Current.Session["act"] == null)
            {
                if (System.Configuration.ConfigurationManager.AppSettings["test"].Equals("debug"))
                {
                    System.Web.HttpContext.Current.Session["act"] = "demouser";
                    System.Web.HttpContext.Current.Session["lvl"] = "1";
                    System.Web.HttpContext.Current.Session["gid"] = "1";
                    System.Web.HttpContext.Current.Session["nick"] = "测试用户";
                }
                else
                {
                    System.Web.HttpContext.Current.Response.Redirect("/login.aspx?url=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpContext.Current.Request.Url.ToString()));
                }

            }
        }
        /// <summary>
        /// 检测是否进入系统！
        /// </summary>
        public static void CheckBask()
        {
            // Follows the same debug rule as CheckLogin, but the session key is admin and its
            // value comes from the admin setting. The redirect goes to login.aspx relative to the
            // current page.
            if (System.Web.HttpContext.Current.Session["admin"] == null)
            {
                if (System.Configuration.ConfigurationManager.AppSettings["test"].Equals("debug"))
                {
                    System.Web.HttpContext.Current.Session["admin"] = System.Configuration.ConfigurationManager.AppSettings["admin"];
                }
                else
                {
                    System.Web.HttpContext.Current.Response.Redirect("login.aspx");
                }
            }
        }

        /// <summary>
        /// 检测是否进入系统！
        /// </summary>
        //内容管理页面不检测ip内容
        internal static void CheckMan()
        {
            //检查是否登录系统
            if (System.Web.HttpContext.Current.Session["admin"] == null)
            {
                // Unlike CheckBask there is no debug bypass, so a missing admin session always
                // redirects.
                System.Web.HttpContext.Current.Response.Redirect("login.aspx");
            }
        }
        /// <summary>
        /// 自动生成分页HTML标签代码！
        /// </summary>
        /// <param name="pcount">页总数</param>
        /// <param name="pindex">当前页</param>
        /// <returns>字符串</returns>
        public static string LinkHtml(int pcount, int pindex, int PGroup)
        {
            string ReturnStr = string.Empty;
            string ReturnStr1 = string.Empty;
            System.Text.StringBuilder mysb = new System.Text.StringBuilder();
            // The visible window is pindex±PGroup clamped to 1..pcount. For pcount=20, pindex=10
            // and PGroup=3 it is 7..13, so the |<< and < links (target 7) and the > and >>| links
            // (targets 13 and 20) all appear.
            int NeiGroupStart = (pindex - PGroup);
            if (NeiGroupStart < 1)
            {
                NeiGroupStart = 1;
            }
            int NeiGroupEnd = (pindex + PGroup);
            if (NeiGroupEnd > pcount)
            {
                NeiGroupEnd = pcount;
            }

            if (NeiGroupStart > 1)
            {
                ReturnStr = "<a class=\"prev\" href=\"javascript:void(null)\" onclick=\"OnSub(1); return false;\">|<<</a>  <a href=\"javascript:void(null)\" onclick=\"OnSub(" + (((pindex - PGroup) > 1) ? (pindex - PGroup) : 1).ToString() + "); return false;\"><</a>";
            }
            if (NeiGroupEnd < pcount)
            {
                ReturnStr1 = " <a class=\"next\" href=\"javascript:void(null)\" onclick=\"OnSub(" + (((pindex + PGroup) <= pcount) ? (pindex + PGroup) : pcount).ToString() + "); return false;\">></a>  <a class=\"last\"  href=\"javascript:void(null)\" onclick=\"OnSub(" + (pcount).ToString() + "); return false;\">>>|</a> ";
            }
            // The current page is written in strong tags without a link, and each other number
            // calls OnSub with its page. With pcount 0 and pindex 1 the loop runs no times and the
            // result is empty.
            for (int i = NeiGroupStart; i <= NeiGroupEnd; i++)
            {
                if (i == pindex)
                {
                    mysb.Append("<strong>" + i.ToString() + "</strong>");
                }
                else
                {
                    mysb.Append(" <a href=\"javascript:void(null)\" onclick=\"OnSub(" + i.ToString() + "); return false;\">" + i.ToString() + "</a> ");

                }
            }
            return ReturnStr + mysb.ToString() + ReturnStr1;
        }
        

        public static void GetMappInfo()
        {
            // The query runs only while Session["mapp"] is null. If Site_Info has no row with
            // forum 'kling', nothing is stored, so later calls query again.
            if (System.Web.HttpContext.Current.Session["mapp"] == null)
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    OleDbDataReader dr = OleHelper.ExecuteReader(conn, CommandType.Text, "select top 1 * from Site_Info where forum='kling'");
                    if (dr.Read())
                    {
                        System.Web.HttpContext.Current.Session["mapp"] = dr["mapptitle"].ToString();
                    }
                    // The reader is closed before the using block disposes its connection.
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                    }
                }

            }
        }
        #region  5大meta
        /// <summary>
        /// Wraps the value as given: AddKeys("a,b") returns &lt;meta name="Keywords"
        /// content="a,b"/&gt;. AddDesc and AddDate do the same for Description and date.
        /// </summary>
        public static string AddKeys(string keys)
        {
            return "<meta name=\"Keywords\" content=\"" + keys + "\"/>";
        }
        public static string AddDesc(string desc)
        {
            return "<meta name=\"Description\" content=\"" + desc + "\"/>";
        }
        public static string AddDate(string date)
        {
            return "<meta name=\"date\" content=\"" + date + "\"/>";
        }
        #endregion












        #endregion 公共方法
	}
}
