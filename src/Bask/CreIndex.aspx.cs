/*
 * Builds the static home page. It reads /Template/index.html, fills placeholders from the first
 * Site_Info row, lets MatchRepeaterOle expand the repeater block named in a dictionary, and writes
 * the result to /index.shtml. The text is held in the field page, so ReadTemplate must run before
 * GetInfo, and both must run before GetMatchPage. The other two buttons pass their work to
 * GenIncFile and report only its boolean result in a label and JsStr.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Text;
using Utility;
using Utility.Other;
using FlashV1;

namespace FlashV1.Bask
{
    [Table("Site_Info")]
    public class CreIndex : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Button Button1;
        protected Label lbl_index;
        protected Button Button2;
        protected Label lbl_update;
        protected Button Button3;
        protected Label lbl_about;

        /// <summary>
        /// Maps a repeater key in the template to the SQL that feeds it. Cre sets the rplist entry
        /// before GetMatchPage reads the dictionary.
        /// </summary>
        Dictionary<string, string> dic = new Dictionary<string, string>();

        string page = "";
        protected string JsStr = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            global.CheckBask();
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            Cre();
        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            GenIncFile gn = new GenIncFile();
            if (gn.GenUpdateInc())
            {
                this.lbl_update.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                this.lbl_update.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            GenIncFile gn = new GenIncFile();
            if (gn.GenAbout())
            {
                this.lbl_about.Text = "生成完成";
                JsStr = JsShow.GetShow("生成完成.");
            }
            else
            {
                this.lbl_about.Text = "生成错误";
                JsStr = JsShow.GetShow("生成错误.");
            }
        }

        /// <summary>
        /// Any exception from reading, querying or writing lands in the catch, where it is logged
        /// and the error texts are set. The output file is opened only after every substitution has
        /// returned.
        /// </summary>
        private void Cre()
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    ReadTemplate();

                    // Takes the 35 rows with the highest id from k_FileData, newest id first, for
                    // the rplist block.
                    dic["rplist"] = "select top 35 id,title,name,keys,atime,utime from k_FileData order by id desc ";
                    GetInfo(conn);

                    page = MatchRepeaterOle.GetMatchPage(conn, page, dic);

                    // The false argument overwrites any existing index.shtml rather than appending
                    // to it, and Encode.NoBom_UTF8 sets the file encoding.
                    using (StreamWriter sw = new StreamWriter(
                        Server.MapPath("/index.shtml"), false, Encode.NoBom_UTF8))
                    {
                        sw.Write(page);
                    }
                    JsStr = JsShow.GetShow("生成首页index.shtml完成");
                    lbl_index.Text = "生成完成";
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                JsStr = JsShow.GetShow("生成首页错误");
                lbl_index.Text = "生成错误";
            }
        }

        private void GetInfo(OleDbConnection conn)
        {
            // Rows[0] needs Site_Info to have at least one row. An empty table throws here, and
            // Cre's catch reports the error.
            DataTable dt = OleHelper.ExecuteDataTable(conn, CommandType.Text, "select top 1 * from Site_Info");
            DataRow dr = dt.Rows[0];
            // string.Replace swaps every occurrence, so a placeholder repeated in the template is
            // filled each time, and one absent from it is skipped.
            page = page.Replace("$title", dr["title"].ToString());
            page = page.Replace("<%=keys %>", global.AddKeys(dr["keys"].ToString()));
            page = page.Replace("<%=desc %>", global.AddDesc(dr["des"].ToString()));
            // The format gives local time with its UTC offset, in the shape
            // yyyy-MM-ddTHH:mm+08:00, before the text is passed to global.AddDate.
            page = page.Replace("<%=date %>", global.AddDate(string.Format("{0:yyyy-MM-ddTHH:mmzzz}", DateTime.Now)));
            page = page.Replace("<%=mapp %>", dr["mapptitle"].ToString());
        }

        private void ReadTemplate()
        {
            using (StreamReader sr = new StreamReader(
                Server.MapPath("/Template/index.html"), System.Text.Encoding.UTF8))
            {
                page = sr.ReadToEnd();
            }
        }
        


    }
}
