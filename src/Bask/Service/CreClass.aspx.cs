/*
 * Generates static category listing pages, one page per request, and resumes from a checkpoint of
 * category id and page number kept in the Site_Cre table. Each call reads the checkpoint and
 * counts the category's files with GetPageCount. It then either renders the next page or moves to
 * the next higher category id, and when no category is left it reports completion. Rendering loads
 * the template into the shared page field, fills category fields via GetClassInfo, expands
 * repeaters via MatchRepeaterOle, inserts the pager from LinkHtml and writes
 * /dl/class_{kid}_{page}.shtml. Passing d=new resets the checkpoint first, so generation restarts
 * from the lowest category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.IO;
using Utility;
using Utility.Other;

namespace FlashV1.Bask.Service
{
    /// <summary>
    /// 生成类别
    /// </summary>
    public class CreClass : System.Web.UI.Page
    {
        /// <summary>
        /// Holds repeater queries keyed by name; LoadData sets rp_file here before passing it with
        /// the template to MatchRepeaterOle.GetMatchPage.
        /// </summary>
        Dictionary<string, string> dic = new Dictionary<string, string>();

        /// <summary>
        /// Rows per page, used both for the page count and for the TOP/NOT IN slice in LoadData, so
        /// the two stay consistent.
        /// </summary>
        private int PSize = 30;         //每页显示记录数
        private int Pindex = 1;         //当前页码
        /// <summary>
        /// Number of page links shown on each side of the current page in LinkHtml.
        /// </summary>
        private int PGSize = 5;         //分页组大小
        private string pgno;            //页码数
        /// <summary>
        /// Working HTML of the page being built: ReadTemplate replaces it, then GetClassInfo and
        /// LoadData rewrite placeholders in place, so ReadTemplate must run first.
        /// </summary>
        private string page = "";       //模板页
        private int RowCount;           //全部记录数
        /// <summary>
        /// Set by GetPageCount and read by LoadData and GetPageNo; it refers to whichever category
        /// GetPageCount was last called for.
        /// </summary>
        private int Pcount;             //全部页数
        /// <summary>
        /// Reused by LinkHtml, which clears it before building.
        /// </summary>
        StringBuilder sb = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
            string od = Request.QueryString["d"];
            if (!IsPostBack)
            {
                // Resetting before LoadData means this same request already renders the first page
                // of the lowest category.
                if (!string.IsNullOrEmpty(od) && od == "new")
                {
                    DoNew();
                }
                LoadData();
                
            }

        }

        private void LoadData()
        {
            string kid = "0";
            int kpage = 0;
            string flg = "0";
            object o = null;
            string s = "未执行";
            try
            {

                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    //读取断点
                    OleDbDataReader dr = OleHelper.ExecuteReader(conn, CommandType.Text, "select top 1 * from Site_Cre"); //断点
                    // With no Site_Cre row, kid stays "0" and kpage 0, which is treated like a
                    // fresh start.
                    if (dr.Read())
                    {
                        kid = dr["kid"].ToString();
                        kpage = Convert.ToInt32(dr["kpage"]);
                    }
                    // The reader is closed before the next commands run on the same connection.
                    if (!dr.IsClosed)
                        dr.Close();
                    // kid "0" means no checkpoint, so start at the lowest category id; an empty
                    // k_Category makes ToString throw, which the catch reports as an error.
                    if (kid == "0")
                    {
                        kid = OleHelper.ExecuteScalar(conn, CommandType.Text, "select top 1 id from k_Category order by id").ToString();
                    }
                    //取得类别做完的页数
                    GetPageCount(conn, kid);

                    //生成程序
                    if (kpage == 0)
                    {
                        // A kpage of 0, as left by a reset, means the first page.
                        kpage = 1;
                    }
                    // Past the last page: advance to the next higher category id and its page 1. A
                    // category with no files gets Pcount 0, so page 1 > 0 skips rendering and the
                    // saved checkpoint moves past it on the next request.
                    if (kpage > Pcount)
                    {
                        o = OleHelper.ExecuteScalar(conn, CommandType.Text, "select top 1 id from k_Category where id>" + kid + " order by id");
                        if (o == null || o == DBNull.Value)
                        {
                            // Returns before the update below, so the checkpoint stays past the
                            // end and every later request reports completion until d=new resets
                            // it.
                            Response.Write("生成完成");
                            return;
                        }
                        //新类
                        kid = o.ToString();
                        kpage = 1;
                        GetPageCount(conn, kid);
                    }
                    if (kpage <= Pcount)
                    {
                        ReadTemplate();
                        GetClassInfo(conn, kid);
                        flg = "1";
                        // Newest first: skips the first (kpage-1)*PSize ids in descending order
                        // and takes the next PSize; for kpage 3 it skips 60 ids and returns rows
                        // 61 to 90, and for kpage 1 the subquery is TOP 0.
                        dic["rp_file"] = "select top "+PSize+" * from k_FileData where kid=" + kid + " and id not in (select top " + (kpage - 1) * PSize + " id from k_FileData where kid=" + kid + " order by id desc) order by id desc";
                        page = MatchRepeaterOle.GetMatchPage(conn, page, dic);
                        page = page.Replace("$page", kpage.ToString());
                        page = page.Replace("<%=PgNo %>", GetPageNo(kpage, kid, flg));

                        //生成此页
                        StreamWriter sr = new StreamWriter(Server.MapPath("/dl/class_" + kid + "_" + kpage + ".shtml"), false, Encode.NoBom_UTF8);
                        // The writer was opened with append false, so any earlier file for this
                        // category and page is replaced.
                        sr.Write(page);
                        sr.Flush();
                        sr.Close();
                        s = "生成类别" + kid + "，第" + kpage + "页完成.";
                        // The checkpoint saved below points at the next page to render.
                        kpage++;
                    }

                    // Persists the checkpoint; the statement has no WHERE, so every Site_Cre row
                    // gets the same values.
                    OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update Site_Cre set kid=" + kid + ",kpage=" + kpage);
                   Response.Write(s);
                }
            }
            catch (Exception err)
            {
                // An exception before the checkpoint update leaves Site_Cre unchanged, so the next
                // request retries the same page.
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(err);
                Response.Write("生成错误.");
            }
        }

        private void GetClassInfo(OleDbConnection conn, string kid)
        {
            DataTable dt = OleHelper.ExecuteDataTable(conn, CommandType.Text, "select * from [k_Category] where id=" + kid);
            // Assumes the category exists; an empty result throws here and LoadData's catch
            // handles it.
            DataRow row = dt.Rows[0];
            page = page.Replace("<%=cid %>", row["id"].ToString());
            page = page.Replace("$title", row["name"].ToString());
            page = page.Replace("<%=keys %>", global.AddKeys(row["keys"].ToString()));
            page = page.Replace("<%=desc %>", global.AddDesc(row["des"].ToString()));
            page = page.Replace("<%=date %>", global.AddDate(DateTime.Now.ToString()));
            page = page.Replace("<%=cname %>", row["name"].ToString());
            // Read once from the Site_Info row with forum 'kling' and written into two placeholder
            // forms.
            string mapp = OleHelper.ExecuteScalar(conn, CommandType.Text, "select [mapptitle] from Site_Info where forum='kling'").ToString();
            page = page.Replace("<%=mapp %>", mapp);
            page = page.Replace("$mapp", mapp);
        }


        private void DoNew()
        {
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                // Zeroes the checkpoint, which LoadData reads as start at the lowest category and
                // first page.
                OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update Site_Cre set kid=0,kpage=0");
            }
        }

        /// <summary>
        /// 获取某个类别总页数
        /// </summary>
        /// <param name="cid"></param>
        private void GetPageCount(OleDbConnection conn, string cid)
        {
            // Ceiling division: 61 rows with PSize 30 give 2 full pages plus a remainder of 1, so
            // Pcount is 3; 0 rows give 0 pages.
            RowCount = Convert.ToInt32(OleHelper.ExecuteScalar(conn, CommandType.Text, "select count(*) from [k_FileData] where kid=" + cid));
            Pcount = RowCount / PSize;//计算全部页数
            if (RowCount % PSize > 0)
                Pcount = Pcount + 1;
        }


        /// <summary>
        /// 读取智能页模板
        /// </summary>
        private void ReadTemplate()
        {
            //读模板
            StreamReader sr = new StreamReader(Server.MapPath("/Template/getcls.html"), Encoding.UTF8);
            // Reads the template fresh each time, discarding any previous contents of page.
            page = sr.ReadToEnd();
            sr.Close();
        }

        /// <summary>
        /// 得到页码
        /// </summary>
        /// <param name="cur"></param>
        /// <param name="cid"></param>
        /// <returns></returns>
        private string GetPageNo(int cur, string cid, string od)
        {
            // Depends on Pcount from the last GetPageCount call for this category.
            return LinkHtml(Pcount, cur, PGSize, cid, od);
        }

        /// <summary>
        /// 分页函数
        /// </summary>
        /// <param name="pcount">总页数</param>
        /// <param name="pindex">当前页</param>
        /// <param name="pgroup">分页组大小</param>
        /// <param name="cid">类别ID</param>
        /// <param name="od">排序标识</param>
        /// <returns></returns>
        private string LinkHtml(int pcount, int pindex, int pgroup, string cid, string od)
        {
            // fpg collects the summary and first/previous links, epg the next/last links; the
            // numbered links go between them.
            string fpg = "共" + pcount + "页  ：当前第" + pindex + "页 ";
            string epg = string.Empty;
            sb.Length = 0;
            // The window spans pgroup pages on each side of pindex, clipped at 1, and when the
            // start is below pgroup the end is pushed right; with pindex 2 and pgroup 5, cl is 1
            // and cr goes from 7 to 11, then is clipped to pcount.
            int cl = pindex - pgroup;  //起始页
            if (cl < 1)
                cl = 1;
            int cr = pindex + pgroup;  //结束页
            if (cl < pgroup)   //起始页太小
                cr += pgroup - cl;

            if (cr > pcount)
                cr = pcount;
            // First and previous links appear only when the window does not start at page 1, not
            // merely when pindex is above 1; with pindex 10, pgroup 5 and pcount 20 the window is
            // 5 to 15, previous goes to 9 and next to 11.
            if (cl > 1)
            {
                fpg = fpg
                + "<a href=\"/dl/class_" + cid + "_1.shtml\">首页</a> "
                + "<a href=\"/dl/class_" + cid + "_" + ((pindex - 1 > 1) ? pindex - 1 : 1) + ".shtml\">上一页</a> ";
            }
            if (cr < pcount)
            {
                epg = "<a href=\"/dl/class_" + cid + "_" + ((pindex + 1 < pcount) ? pindex + 1 : pcount) + ".shtml\">下一页</a> "
                  + "<a href=\"/dl/class_" + cid + "_" + pcount + ".shtml\">尾页</a> ";
                
            }

            for (int i = cl; i <= cr; i++)
            {
                // The current page is rendered as plain text, the others as links to their
                // generated files.
                if (i == pindex)
                {
                    sb.Append("<span>" + i + "</span>");

                }
                else
                {
                    sb.Append("<a href=\"/dl/class_" + cid + "_" + i + ".shtml\" title=\"第" + i + "页\">" + i + "</a>");


                }

            }
            return fpg + sb.ToString() + epg;

        }

    }
}
