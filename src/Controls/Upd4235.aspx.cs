/*
 * Receives one uploaded file, posted as Filedata together with a group value k. At the first
 * failed check it answers with status 500 and a short message. The checks are: no Session["act"],
 * an empty k, uploads switched off in Site_Info, the user's Act_Group not allowed, an extension
 * not in the faceext setting, or a size above photosize. SaveFile then stores the file and fills
 * the Path, filename, fileExt and fileSize fields. The following insert into UpdateFiles reads
 * those fields, so SaveFile must run first.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.OleDb;
using Utility;

namespace FlashV1.Controls
{
    public partial class Upd4235 : System.Web.UI.Page
    {
        private string Path;
        private string filename;
        private string fileExt;
        private string fileSize;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["act"] == null)
                {
                    Response.StatusCode = 500;
                    Response.Write("Please Login.");
                    return;
                }
                string k = Request.Form["k"];
                if (string.IsNullOrEmpty(k))
                {
                    Response.StatusCode = 500;
                    Response.Write("Please add a photo album.");
                    return;
                }
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // ExecuteScalar returns an object, so only a stored boolean false matches
                    // Equals(false). A null result makes the call throw, and the outer catch turns
                    // that into the generic error reply.
                    if (OleHelper.ExecuteScalar(conn, CommandType.Text, "select allowupd from Site_Info where forum='kling'").Equals(false))
                    {
                        Response.StatusCode = 500;
                        Response.Write("Closed the upload file.");
                        return;
                    }
                    if (OleHelper.ExecuteScalar(conn, CommandType.Text, "select allowupd from Act_Group where gid in (select gid from account where username=?)", new OleDbParameter("@username", Session["act"].ToString())).Equals(false))
                    {
                        Response.StatusCode = 500;
                        Response.Write("not upload file.");
                        return;
                    }
                }
                string faceext = System.Configuration.ConfigurationManager.AppSettings["faceext"];
                // photosize is compared with ContentLength, so it is a byte count. A missing or
                // non-numeric setting throws into the catch.
                int photosize = int.Parse(System.Configuration.ConfigurationManager.AppSettings["photosize"]);
                HttpPostedFile file = Request.Files["Filedata"];
                string filename = file.FileName; //上传文件物理路径
                // This local fileExt has no dot (photo.JPG gives jpg) and hides the field of the
                // same name; SaveFile sets the field with the dot (.jpg). With no dot in the name,
                // LastIndexOf returns -1, so the whole name is checked here. SaveFile's
                // Substring(-1) then throws and returns false.
                string fileExt = filename.Substring(filename.LastIndexOf('.') + 1).ToLower(); //扩展名
                if (!faceext.Contains(fileExt))
                {
                    Response.StatusCode = 500;
                    Response.Write("The formats is not to upload.");
                    return;
                }
                if (file.ContentLength > photosize)
                {
                    Response.StatusCode = 500;
                    Response.Write("File size too big.");
                    return;
                }
                if (!SaveFile())
                {
                    Response.StatusCode = 500;
                    Response.Write("Update file Error");
                    return;
                }
                string sql = "insert into UpdateFiles([type],path,filename,fileext,filesize,uname,picgroup,des) values('uppic',?,?,?,?,?,?,'')";
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    OleHelper.ExecuteNonQuery(conn, CommandType.Text, sql,
                        new OleDbParameter("@path", Path),
                        new OleDbParameter("@filename", this.filename),
                        new OleDbParameter("@fileext", this.fileExt),
                        new OleDbParameter("@filesize", fileSize),
                        new OleDbParameter("@uname", Session["act"].ToString()),
                        new OleDbParameter("@picgroup", k));
                }
                Response.StatusCode = 200;
            }
            catch
            {
                Response.StatusCode = 500;
                Response.Write("Save File Error");
                Response.End();
            }
            finally
            {
                // Response.End runs on every path, including each early return.
                Response.End();
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        private bool SaveFile()
        {
            try
            {
                string updir = System.Configuration.ConfigurationManager.AppSettings["updface"];
                // Any value other than "1" gives one folder per month. A missing setting throws,
                // and SaveFile returns false.
                bool onedateonedir = System.Configuration.ConfigurationManager.AppSettings["onedateonedir"].Equals("1"); //true则一天一目录 false则一月一目录
                string stryearmonth = string.Empty;
                if (onedateonedir)
                    stryearmonth = System.DateTime.Now.ToString("yyyy-MM-dd").Replace('-', '\\');
                else
                    stryearmonth = System.DateTime.Now.ToString("yyyy-MM").Replace('-', '\\');
                // Dashes became backslashes for the disk folder, as in yyyy\MM\dd. Path keeps the
                // same parts with forward slashes and a trailing slash, as in yyyy/MM/dd/, for the
                // database row.
                Path = stryearmonth.Replace('\\', '/') + '/';//数据库表保存路径
                // The date part is appended with no separator, so the updface setting must already
                // end in one.
                updir += stryearmonth; //获取上传目录
                //检查上传目录是否存在 
                if (!Directory.Exists(updir))
                    Directory.CreateDirectory(updir.Replace('\\', '/')); // Mono's MONO_IOMAP maps backslashes for files, not here
                updir += '\\';//物理目录
                HttpPostedFile file = Request.Files["Filedata"];
                string filename = file.FileName; //上传文件物理路径
                fileExt = filename.Substring(filename.LastIndexOf('.')).ToLower(); //扩展名
                // A new GUID plus the original extension names the stored file, so two uploads
                // with the same name do not collide.
                this.filename = Guid.NewGuid().ToString() + fileExt;
                // Divides by 1000, not 1024: 2500 bytes is stored as 2.5KB.
                fileSize = (file.ContentLength / 1000d).ToString() + "KB";
                file.SaveAs(updir + this.filename);
                return true;
            }
            catch (Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
        }
    }
}
