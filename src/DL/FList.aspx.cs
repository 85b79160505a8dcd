/*
 * Public page showing one k_FileData row, chosen by the id query value. On first load it fetches
 * that row and looks up its category name. It fills the $title, $cname and $mapp markers in the
 * page title, builds keyword, description and date meta tags, and binds the row table to rp_file.
 * GetDown turns a '|'-separated url field into download link HTML in three groups.
 */
using System;
using System.Data;
using System.Text;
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

namespace FlashV1.DL
{
    public class FList : System.Web.UI.Page
    {
        protected Repeater rp_file;
        protected string cname = "", keys = "", desc = "", date = "", mapp = "", id = "";
        protected string cid = "", furl = "",furl1="",furl2="", score = "", scorenum = "";
        protected string recmd1 = "", recmd2 = "", recmd3 = "", fname = "", gameid = "";
        private string servername = "";
        protected string aname = "", name1 = "", afrom = "", atime="",auser="",ades="",aview="";
        StringBuilder sb = new StringBuilder();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            int idValue;
            id = int.TryParse(Request.QueryString["id"], out idValue) ? idValue.ToString() : "";
            if (!IsPostBack)
            {
                LoadInit();
            }
        }
        private void LoadInit()
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    @global.GetMappInfo();
                    // GetMappInfo stores a value only when Site_Info has a matching row. With no
                    // such row, Session["mapp"] is null, ToString throws, and the catch below logs
                    // the exception.
                    mapp = Session["mapp"].ToString();

                    //首先检测要查询显示的ID，并抓取相关数据用于页面离线静态化的标题替换。
                    DataTable dt = null;
                    DataRow r = null;
                    aname = "";
                    dt = OleHelper.ExecuteDataTable(conn, CommandType.Text, "select top 1 * from k_FileData where id=" + id);
                    // With no matching row, the title keeps its markers and the meta strings stay
                    // empty, but the empty table is still bound.
                    if (dt.Rows.Count > 0)
                    {
                        r = dt.Rows[0];
                        aname = r["name"].ToString();
                        cid = r["kid"].ToString();
                        cname = OleHelper.ExecuteScalar(conn, CommandType.Text, "select top 1 name from k_Category where id="+cid).ToString();
                        this.Title = this.Title.Replace("$title", r["title"].ToString()).Replace("$cname", cname).Replace("$mapp", mapp);

                        keys = @global.AddKeys(r["keys"].ToString());
                        desc = @global.AddDesc(r["pre"].ToString());
                        // The date meta tag carries the server's time at render, not a date taken
                        // from the row.
                        date = @global.AddDate(System.DateTime.Now.ToString());
                    }
                    this.rp_file.DataSource = dt;
                }
                this.rp_file.DataBind();
            }
            catch (Exception ee)
            {
                // Any exception from the queries or the binding is logged, and the page still
                // renders with whatever fields were already set.
                ErrTarget.SaveExceptionToLog(ee);
            }
        }        
        protected string GetDown(string url)
        {
            // An empty url still splits into one empty part, so one numbered link of each kind is
            // produced. "a|b" gives entries (1) and (2) in each group.
            string[] str = url.Split('|');
            sb.Length = 0;
            string strf1="", strf2="", strf3="";

            int i = 1;
            foreach (string ss in str)
            {                                
                // Each part becomes a link in each group, encoded by ThunderEncode, FlashgetEncode
                // or QQdlEncode. A further link built from the ThunderEncode result is added to
                // the first group.
                strf1 += "<a href=\"#\" thunderHref=\"" + Ubb.ThunderEncode(ss) + "\" thunderPid=\"THUNDER_PID\" thunderType=\"\" thunderResTitle=\"迅雷下载(" + i + ")\" onClick=\"return OnDownloadClick_Simple(this,2,4)\" oncontextmenu=\"ThunderNetwork_SetHref(this)\" >迅雷下载(" + i + ")</a> <br/>";
                strf2 += "<a href=\"#\" onClick=\"convertFgURL('" + Ubb.FlashgetEncode(ss) + "',FLASHGET_UID)\" oncontextmenu=\"Flashget_SetHref_js(this,FLASHGET_UID)\">快车下载(" + i + ")</a> <br/>";
                strf3 += "<a href=\"#\" onclick=\"this.href='" + Ubb.QQdlEncode(ss) + "';\" target=_blank>旋风下载(" + i + ")</a> <br/>";

                //新调用样式
                strf1 += "<a href=\"#\" onclick=\"this.href='http://lixian.vip.xunlei.com/lixian_login.html?referfrom=union&ucid=THUNDER_PID&furl='+encodeURIComponent('" + Ubb.ThunderEncode(ss) + "');\" target=_blank>迅雷离线下载(" + i + ")</a> <br/>";

                i++;
            }

            strf1 = "<br/>【迅雷下载】<br/>" + strf1;
            strf2 = "【快车下载】<br/>" + strf2;
            strf3 = "【QQ旋风下载】<br/>" + strf3;

            // The groups are joined in a fixed order, each led by its heading.
            return strf1 + strf2 + strf3;
        }

    }
}
