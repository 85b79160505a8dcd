/*
 * Shows one k_IRCmd entry, chosen by the id query value with 4 as the default, together with its
 * listed files. LoadData fills the protected cname, keys, desc, date and mapp strings and replaces
 * $title and $mapp in the page title. It then binds rp_file to the k_FileData rows named in the
 * entry's ids column. Any exception is logged and leaves the strings empty.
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

namespace FlashV1.IRCmd
{
    public partial class Rcmd : System.Web.UI.Page
    {
        protected string cname = "";
        protected string keys = "";
        protected string desc = "";
        protected string date = "";
        protected string mapp = "";
        protected
        string cid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            cid = Request.QueryString["id"];
            if (string.IsNullOrEmpty(cid)) cid = "4";
            if (!IsPostBack)
            {
                LoadData();
            }
        }
        private void LoadData()
        {
            try
            {
                // GetMappInfo is called before Session["mapp"] is read. If that session value is
                // null, ToString throws and the catch logs it.
                FlashV1.@global.GetMappInfo();
                mapp = Session["mapp"].ToString();
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // int.Parse turns a non-numeric id into an exception, which the catch logs. A
                    // missing row leaves every field empty.
                    DataTable dt = OleHelper.ExecuteDataTable(conn, CommandType.Text, "select top 1 * from [k_IRCmd] where id=" + int.Parse(cid));
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        cname = dr["title"].ToString();
                        keys = FlashV1.@global.AddKeys(dr["keys"].ToString());
                        desc = FlashV1.@global.AddDesc(dr["des"].ToString());
                        date = FlashV1.@global.AddDate(DateTime.Now.ToString());
                        Title = Title.Replace("$title", cname).Replace("$mapp", mapp);
                        string ids = dr["ids"].ToString();
                        // ids is placed inside IN (...) as stored, so it acts as a comma-separated
                        // id list; 3,7,12 selects those three rows.
                        rp_file.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select id,title,name,keys,pre,atime,utime,url1 from [k_FileData] where id in (" + ids + ")");
                        rp_file.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
            }
        }
    }
}
