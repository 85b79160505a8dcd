/*
 * Admin list of k_FileData rows. The first request fills the kid category list, and later
 * postbacks page through the data using a page number posted in the linkHtml field. Paging goes
 * through DBQUERYF_Ole, which is built from form1 and this page type and binds rplist; the page
 * count is carried between requests in ViewState. Row links either read one record through
 * DBDOF_Ole or delete it and rebind the list.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Utility;
using Utility.Other;

namespace FlashV1.Bask
{
    [Table("k_FileData")]
    public class FList : System.Web.UI.Page
    {
        private Utility.FrameW.DBDOF_Ole dbd;
        private Utility.FrameW.DBQUERYF_Ole dbq;

        protected string PgEm;
        protected string PgNo;
        private int Pcount;

        protected HtmlForm form1;
        protected DropDownList kid;
        protected TextBox name;
        protected TextBox ircmd;
        protected TextBox url;
        protected TextBox odx;
        protected TextBox id;
        protected Button Button1;
        protected Button Button2;
        protected Button Button3;
        protected Repeater rplist;

        protected string JsStr = "";
        protected int k = 1;
        /// <summary>
        /// Rows per page. PGSize is passed to global.LinkHtml together with the page count and
        /// current index to build the pager text.
        /// </summary>
        private int PSize = 15;
        private int Pindex = 1;
        private int PGSize = 10;

        protected void Page_Load(object sender, EventArgs e)
        {
            global.CheckBask();
            // The first request loads only the category list; no rows are bound until a postback.
            if (!IsPostBack)
            {
                LoadInit();
                return;
            }
            // linkHtml is read before any click handler runs. A page number posted alongside a
            // button click is therefore already in Pindex when that handler calls LoadData.
            string p = Request.Form["linkHtml"];
            if (!string.IsNullOrEmpty(p))
            {
                Pindex = int.Parse(p);
                LoadData();
            }
        }

        private void LoadInit()
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    kid.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select * from k_Category  order by odx desc");
                    kid.DataBind();
                }
                // The "0" item is inserted after DataBind, which replaces the list's items, so it
                // ends up first in the list.
                kid.Items.Insert(0, new ListItem("全部", "0"));
            }
            catch (Exception ex)
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
            }
        }

        private void GetChild(string _id, DataTable dt, string _split)
        {
            foreach (DataRow dr in dt.Select("pid=" + _id))
            {
            }
        }

        private void LoadData()
        {
            if (dbq == null)
                dbq = new Utility.FrameW.DBQUERYF_Ole(this.form1, this.GetType());

            // Pcount is restored from ViewState and passed by ref, so QueryByPage can reuse or
            // update the total from an earlier request.
            if (ViewState["pcount"] != null)
                Pcount = int.Parse(ViewState["pcount"].ToString());

            // A return of zero or less takes the else branch, which logs dbq.Ex and shows its
            // message.
            if (dbq.QueryByPage(rplist, PSize, Pindex, ref Pcount) > 0)
            {
                PgNo = global.LinkHtml(Pcount, Pindex, PGSize);
                PgEm = string.Format("{0}/{1}", Pindex, Pcount);
                // A zero count is not stored, so an earlier nonzero count in ViewState is kept.
                if (Pcount != 0)
                    ViewState["pcount"] = Pcount;
            }
            else
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(dbq.Ex);
                ErrorHandler.WebErrShowMsg(dbq.Ex.Message);
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
        }

        protected void lbtn_mod(object sender, EventArgs e)
        {
            string arg = (sender as LinkButton).CommandArgument;
            long fileId;
            // A CommandArgument that is not a long ends the handler without a message. Only the
            // parsed number, not the raw text, goes into the filter.
            if (!long.TryParse(arg, out fileId))
                return;

            if (dbd == null)
                dbd = new Utility.FrameW.DBDOF_Ole(this.form1, this.GetType());

            if (!dbd.Read("id=" + fileId))
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("读取数据错误.");
            }
        }

        protected void lbtn_del(object sender, EventArgs e)
        {
            string arg = (sender as LinkButton).CommandArgument;
            long fileId;
            if (long.TryParse(arg, out fileId))
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    OleHelper.ExecuteNonQuery(conn, CommandType.Text, "delete from k_FileData  where id=" + fileId);
                }
            }
            // LoadData runs whether or not the delete ran, rebinding the list with Pindex as
            // Page_Load left it.
            LoadData();
        }
    }
}
