/*
 * Admin page for k_IRCmd rows: a repeater lists every row, the form adds or saves one row, and
 * link buttons in the list load, delete or generate a file for a row. Handlers that change data
 * call LoadData afterwards so the list shows the change. dbd and dbq are created lazily, because
 * each request gets a new page object.
 */
using System;
using System.Data;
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

namespace FlashV1.Bask
{
    [Table("k_IRCmd")]
    public class IRcmd : System.Web.UI.Page
    {
        private DBDOF_Ole dbd;
        private DBQUERYF_Ole dbq;
        protected HtmlForm form1;
        protected TextBox title;
        protected TextBox keys;
        protected TextBox des;
        protected TextBox ids;
        protected TextBox filename;
        protected TextBox utime;
        protected TextBox cre;
        protected TextBox id;
        protected Button Button1;
        protected Button Button2;
        protected Repeater rplist;
        protected string JsStr = "";
        protected int k = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
            if (!IsPostBack)
            {
                LoadData();
            }
        }

        private void LoadData()
        {
            //调用装载生成IRCmd常用list数据
            if (dbq == null)
            {
                dbq = new DBQUERYF_Ole(form1, GetType());
            }
            this.rplist.DataSource = dbq.Select("select * from k_IRCmd ");
            this.rplist.DataBind();
            
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }
            // The generated id goes into the id box before Insert runs. Adding shows no success
            // message, and the list is reloaded even after a failure.
            id.Text = dbd.GenID(id.ID).ToString();

            if (!dbd.Insert())
            {
                ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("添加数据错误.");
            }
            LoadData();
        }



        protected void Button2_Click(object sender, EventArgs e)
        {
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }

            //额外改变的变量
            cre.Text = "0";

            int saveId;
            // An id box that is not an integer gives an empty key, and Save then receives the
            // clause id= with no value.
            string saveKey = int.TryParse(id.Text, out saveId) ? saveId.ToString() : "";
            if (!dbd.Save("id=" + saveKey))
            {
                ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("保存数据错误.");
            }
            LoadData();

        }

        protected void lbtn_mod(object sender, EventArgs e)
        {
            int readId;
            // The row id travels in the link's CommandArgument. Read is asked for that row, and
            // the list is not reloaded here.
            string id = int.TryParse((sender as LinkButton).CommandArgument, out readId) ? readId.ToString() : "";
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }
            if (!dbd.Read("id=" + id))
            {
                ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("读取数据错误.");
            }
                       

        }
        protected void lbtn_del(object sender, EventArgs e)
        {
            int delId;
            // A CommandArgument that is not an integer deletes nothing, but the list is still
            // reloaded.
            if (int.TryParse((sender as LinkButton).CommandArgument, out delId))
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    OleHelper.ExecuteNonQuery(conn, CommandType.Text, "delete from  k_IRCmd  where id=" + delId.ToString());
                }
            }
            LoadData();
        }
        protected void lbtn_Gen(object sender, EventArgs e)
        {
            int genId;
            // A non-integer argument and a failed GenIncFile.GenIRcmd both end with the same error
            // message.
            if (!int.TryParse((sender as LinkButton).CommandArgument, out genId))
            {
                JsStr = JsShow.GetShow("生成错误.");
                return;
            }
            string id = genId.ToString();
            GenIncFile gf = new GenIncFile();
            if (gf.GenIRcmd(id))
            {
                JsStr = JsShow.GetShow("生成完成.");
                return;
            }
            JsStr = JsShow.GetShow("生成错误.");

        }




    }
}
