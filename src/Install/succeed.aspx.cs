/*
 * Shows the account that step4 just set. On its first load, and only when Session["install"] is
 * present, it reads the first Nav_Account row into uid and pwd.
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
namespace FlashV1.Install
{
    public class succeed : System.Web.UI.Page
    {
        protected string uid;
        protected string pwd;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the session that has just set the account in step4 is shown it.
            if (!IsPostBack && Session["install"] != null)
            {
                LoadData();
            }
        }

        private void LoadData()
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // The query has no ordering, but step4 gave every row the same values, so
                    // whichever row comes first carries them.
                    OleDbDataReader dr = OleHelper.ExecuteReader(conn, CommandType.Text, "select top 1 * from Nav_Account", new OleDbParameter[0]);
                    if (dr.Read())
                    {
                        uid = dr["username"].ToString();
                        pwd = dr["password"].ToString();

                    }
                    if (!dr.IsClosed)
                        dr.Close();
                }

            }
            catch (Exception ex)
            {
                // After a failure, uid and pwd stay null.
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
            }
        }
    }
}
