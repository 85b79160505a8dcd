/*
 * Renders the home page on its first load. It calls global.GetMappInfo and copies Session["mapp"]
 * into mapp. It fills the title, keys, description and date from the Site_Info row whose forum is
 * 'kling'. It then binds the newest 30 k_FileData rows to rplist. Any failure, including a missing
 * Session["mapp"], is logged and leaves the list unbound.
 */
using FlashV1.FWS;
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
using Utility.Other;

namespace FlashV1
{
    public class Index : System.Web.UI.Page
    {
        protected string keys;
        protected string desc;
        protected string date;
        protected Repeater rplist;
        protected string mapp = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadData();
            }

        }
        private void LoadData()
        {
            try
            {
                global.GetMappInfo();//调用地图信息
                mapp = Session["mapp"].ToString();
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    OleDbDataReader dr = OleHelper.ExecuteReader(conn, CommandType.Text, "select top 1 * from Site_Info where forum='kling'", new OleDbParameter[0]);
                    if (dr.Read())
                    {
                        // Replaces the $title marker in the page title with the stored site title.
                        this.Title = this.Title.Replace("$title", dr["title"].ToString());
                        keys = global.AddKeys(dr["keys"].ToString());
                        desc = global.AddDesc(dr["des"].ToString());
                        date = global.AddDate(DateTime.Now.ToString());
                    }
                    // The reader is closed before the next query runs on the same connection.
                    if (!dr.IsClosed)
                        dr.Close();
                    rplist.DataSource = OleHelper.ExecuteDataView(conn, CommandType.Text, "select top 30 id,title,name,keys,pre,atime,utime,url1 from k_FileData order by id desc", new OleDbParameter[0]);
                }
                rplist.DataBind();
            }
            catch (Exception ex)
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
            }
        }
    }
}
