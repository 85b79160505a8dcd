/*
 * Manages rows of the Nav_Account table from one admin page: a repeater lists every row, and
 * button and link handlers add, save, read or delete a row. Each request first runs the global
 * check in Page_Load. Handlers that change data then call LoadData so the list shows the result.
 * The two database helpers are built lazily from form1 and the page type and kept in fields for
 * that request. Failures are logged and turned into a message script in JsStr.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utility;
using Utility.FrameW;
using Utility.Other;
using System.Data.OleDb;

namespace FlashV1.Bask
{
    [TableAttribute("Nav_Account")]
    public class UAdmin : System.Web.UI.Page
    {
        #region 生成的变量
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected System.Web.UI.WebControls.TextBox username;
        protected System.Web.UI.WebControls.TextBox password;
        protected System.Web.UI.WebControls.TextBox lgtimes;
        protected System.Web.UI.WebControls.TextBox id;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Repeater rplist;
        #endregion

        /// <summary>
        /// Holds the message script a handler sets on failure; it stays empty when the request
        /// succeeds.
        /// </summary>
        protected string JsStr = "";

        protected int k = 1;

        #region 数据库核心
        /// <summary>
        /// Created on first use in a handler; each request gets a new page instance and so new
        /// helpers.
        /// </summary>
        DBDOF_Ole dbd;
        DBQUERYF_Ole dbq;
        #endregion


        #region 系统方法
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is loaded.
            @global.CheckBask();

            // On postbacks the handlers call LoadData themselves after their change, so loading
            // here too would bind twice.
            if (!IsPostBack)
            {
                LoadData();
            }
        }
        private void LoadData()
        {
            if (dbq == null)
            {
                dbq = new DBQUERYF_Ole(form1, GetType());
            }
            rplist.DataSource = dbq.Select("select * from Nav_Account");
            rplist.DataBind();

        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)//增加
        {
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }
            // The generated id is put into the id box before Insert, so the form holds it when the
            // row is written.
            id.Text = dbd.GenID(id.ID).ToString();

            if (!dbd.Insert())
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("添加数据错误.");
            }
            LoadData();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button2_Click(object sender, EventArgs e)//修改
        {
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }
            long rowId;
            // Only a parsed number goes into the condition: the text "42" gives "id=42", while
            // "abc" shows the error and saves nothing.
            if (!long.TryParse(id.Text, out rowId))
            {
                JsStr = JsShow.GetShow("保存数据错误.");
            }
            else if (!dbd.Save("id=" + rowId))
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("保存数据错误.");
            }
            LoadData();
        }

        /// <summary>
        /// 浏览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtn_mod(object sender, EventArgs e)
        {
            // The link's CommandArgument carries the row id; this local hides the id text box
            // field.
            string id = (sender as LinkButton).CommandArgument;
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }
            long rowId;
            if (!long.TryParse(id, out rowId))
            {
                JsStr = JsShow.GetShow("读取数据错误.");
            }
            else if (!dbd.Read("id=" + rowId))
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("读取数据错误.");
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtn_del(object sender, EventArgs e)
        {
            string id = (sender as LinkButton).CommandArgument;

            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {

                // With exactly one account left the delete is refused, so the table keeps at least
                // one account.
                if (OleHelper.ExecuteScalar(conn, CommandType.Text, "select count(*) from  Nav_Account").Equals(1))
                {
                    JsStr = JsShow.GetShow("最后一个管理员了，不允许删除！");
                }
                else
                {
                    // OLE DB binds ? parameters by position, so the parameter name is not matched.
                    OleHelper.ExecuteNonQuery(conn, CommandType.Text, "delete from  Nav_Account  where id=?", new OleDbParameter("@id", id));
                }
            }

            LoadData();
        }
        #endregion
    }
}
