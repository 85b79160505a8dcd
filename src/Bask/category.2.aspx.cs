/*
 * Admin page for k_Category rows: it lists them by odx descending in rplist and lets an operator
 * add, save, load for editing, or delete a category. Add, save and load go through DBDOF_Ole,
 * built from form1 and this page's type, which carries the Table("k_Category") attribute, while
 * delete runs direct SQL. Each action reloads the list, and failures are logged and shown through
 * the JsStr script.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.OleDb;
using Utility;
using Utility.FrameW;
using Utility.UBB;
using Utility.Other;
namespace FlashV1.Bask
{
    [Utility.Table("k_Category")]
    public partial class Category : System.Web.UI.Page
    {
        /// <summary>
        /// Script text from JsShow.GetShow, set when an action fails.
        /// </summary>
        protected string JsStr = "";
        protected int k = 1;
        private string qid;
        protected string backid;

        DBDOF_Ole dbd;
        DBQUERYF_Ole dbq;

        protected void Page_Load(object sender, EventArgs e)
        {
            global.CheckBask();
            qid = Request.QueryString["id"];
            if (string.IsNullOrEmpty(qid))
                qid = "0";
            if (!IsPostBack)
            {
               
                LoadData();
            }
            
        }

        private void LoadData()
        {

            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                // The DataView is built inside the using block and bound after the connection
                // closes.
                rplist.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select * from k_Category  order by odx desc");
            }

            rplist.DataBind();


        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Created lazily, at most once per request.
            if (dbd == null)
                dbd = new DBDOF_Ole(form1, this.GetType());
            // The generated id is placed in the id box before Insert so the new row uses it.
            id.Text = dbd.GenID(id.ID).ToString();
            if (!dbd.Insert())
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("添加数据错误.");
            }
            LoadData();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            if (dbd == null)
                dbd = new DBDOF_Ole(form1, this.GetType());
            int sid;
            // A non-numeric id box parses to 0, giving the condition id=0.
            int.TryParse(id.Text, out sid);
            if (!dbd.Save("id=" + sid))
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("保存数据错误.");
            }
            LoadData();
        }

        //btn mod
        protected void lbtn_mod(object sender, EventArgs e)
        {
            // The row's id arrives as the link's CommandArgument.
            string mid = (sender as LinkButton).CommandArgument;
            if (dbd == null)
                dbd = new DBDOF_Ole(form1, this.GetType());
            if (!dbd.Read("id=" + mid))
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("读取数据错误.");
            }

        }

        protected void lbtn_del(object sender, EventArgs e)
        {
            string delid = (sender as LinkButton).CommandArgument;
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                // The category is deleted first, then every k_FileData row with that kid.
                OleHelper.ExecuteNonQuery(conn, CommandType.Text, "delete from  k_Category  where id=" + delid);
                //删除类下文件库
                OleHelper.ExecuteNonQuery(conn, CommandType.Text, "delete from  k_FileData  where kid=" + delid);


            }
            LoadData();
        }
    }
}
