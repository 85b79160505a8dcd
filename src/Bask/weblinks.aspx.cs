/*
 * Admin page for K_Links rows, on the same pattern as the category page. rplist shows links by odx
 * descending via DBQUERYF_Ole, and DBDOF_Ole, built from form1 and this type marked
 * Table("K_Links"), handles insert, save and load. Delete runs direct SQL, and Button3 writes
 * links.inc via GenIncFile. Each data action reloads the list; failures are logged and reported
 * through JsStr.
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
    [Utility.Table("K_Links")]
    public partial class WebLinks : System.Web.UI.Page
    {

        DBDOF_Ole dbd;
        DBQUERYF_Ole dbq;

        /// <summary>
        /// Script text from JsShow.GetShow shown after an action.
        /// </summary>
        protected string JsStr = "";
        protected int k = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            global.CheckBask();
            if (!IsPostBack)
            {
                LoadData();
            }
        }

        private void LoadData()
        {
            // Created on first use and kept for the rest of the request.
            if (dbq == null)
                dbq = new DBQUERYF_Ole(form1, this.GetType());
            rplist.DataSource = dbq.Select("select * from K_Links order by odx desc");
            rplist.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e) //insert
        {
            if (dbd == null)
                dbd = new DBDOF_Ole(form1, this.GetType());
            // Unlike the category page, no id is generated here before Insert.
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

        protected void Button3_Click(object sender, EventArgs e)
        {
            GenIncFile gif = new GenIncFile();
            // Only reports the result; the list is not reloaded since no rows change.
            if (gif.GenLinksInc())
            {
                JsStr = JsShow.GetShow("生成links.inc完成.");
            }
            else {
                JsStr = JsShow.GetShow("生成links.inc错误.");
            }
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
        //del btn
        protected void lbtn_del(object sender, EventArgs e)
        {
            string delid = (sender as LinkButton).CommandArgument;
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                // Removes only the link row; nothing here rewrites links.inc, which happens
                // through Button3.
                OleHelper.ExecuteNonQuery(conn, CommandType.Text, "delete from  K_Links  where id=" + delid);


            }
            LoadData();
        }

    }
}
