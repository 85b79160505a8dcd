/*
 * Lists the rows of UpdateFiles that belong to the user in Session["act"] and the picture group
 * chosen in ddl, 15 per page, with page links. On the first load, Page_Load takes the group id and
 * page number p from the query string and sends users without Session["act"] to /Login.aspx. It
 * then fills ddl through LoadInit and binds the list through LoadData, which Button1 also calls.
 * The fields id, Pindex and Pcount are shared by the methods: getWhere overwrites id with the
 * dropdown's value, and LinkHtml writes that id into every page link.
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
using System.Text;

namespace FlashV1.Controls
{
    public class MyPhoto : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected DropDownList ddl;
        protected Button Button1;
        protected Repeater rplist;

        string id = "";
        protected string JsStr = "";
        /// <summary>
        /// PSize is rows per page, Pindex the 1-based current page, and PGSize how many page links
        /// appear on each side of the current one.
        /// </summary>
        int PSize = 15;
        int Pindex = 1;
        int PGSize = 10;
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing id becomes "0", the value of the extra group item added in LoadInit.
            id = Request.QueryString["id"];
            if (string.IsNullOrEmpty(id))
                id = "0";
            if (!IsPostBack)
            {
                if (Session["act"] == null || string.IsNullOrEmpty(Session["act"].ToString()))
                    Response.Redirect("/Login.aspx");
                LoadInit();
                string p = Request.QueryString["p"];
                if (!string.IsNullOrEmpty(p))
                {
                    Pindex = Int32.Parse(p);
                }
                LoadData();
            }

        }

        private void LoadInit()
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString)) 
                {
                    // A DataView keeps its rows in memory, so binding it after the connection is
                    // disposed still works.
                    ddl.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select * from Act_Pic_Group where uname=?", new OleDbParameter[] { new OleDbParameter("@uname", Convert.ToString(Session["act"])) });
                }
                ddl.DataBind();
                // Added after DataBind, because binding replaces the existing items by default.
                ddl.Items.Add(new ListItem("其它相册", "0"));
                // An id that is not in the list makes FindByValue return null, so IndexOf gives -1
                // and the selection is cleared.
                ddl.SelectedIndex = ddl.Items.IndexOf(ddl.Items.FindByValue(id));

            }
            catch (Exception ex)
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(ex);

            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            LoadData();
        }
        private void LoadData()
        {
            try
            {

                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    if (this.Pindex == 1)
                        Pcount = 0;
                    // These values are read back to build the query text and the page count. The
                    // query itself runs as plain text without parameters.
                    OleDbParameter[] parameters = new OleDbParameter[7];
                    parameters[0] = new OleDbParameter("@tbname", "UpdateFiles");
                    parameters[1] = new OleDbParameter("@strWhere", getWhere());
                    parameters[2] = new OleDbParameter("@strOrder", getOrder());
                    parameters[3] = new OleDbParameter("@PageSize", PSize);
                    parameters[4] = new OleDbParameter("@PageIndex", Pindex);
                    // All matching rows are fetched, and PagedDataSource cuts out one page in
                    // memory. Its CurrentPageIndex is 0-based, so page 1 is index 0. The text
                    // becomes "select * from UpdateFiles where uname='…' and picgroup=0 order by
                    // id desc".
                    PagedDataSource pds = new PagedDataSource { AllowPaging = true, PageSize = PSize, CurrentPageIndex = Pindex - 1,
                        DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select * from " + parameters[0].Value + " where" + parameters[1].Value + parameters[2].Value) };
                    // PageCount comes from the row count: 31 rows at 15 per page gives 3 pages.
                    parameters[5] = new OleDbParameter("@PageCount", pds.PageCount);
                    parameters[6] = new OleDbParameter("@Status", 1);
                    rplist.DataSource = pds;
                    rplist.DataBind();

                    if (parameters[6].Value.Equals(1))
                    {
                        Pcount = Convert.ToInt32(parameters[5].Value);

                        PgNo = LinkHtml(Pcount, Pindex, PGSize);
                        PgEm = string.Format("第{0}页/共{1}页 ", Pindex, Pcount);
                        // The final text is the "page X of Y" prefix followed by the links, for
                        // example page 2 of 3.
                        PgNo = PgEm + LinkHtml(Pcount, Pindex, PGSize);
                    }

                }
            }

            catch (Exception ex)
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(ex);

            }
        }

        private string getWhere()
        {
            // Side effect: id now follows the dropdown, so after a Button1 postback the paging
            // links carry the newly chosen group.
            id = ddl.SelectedValue;
            return " uname='" + Session["act"] + "' and picgroup=" + id;
        }
        private string getOrder()
        {
            return " order by id desc";
        }


        protected string PgEm;
        protected string PgNo;
        int Pcount;
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="pcount">页数</param>
        /// <param name="pindex">当前页</param>
        /// <param name="PGroup">页码个数</param>
        private string LinkHtml(int pcount, int pindex, int PGroup)
        {
            string first = string.Empty;
            string last = string.Empty;
            StringBuilder centerStr = new StringBuilder();//中间的
            // The window runs from pindex-PGroup to pindex+PGroup, clamped to 1..pcount. With
            // pcount 30, pindex 15 and PGroup 10, it covers pages 5 to 25, and both end link
            // groups are shown. With pcount 0, the loop never runs and the result is "".
            int beginIndex = pindex - PGroup;//起始页
            if (beginIndex < 1)
                beginIndex = 1;
            int endIndex = pindex + PGroup;
            if (endIndex > pcount)//结束页
                endIndex = pcount;
            if (beginIndex > 1)
            {
                // The previous-page link points to pindex-1 but never goes below page 1.
                first = string.Format("<a href=\"?p={0}&id={2}\" >首页</a>  <a href=\"?p={1}&id={2}\">上一页</a>", 1, pindex - 1 > 1 ? pindex - 1 : 1, id);
            }
            if (endIndex < pcount)
            {
                last = string.Format(" <a href=\"?p={0}&id={2}\">下一页</a>  <a  href=\"?p={1}&id={2}\">尾页</a> ", pindex + 1 <= pcount ? pindex + 1 : pcount, pcount, id);
            }
            for (int i = beginIndex; i <= endIndex; i++)
            {
                if (i == pindex)
                {
                    // The current page is bold and has no link.
                    centerStr.Append("<strong>" + i.ToString() + "</strong>");
                }
                else
                    centerStr.Append(string.Format(" <a href=\"?p={0}&id={1}\" title=\"第{0}页\">{0}</a> ", i, id));
            }
            return first + centerStr.ToString() + last;
        }

    }
}
