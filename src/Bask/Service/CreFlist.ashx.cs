/*
 * Generates one static list page per request from the k_FileData rows still marked cre=0, so a
 * full pass takes repeated requests. A request with d=new first resets every row to cre=0.
 * LoadData picks the highest such id and fills the /Template/flist.html text through GetInfo and
 * then MatchRepeaterOle.GetMatchPage. It writes the result to /dl/list/f_{id}.shtml and marks the
 * row cre=1, or cre=2 if any step throws. The page field carries the text between these steps, so
 * ReadTemplate must run before GetInfo.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using System.Data.OleDb;
using System.Collections.Generic;
using Utility;
using Utility.Other;
using Utility.UBB;

namespace FlashV1.Bask.Service
{
    public partial class CreFlist : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        private string page = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
            string flag = Request.QueryString["d"];
            if (!IsPostBack)
            {
                // DoNew runs before LoadData, so the same request already generates the first page
                // of the fresh pass.
                if (!string.IsNullOrEmpty(flag) && flag == "new")
                {
                    DoNew();
                }
                LoadData();
            }
        }
        private void LoadData()
        {
            object retobj = null;
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // Rows are taken from the highest id down. Rows marked 1 or 2 are not picked
                    // again until a d=new reset.
                    retobj = OleHelper.ExecuteScalar(conn, CommandType.Text, "select top 1 id from k_FileData where cre=0 order by id desc");
                    if (retobj == null || retobj == DBNull.Value)
                    {
                        Response.Write("生成完成");
                        return;
                    }
                    string gid = retobj.ToString();
                    ReadTemplate();

                    // The rp_file entry holds the query for the row being generated. The whole map
                    // is handed to MatchRepeaterOle.GetMatchPage below.
                    dic["rp_file"] = "select top 1 * from k_FileData where id=" + gid;
                    // Less the row being generated: it leaves cre=0 below, done or not.
                    retobj = Convert.ToInt32(OleHelper.ExecuteScalar(conn, CommandType.Text, "select count(*) from k_FileData where cre=0")) - 1;
                    string retstr = "未执行";
                    try
                    {
                        GetInfo(conn, gid);
                        page = MatchRepeaterOle.GetMatchPage(conn, page, dic);
                        // The file goes under /dl/list, the folder step2 checks for. Append is
                        // false, so an earlier file for the same id is overwritten.
                        StreamWriter sw = new StreamWriter(Server.MapPath("/dl/list/f_" + gid + ".shtml"), false, Encode.NoBom_UTF8);
                        sw.Write(page);
                        sw.Flush();
                        sw.Close();
                        OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update k_FileData set cre=1 where id=" + gid);
                        retstr = "生成" + gid + "页完成.还剩余" + retobj + "条";
                    }
                    catch
                    {
                        // Marking a failed row cre=2 takes it out of the cre=0 queue, so one bad
                        // row does not stall the rest.
                        OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update k_FileData set cre=2 where id=" + gid);
                        retstr = "生成" + gid + "页错误.还剩余" + retobj + "条";
                    }
                    Response.Write(retstr);
                }

            }
            catch (Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                Response.Write("生成错误");
            }
        }
        private void GetInfo(OleDbConnection conn, string gid)
        {
            // Rows[0] throws when the id no longer exists. That exception reaches LoadData's inner
            // catch and marks the row cre=2.
            DataTable dt = OleHelper.ExecuteDataTable(conn, CommandType.Text, "select top 1 * from k_FileData where id=" + gid);
            DataRow dr = dt.Rows[0];
            page = page.Replace("$title", dr["title"].ToString());
            page = page.Replace("<%=keys %>", FlashV1.@global.AddKeys(dr["keys"].ToString()));//替换keys
            page = page.Replace("<%=desc %>", FlashV1.@global.AddDesc(dr["pre"].ToString()));//替换desc
            // The date is the current server time, not a column value, formatted as
            // yyyy-MM-ddTHH:mm followed by the zzz UTC offset, such as +08:00.
            page = page.Replace("<%=date %>", FlashV1.@global.AddDate(string.Format("{0:yyyy-MM-ddTHH:mmzzz}", DateTime.Now)));
            page = page.Replace("<%=cid %>", dr["kid"].ToString());
            // The category name is looked up from k_Category by the row's kid. It fills two
            // placeholder spellings, <%=cname %> and $cname; mapp below does the same.
            string cname = OleHelper.ExecuteScalar(conn, CommandType.Text, "select top 1 name from k_Category where id=" + dr["kid"]).ToString();
            page = page.Replace("<%=cname %>", cname);//替换cname
            page = page.Replace("$cname", cname);//替换cname
            page = page.Replace("<%=id %>", dr["id"].ToString());
            page = page.Replace("<%=aname %>", dr["name"].ToString());
            string mapp = OleHelper.ExecuteScalar(conn, CommandType.Text, "select [mapptitle] from Site_Info where forum='kling'").ToString();
            page = page.Replace("<%=mapp %>", mapp);//替换mapp
            page = page.Replace("$mapp", mapp);//替换mapp
            // The template's repeater expression for download links is matched as literal text and
            // replaced with the GetDown output for this row's url column.
            page = page.Replace("<%# GetDown(Eval(\"url\").ToString()) %>", GetDown(dr["url"].ToString()));
        }

        /// <summary>
        /// Splits url on '|' and builds three link groups, numbering entries from 1 within each
        /// group. For "a|b", every group gets entries (1) and (2), each built from that part
        /// through the matching Ubb encoder. An empty url still yields one entry per group, because
        /// Split returns one empty element.
        /// </summary>
        protected string GetDown(string url)
        {
            string[] temps = url.Split('|');
          string r1 = "", flashget = "", qqdown = "";
            int i = 1;
            foreach (string t in temps)
            {
                r1 += "<a href=\"#\" thunderHref=\"" + Ubb.ThunderEncode(t)
+ "\" thunderPid=\"YOUR_THUNDER_PID\" thunderType=\"\" thunderResTitle=\"迅雷下载(" + i + ")\" onClick=\"return OnDownloadClick_Simple(this,2,4)\" oncontextmenu=\"ThunderNetwork_SetHref(this)\" >迅雷下载(" + i + ")</a> <br/>";
                r1 += "<a href=\"#\" onclick=\"this.href='http://lixian.vip.xunlei.com/lixian_login.html?referfrom=union&ucid=YOUR_THUNDER_PID&furl='+encodeURIComponent('"
                    + Ubb.ThunderEncode(t) + "');\" target=_blank>迅雷离线下载(" + i + ")</a> <br/>";

                flashget += "<a href=\"#\" onClick=\"convertFgURL('"
                    + Ubb.FlashgetEncode(t) + "',YOUR_FLASHGET_UID)\" oncontextmenu=\"Flashget_SetHref_js(this,YOUR_FLASHGET_UID)\">快车下载(" + i + ")</a> <br/>";
                qqdown+= "<a href=\"#\" onclick=\"this.href='"
                    + Ubb.QQdlEncode(t) + "';\" target=_blank>旋风下载(" + i + ")</a> <br/>";

                i++;
            }
            return "<br/>【迅雷下载】<br/>" + r1 + "【快车下载】<br/>" + flashget + "【QQ旋风下载】<br/>" + qqdown;
        }
        private void DoNew()
        {
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                // With no where clause, every row returns to cre=0, including rows earlier marked
                // 2.
                OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update k_FileData set cre=0");
            }
        }
        private void ReadTemplate()
        {
            // The template is read fresh for each generated page because GetInfo and GetMatchPage
            // overwrite page with filled text.
            StreamReader sr = new StreamReader(Server.MapPath("/Template/flist.html"), Encoding.UTF8);
            page = sr.ReadToEnd();
            sr.Close();
        }
    }
}
