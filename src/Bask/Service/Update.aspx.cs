/*
 * Imports one file record per request from a remote service into k_FileData. LoadData sends the
 * highest local id and a password derived from the day of year to KX66V1.GetUpdXml. It then parses
 * the returned XML into a DataSet, builds intro and how-to UBB text, decodes it to HTML and
 * inserts the row with positional parameters. Because the inserted id comes from the service, the
 * next request sends the new maximum. With d=chk the page instead asks GetUpdNums for a count and
 * prints it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Xml;
using System.Data.OleDb;

using Utility;
using Utility.Other;
using Utility.UBB;
using Utility.Encryption;

using FlashV1.FWS;

namespace FlashV1.Bask.Service
{
    /// <summary>
    /// 文件更新数据
    /// </summary>
    public class Update : System.Web.UI.Page
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            @global.CheckBask();
            string od = Request.QueryString["d"];
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(od) && od == "chk")
                {
                    // Returns so that a count check never triggers an import.
                    CheckUpd();
                    return;
                }
                LoadData();
                
            }

        }

        private void LoadData()
        {
            object o = null;
            string id = "0";
            try
            {

                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // An empty table yields DBNull, and id stays "0".
                    o = OleHelper.ExecuteScalar(conn, CommandType.Text, "select max(id) from k_FileData");
                    if (o != null && o != DBNull.Value)
                    {
                        id = o.ToString();
                    }
                    // The day of year (1 to 366) is hashed with the "md5" option, so the password
                    // changes daily; on 1 February it hashes "32".
                    int t = DateTime.Now.DayOfYear;
                    string pwd = Encryption.HashPassword(t.ToString(), "md5");
                    KX66V1 service = new KX66V1();
                    string xml = service.GetUpdXml("", "", pwd, id);
                    // An empty reply means there is nothing to import.
                    if (string.IsNullOrEmpty(xml))
                    {
                        Response.Write("更新完毕");
                        return;
                    }
                    // The reply "limit" is passed through to the caller unchanged.
                    if (xml == "limit")
                    {
                        Response.Write("limit");
                        return;
                    }
                    string sql = "";
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // A declaration is prepended, so the reply is parsed as a fragment without
                        // one of its own; every apostrophe becomes a backtick in the stored text.
                        doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + xml.Replace("'", "`"));
                        XmlNodeReader reader = new XmlNodeReader(doc);
                        DataSet ds = new DataSet();
                        ds.ReadXml(reader);
                        // Only the first row of the first table is imported, one record per
                        // request.
                        DataRow row = ds.Tables[0].Rows[0];
                        // Optional columns go through GetDTVal and default to ""; id, typeid,
                        // cname and addtime are read directly and throw if absent, which the inner
                        // catch reports.
                        string tags = GetDTVal(ds.Tables[0], "tags");
                        string help = GetDTVal(ds.Tables[0], "help");
                        string howto = GetDTVal(ds.Tables[0], "howto");
                        string jpgurl = GetDTVal(ds.Tables[0], "jpgurl");
                        string swfurl = GetDTVal(ds.Tables[0], "swfurl");
                        string pre = "";

                        // The preview is the first 100 characters of help, or all of it when
                        // shorter.
                        if (help.Length > 100)
                        {
                            pre = help.Substring(0, 100);
                        }
                        else
                        {
                            pre = help;
                        }
                        string ubb = "【介绍】" + "\r\n" + help + "\r\n" + "【操作方法】" + "\r\n" + howto;
                        string ubbhtml = Ubb.Decode(ubb);
                        // Parsed with the server's current culture; an unparsable date lands in
                        // the inner catch.
                        DateTime adt = DateTime.Parse(row["addtime"].ToString());
                        //构建sql语句
                        sql = "insert into k_FileData(id,kid,title,name,keys,pre,ubb,ubbhtml,url,url1,atime,cre,ircmd) values(?,?,?,?,?,?,?,?,?,?,?,0,0)";
                        // Typed explicitly as a date rather than left to inference from the value.
                        OleDbParameter atime = new OleDbParameter("@atime", OleDbType.Date);
                        atime.Value = adt;
                        OleDbParameter[] prms = new OleDbParameter[] {
                            new OleDbParameter("@id", row["id"]),
                            new OleDbParameter("@kid", row["typeid"]),
                            new OleDbParameter("@title", row["cname"]),
                            new OleDbParameter("@name", row["cname"]),
                            new OleDbParameter("@keys", tags),
                            new OleDbParameter("@pre", pre),
                            new OleDbParameter("@ubb", ubb),
                            new OleDbParameter("@ubbhtml", ubbhtml),
                            new OleDbParameter("@url", swfurl),
                            new OleDbParameter("@url1", jpgurl),
                            atime
                        };
                        
                        OleHelper.ExecuteNonQuery(conn, CommandType.Text, sql, prms);
                        Response.Write("更新" + row["id"] + "完成.");
                    }
                    catch (Exception ex)
                    {
                        // The SQL text is logged with the exception; it is still empty if the
                        // failure came before it was built.
                        Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex, sql, "");
                        Response.Write("更新错误");
                    }


                }
            }
            catch (Exception err)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(err);
                Response.Write("更新错误");
            }
        }

        private string GetDTVal(DataTable dt, string col) {
            // Returns "" when the column is absent or the first row holds null; otherwise the
            // value's string form.
            if (dt.Columns.IndexOf(col) == -1)
            {
                return "";
            }
            if (dt.Rows[0][col] == null || dt.Rows[0][col] == DBNull.Value)
            {
                return "";
            }
            return dt.Rows[0][col].ToString();
        }

        /// <summary>
        /// Uses the same id and daily password as LoadData but only asks how many records are
        /// pending.
        /// </summary>
        private void CheckUpd() {
            object o = null;
            string id = "0";
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    o = OleHelper.ExecuteScalar(conn, CommandType.Text, "select max(id) from k_FileData");
                    if (o != null && o != DBNull.Value)
                    {
                        id = o.ToString();
                    }
                    int t = DateTime.Now.DayOfYear;
                    string pwd = Encryption.HashPassword(t.ToString(), "md5");
                    KX66V1 service = new KX66V1();
                    string xml = service.GetUpdNums("", "", pwd, id);
                    // The service reply is written into the message as is.
                    Response.Write("共有"+xml+"条数据更新.");
                }
            }
            catch (Exception err)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(err);
                Response.Write("检查更新数据失败.");
            }
        }
    }
}
