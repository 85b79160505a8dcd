/*
 * Public category listing. It reads the category id, sort choice and page number from the query
 * string, loads the category's name and meta text, and counts its k_FileData rows. It then binds
 * one page of them to rp_file and builds pager HTML. Title placeholders $title, $mapp, $page and
 * $Od are filled from these values, and LinkHtml's links carry the same id and sort, so paging
 * keeps both.
 */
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
using System.Text;

namespace FlashV1.DL
{
    public class GetCls : System.Web.UI.Page
    {
        protected string cid = "";
        protected string od = "0";
        protected string cname = "";
        protected string keys = "";
        protected string desc = "";
        protected string date = "";
        protected string mapp = "";

        private int PSize = 20;
        protected int Pindex = 1;
        private int PGSize = 6;
        protected string PgEm;
        protected string PgNo;
        private int Pcount, RowCount;

        protected Repeater rp_file;



        protected void Page_Load(object sender, EventArgs e)
        {
            cid = Request.QueryString["id"];
            od = Request.QueryString["d"];
            // A missing or non-integer id falls back to category 4. od is defaulted only when
            // missing; an unknown value is handled by the switch in LoadData.
            if (string.IsNullOrEmpty(cid))
                cid = "4";
            int idx;
            if (!int.TryParse(cid, out idx))
                cid = "4";
            if (string.IsNullOrEmpty(od))
                od = "0";

            if (!IsPostBack)
            {
                string p = Request.QueryString["p"];
                // p is read on the first request only.
                if (!string.IsNullOrEmpty(p))
                    Pindex = int.Parse(p);

                LoadData();
            }

        }

        private void LoadData()
        {
            try
            {
                global.GetMappInfo();
                // global.GetMappInfo is called first, and Session["mapp"] is read right after it.
                mapp = Session["mapp"].ToString();
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    //读分类
                    OleDbDataReader reader = OleHelper.ExecuteReader(conn, CommandType.Text, "select top 1 * from [k_Category] where id=" + cid);
                    // When no category matches, cname, keys, desc and date stay empty and the
                    // listing still runs.
                    if (reader.Read())
                    {
                        cname = reader["name"].ToString();
                        keys = global.AddKeys(reader["keys"].ToString());
                        desc = global.AddDesc(reader["des"].ToString());
                        date = global.AddDate(DateTime.Now.ToString());
                    }
                    if (!reader.IsClosed)
                        reader.Close();

                    Title = Title.Replace("$title", cname).Replace("$mapp", mapp).Replace("$page", Pindex.ToString());

                    if (Pindex == 1)
                        Pcount = 0;//如果是当前页重置总页数
                    string od1 = "order by id desc";//第二步排序
                    // Any value other than 0, 1 or 2 keeps order by id desc and leaves $Od
                    // unreplaced in the title.
                    switch (od)
                    {
                        case "0":
                            od1 = "order by id desc";
                            Title = Title.Replace("$Od", "按更新排序");
                            break;
                        case "1":
                            od1 = "order by see desc";
                            Title = Title.Replace("$Od", "按下载排序");
                            break;
                        case "2":
                            od1 = "order by score desc";
                            Title = Title.Replace("$Od", "按评分排序");
                            break;

                    }

                    string wh = getWhere();
                    RowCount = Convert.ToInt32(OleHelper.ExecuteScalar(conn, CommandType.Text, "select count(id) from k_FileData where " + wh));

                    // This is ceiling division: 45 rows with PSize 20 give 2 whole pages plus 1
                    // for the remainder, so 3 pages.
                    Pcount = RowCount / PSize;
                    if (RowCount % PSize > 0)
                        Pcount++;

                    // The inner query takes the ids of the earlier pages in the chosen order; the
                    // outer query lists the next PSize rows in that order. Page 3 skips 40 rows.
                    string sql1 = "select top " + PSize + " * from k_FileData where " + wh + " and id not in (select top " + (Pindex - 1) * PSize +
                        " id from k_FileData where " + wh + " " + od1 + ") " + od1;

                    rp_file.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, sql1);
                    rp_file.DataBind();

                    PgNo = LinkHtml(Pcount, Pindex, PGSize);
                    PgEm = string.Format("第{0}页/共{1}页 ", Pindex, Pcount);

                    // The final pager text is the page/total label followed by the links.
                    PgNo = PgEm + LinkHtml(Pcount, Pindex, PGSize);







                }
            }
            catch (Exception ex)
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
            }

        }

        private string getWhere()
        {
            // The same condition filters both the row count and the page query.
            return "kid=" + cid;
        }


        private string LinkHtml(int pcount, int pindex, int PGroup)
        {
            string _httpStr1 = string.Empty;
            string _httpStr2 = string.Empty;
            string _od = HttpUtility.UrlEncode(od);
            StringBuilder _strb = new StringBuilder();
            // Shows up to PGroup page numbers on each side of the current one, clipped to the
            // range 1 to pcount. With pindex 9, pcount 20 and PGroup 6 the window is 3 to 15.
            // First and previous (8) links then lead, and next (10) and last (20) links follow.
            int _beginGoup = pindex - PGroup;
            if (_beginGoup < 1)
                _beginGoup = 1;
            int _endGoup = pindex + PGroup;
            if (_endGoup > pcount)
                _endGoup = pcount;



            if (_beginGoup > 1)
                _httpStr1 = string.Format("<a href=\"getcls.aspx?id={0}&d={1}\" >首页</a>  <a href=\"getcls.aspx?id={0}&d={1}&p={2}\">上一页</a>", cid, _od, pindex - 1 > 1 ? pindex - 1 : 1);


            if (_endGoup < pcount)
                _httpStr2 = string.Format(" <a href=\"getcls.aspx?id={0}&d={1}&p={2}\">下一页</a>  <a  href=\"getcls.aspx?id={0}&d={1}&p={3}\">尾页</a> ", cid, _od, pindex + 1 <= pcount ? pindex + 1 : pcount, pcount);

            // The current page is shown as bold text, not a link. When pcount is 0 the window is
            // empty and an empty string is returned.
            for (int i = _beginGoup; i <= _endGoup; i++)
            {
                if (i == pindex)
                    _strb.Append("<strong>" + i.ToString() + "</strong>");
                else
                    _strb.Append(string.Format(" <a href=\"getcls.aspx?id={0}&d={1}&p={2}\" title=\"第{2}页\">{2}</a> ", cid, _od, i));
            }



            return _httpStr1 + _strb.ToString() + _httpStr2;
        }

    }
}
