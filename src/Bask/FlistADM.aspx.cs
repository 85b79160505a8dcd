/*
 * Admin editor for one k_FileData row, and every request first passes CheckBask. With query d=a
 * the form starts empty and the button inserts a new row. Otherwise qid, taken from the query id,
 * picks the row that LoadData reads on first load and that Button1_Click later saves. The kid
 * category list is filled once with a leading placeholder, and tid is loaded from k_type for the
 * chosen category, both in kid_SelectedIndexChanged and after a read.
 */
using System;
using System.ComponentModel;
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
    [Table("k_FileData")]
    public class FlistADM : System.Web.UI.Page
    {
        /// <summary>
        /// Built on demand from the form and this page type, whose Table attribute names
        /// k_FileData. A new page object serves each request, so this is null again on every
        /// postback.
        /// </summary>
        private DBDOF_Ole dbd;
        protected HtmlForm form1;
        protected TextBox id;
        protected DropDownList kid;
        protected DropDownList tid;
        protected TextBox sid;
        protected TextBox title;
        protected TextBox name;
        protected TextBox keys;
        protected TextBox pre;
        protected FlashV1.Controls.Editor ubb;
        protected TextBox url;
        protected TextBox url1;
        protected TextBox atime;
        protected TextBox utime;
        protected TextBox ircmd;
        protected CheckBox del;
        protected CheckBox disabled;
        protected TextBox cre;
        protected Button Button1;
        /// <summary>
        /// Holds the decimal form of the query id, or empty when that value is missing or not an
        /// integer. Page_Load sets it before any click handler runs.
        /// </summary>
        private string qid = "";
        protected string JsStr = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
            int qidValue;
            qid = int.TryParse(Request.QueryString["id"], out qidValue) ? qidValue.ToString() : "";
            if (!IsPostBack)
            {
                LoadInit();
                LoadData();
            }
        }
        private void LoadInit()
        {
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                this.kid.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select * from k_Category order by odx desc");
            }
            // DataBind replaces the items, so the placeholder with value 0 is inserted afterwards
            // at index 0. That puts the highest-odx category at index 1.
            this.kid.DataBind();
            this.kid.Items.Insert(0, new ListItem("全部类别", "0"));
        }
        protected void kid_SelectedIndexChanged(object sender, EventArgs e)
        {
            int kidValue;
            // A value that fails to parse leaves kidValue at 0, the same value the placeholder
            // has, so k_type is then queried for kid=0.
            int.TryParse(this.kid.SelectedValue, out kidValue);
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                this.tid.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select * from k_type where kid=" + kidValue.ToString() + " order by odx desc");
            }
            this.tid.DataBind();
        }

        private void LoadData()
        {

            if (Request.QueryString["d"] == "a")
            {
                return;
            }

            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }
            // A failed read is logged and reported through JsStr, but the tid binding below still
            // runs.
            if (!dbd.Read("id=" + qid))
            {
                ErrTarget.SaveExceptionToLog(dbd.Ex);
                JsStr = JsShow.GetShow("读取数据错误.");
            }
            //手动绑定子列表
            if (this.kid.SelectedIndex > 0)
            {
                int kidValue;
                int.TryParse(this.kid.SelectedValue, out kidValue);
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    this.tid.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select * from k_type where kid=" + kidValue.ToString() + " order by odx desc");
                }
                this.tid.DataBind();
                // This runs only when kid is past the placeholder. When no tid item has sid's
                // value, FindByValue returns null, IndexOf gives -1 and the selection is cleared.
                this.tid.SelectedIndex = this.tid.Items.IndexOf(this.tid.Items.FindByValue(sid.Text));
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (dbd == null)
            {
                dbd = new DBDOF_Ole(form1, GetType());
            }

            if (Request.QueryString["d"] == "a")
            {
                //是新增的
                if (kid.SelectedIndex < 1)
                {
                    // Index 0 is the placeholder with value 0, so an unset category falls back to
                    // the first real one at index 1.
                    kid.SelectedIndex = 1;
                }                
                // The generated id goes into the id box before Insert, so the ubbhtml update at
                // the end can find the new row by id.Text.
                id.Text = dbd.GenID(id.ID).ToString();
                if (sid.Text == "")
                {
                    sid.Text = "0";
                }

                if (ircmd.Text == "")
                {
                    ircmd.Text = "0";
                }
                                
                if (!dbd.Insert())
                {
                    ErrTarget.SaveExceptionToLog(dbd.Ex);
                    JsStr = JsShow.GetShow("添加数据错误.");
                    return;
                }
                JsStr = JsShow.GetShow("添加完成.");
            }
            else
            {
                //是修改的
                if (kid.SelectedIndex < 1)
                {
                    kid.SelectedIndex = 1;
                }

                //额外改变的变量
                utime.Text = System.DateTime.Now.ToString();
                // Only the edit path stamps utime with the server's current time and resets cre to
                // 0. On both paths a blank sid or ircmd becomes 0.
                cre.Text = "0";
                if (sid.Text == "")
                {
                    sid.Text = "0";
                }

                if (ircmd.Text == "")
                {
                    ircmd.Text = "0";
                }

                // Edit mode saves to the row named by qid from the query string, not to the one in
                // the id box.
                if (!dbd.Save("id=" + qid))
                {
                    ErrTarget.SaveExceptionToLog(dbd.Ex);
                    JsStr = JsShow.GetShow("保存数据错误.");
                    return;
                }
                JsStr = JsShow.GetShow("修改完成.");
            }
            // The download pages show ubbhtml, the HTML of the UBB text stored in ubb; Save has
            // written id.Text into the row's id.
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                // Both failure branches return first, so ubbhtml is written only after a
                // successful insert or save. Each time it is built from the current editor text.
                OleHelper.ExecuteNonQuery(conn, CommandType.Text, "update k_FileData set ubbhtml=? where id=?", new OleDbParameter("@ubbhtml", Ubb.Decode(ubb.InnerText)), new OleDbParameter("@id", id.Text));
            }
        }
    }
}
