/*
 * Admin page for k_type rows grouped under the k_Category chosen in the kid drop-down. The first
 * load only fills the drop-down. rplist is bound by LoadData, which the add, save, refresh and
 * delete handlers call after their work. Add and save write the form fields through DBDOF_Ole. The
 * edit link reads a row into the form, and the delete link removes the row together with its
 * k_FileData rows.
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

namespace FlashV1.Bask
{
    [TableAttribute("k_Type")]
    public partial class Category1 : System.Web.UI.Page
    {
        protected string JsStr = "";
        protected int k = 1;
        private string qid;
        protected string backid;
        private Utility.FrameW.DBDOF_Ole dbd;
        private Utility.FrameW.DBQUERYF_Ole dbq;
        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
            qid = Request.QueryString["id"];
            if (string.IsNullOrEmpty(qid)) qid = "0";
            if (!IsPostBack)
            {
                LoadCategory();
            }
        }
        /// <summary>
        /// Categories come highest odx first, so that category sits at index 0, the index LoadData
        /// falls back to.
        /// </summary>
        private void LoadCategory()
        {
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                kid.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select * from k_Category  order by odx desc");
            }
            kid.DataBind();
        }
        private void LoadData()
        {
            if (kid.SelectedIndex == -1)
            {
                kid.SelectedIndex = 0;
            }
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                rplist.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select * from k_type where kid=" + kid.SelectedValue + "  order by odx desc");
            }
            rplist.DataBind();
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (dbd == null)
            {
                dbd = new Utility.FrameW.DBDOF_Ole(form1, GetType());
            }
            // The new id is generated before Insert and written into the id text box, so both the
            // inserted row and the form carry it.
            id.Text = dbd.GenID(id.ID).ToString();
            if (!dbd.Insert())
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = Utility.Other.JsShow.GetShow("添加数据错误.");
            }
            LoadData();
        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            if (dbd == null)
            {
                dbd = new Utility.FrameW.DBDOF_Ole(form1, GetType());
            }
            // Save is keyed on the id text box, which lbtn_mod or an earlier insert filled. The
            // value is passed as an OleDb parameter.
            if (!dbd.Save("id=?", new OleDbParameter("@id", id.Text)))
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = Utility.Other.JsShow.GetShow("保存数据错误.");
            }
            LoadData();
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            LoadData();
        }
        protected void lbtn_mod(object sender, EventArgs e)
        {
            // CommandArgument carries the row id of the clicked link. It is placed into the where
            // text as given.
            string val = (sender as LinkButton).CommandArgument;
            if (dbd == null)
            {
                dbd = new Utility.FrameW.DBDOF_Ole(form1, GetType());
            }
            if (!dbd.Read("id=" + val))
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = Utility.Other.JsShow.GetShow("读取数据错误.");
            }
        }
        protected void lbtn_del(object sender, EventArgs e)
        {
            string val = (sender as LinkButton).CommandArgument;
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                // Two separate statements: first the k_type row, then every k_FileData row whose
                // sid equals the same id.
                OleHelper.ExecuteNonQuery(conn, CommandType.Text, "delete from  k_type  where id=" + val);
                OleHelper.ExecuteNonQuery(conn, CommandType.Text, "delete from  k_FileData  where sid=" + val);
            }
            LoadData();
        }
    }
}
