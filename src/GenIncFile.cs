/*
 * Builds static HTML fragments and pages from templates kept in the database and writes them under
 * the site root. The constructor loads the Site_Info row whose forum is 'kling' into dt. Several
 * generators take that row, choose the static or dynamic template column by its isstatic flag,
 * replace placeholders, hand the text and the query map dic to MatchRepeaterOle.GetMatchPage, and
 * overwrite a file in inc or IRCmd\list. The fields page, dr and dic are shared by all calls on
 * one instance, and dic keeps every entry that is added to it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Web;
using System.Text;
using System.Collections.Generic;
using Utility;
using Utility.Other;

namespace FlashV1
{
    /// <summary>
    /// 基于FlashV0.4Bate生成页面摸块类
    /// </summary>
    public class GenIncFile
    {
        private String page;
        /// <summary>
        /// Stays null when the constructor's query throws, and the methods that test it then return
        /// false without writing anything.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Set to dt.Rows[0] by each generator that reads the site row, so only that first row is
        /// ever used.
        /// </summary>
        private DataRow dr;
        private StringBuilder sb=new StringBuilder();
        /// <summary>
        /// Maps a repeater name to its SQL for GetMatchPage. Entries are never removed, so later
        /// calls also pass the keys that earlier calls added. Adding a key a second time throws
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, string> dic = new Dictionary<string, string>();

        public GenIncFile()
        {
            try
            {
                // The connection only scopes this query. An exception is logged and leaves dt
                // null, and construction still succeeds.
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    String sql = "select * from Site_Info where forum='kling'";
                    dt = OleHelper.ExecuteDataTable(conn, CommandType.Text, sql);
                }
            }
            catch (System.Exception ex)
            {
                ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
            }

        }
        //创建顶部菜单文件
        public bool GenTopInc()
        {
            // Writes inc\top.html from the tophtml column when isstatic holds boolean true, and
            // from the top column otherwise. Each backtick is turned back into an apostrophe,
            // which reverses the swap the Editor control makes on postback. When no site row was
            // loaded, nothing is written and the method returns false.
            try
            {
                if (dt == null || dt.Rows.Count < 1)
                {
                    return false;
                }
                else
                {
                    dr = dt.Rows[0];
                    // Equals(true) matches only a boxed boolean true, so a false value or DBNull
                    // both select the dynamic column.
                    if (dr["isstatic"].Equals(true))
                        page = dr["tophtml"].ToString().Replace("`", "'");
                    else
                        page = dr["top"].ToString().Replace("`", "'");
                    // The false argument makes the writer overwrite the file instead of appending
                    // to it.
                    StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\top.html", false, Encode.NoBom_UTF8);
                    VWriter.Write(page);
                    VWriter.Flush();
                    VWriter.Close();
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
        }

        //创建头部文件
        public bool GenHeadInc()
        {
            // This Add sits outside the try, so a second GenHeadInc call on the same instance
            // throws to the caller and is not logged.
            dic.Add("rphead", "select * from k_Category order by odx desc");
            try
            {
                if (dt == null || dt.Rows.Count < 1)
                {
                    return false;
                }
                else
                {
                    dr = dt.Rows[0];
                    if (dr["isstatic"].Equals(true))
                        page = dr["headhtml"].ToString().Replace("`", "'");
                    else
                        page = dr["head"].ToString().Replace("`", "'");
                    // $name becomes the mapptitle column before GetMatchPage runs, so the repeated
                    // sections see the substituted title too.
                    page = page.Replace("$name", dr["mapptitle"].ToString());
                    using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                    {
                        // GetMatchPage receives the whole dic, including any keys added by
                        // generators that ran earlier on this instance.
                        page = MatchRepeaterOle.GetMatchPage(conn, page, dic);
                        StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\head.html", false, Encode.NoBom_UTF8);
                        VWriter.Write(page);
                        VWriter.Flush();
                        VWriter.Close();
                    }
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }

        }

        //创建栏目菜单文件
        public bool GenCategoryInc()
        {
            // The key rp is also added by GenRecmdInc, GenhotInc and Genhot1Inc, all outside their
            // try blocks, so only one of these four can run on an instance.
            dic.Add("rp", "select * from Web_Nav order by odx desc");
            try
            {
                if (dt == null || dt.Rows.Count < 1)
                {
                    return false;
                }
                else
                {
                    dr = dt.Rows[0];
                    if (dr["isstatic"].Equals(true))
                        page = dr["categoryhtml"].ToString().Replace("`", "'");
                    else
                        page = dr["category"].ToString().Replace("`", "'");
                    using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                    {
                        page = MatchRepeaterOle.GetMatchPage(conn, page, dic);
                        StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\category.html", false, Encode.NoBom_UTF8);
                        VWriter.Write(page);
                        VWriter.Flush();
                        VWriter.Close();
                    }
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
        }

        //创建友链页面文件Begin
        public bool GenLinksInc()
        {
            // Links with ispic=1 feed the rplinks1 repeater and links with ispic=0 feed rplinks,
            // so the template can lay out the two sets separately.
            dic.Add("rplinks1", "select * from k_links where ispic=1 order by odx desc");
            dic.Add("rplinks", "select * from k_links where ispic=0 order by odx desc");
            try
            {
                if (dt == null || dt.Rows.Count < 1)
                {
                    return false;
                }
                else
                {
                    dr = dt.Rows[0];
                    if (dr["isstatic"].Equals(true))
                        page = dr["linkshtml"].ToString().Replace("`", "'");
                    else
                        page = dr["links"].ToString().Replace("`", "'");
                    using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                    {
                        page = MatchRepeaterOle.GetMatchPage(conn, page, dic);
                        StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\links.html", false, Encode.NoBom_UTF8);
                        VWriter.Write(page);
                        VWriter.Flush();
                        VWriter.Close();
                    }
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
        }
        //创建友链页面文件End

        public bool GenSearch()
        {
            try
            {
                // GenSearch fills $announce from the announce column and writes inc\Search.html,
                // and it adds no repeater queries.
                if (dt == null || dt.Rows.Count < 1)
                {
                    return false;
                }
                else
                {
                    dr = dt.Rows[0];
                    if(dr["isstatic"].Equals(true))
                        page = dr["Searchhtml"].ToString().Replace("`", "'");
                    else
                        page = dr["Search"].ToString().Replace("`", "'");
                    page = page.Replace("$announce", dr["announce"].ToString());
                    StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\Search.html", false, Encode.NoBom_UTF8);
                    // This second backtick swap also converts any backticks that arrived with the
                    // announce text.
                    VWriter.Write(page.Replace("`", "'"));
                    VWriter.Flush();
                    VWriter.Close();
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }

        //创建底部菜单文件
        public bool GenFootInc() 
        {
            try
            {
                if (dt == null || dt.Rows.Count < 1)
                {
                    return false;
                }
                else
                {
                    dr = dt.Rows[0];
                    if (dr["isstatic"].Equals(true))
                        page = dr["foothtml"].ToString().Replace("`", "'");
                    else
                        page = dr["foot"].ToString().Replace("`", "'");
                    // $bian and $email come from the bian and webemail columns. The countjs text
                    // is appended after the template, and the swap done on write converts its
                    // backticks as well.
                    page = page.Replace("$bian", dr["bian"].ToString());
                    page = page.Replace("$email", dr["webemail"].ToString());
                    page += dr["countjs"].ToString();
                    
                    StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\foot.html", false, Encode.NoBom_UTF8);
                    VWriter.Write(page.Replace("`", "'"));
                    VWriter.Flush();
                    VWriter.Close();
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }

        //创建热门歌曲/电影排行
        public bool GenHotKeysInc()
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // This method ignores dt and reads the keys column of k_hotKeys row 1
                    // directly. If no value comes back, ToString throws, and the method logs the
                    // exception and returns false.
                    page = OleHelper.ExecuteScalar(conn, CommandType.Text, "select keys from k_hotKeys where id=1").ToString();
                    page = page.Replace("`", "'");
                    StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\hotkeys.html", false, Encode.NoBom_UTF8);
                    VWriter.Write(page);
                    VWriter.Flush();
                    VWriter.Close();
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }
        //推荐器
        public bool GenRecmdInc()
        {
            // Rows with ircmd=1, newest utime first, fill the rp repeater of the recmd template
            // taken from k_hotKeys row 1.
            dic.Add("rp", "select * from k_FileData where ircmd=1 order by utime desc");
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    page = OleHelper.ExecuteScalar(conn, CommandType.Text, "select recmd from k_hotKeys where id=1").ToString();
                    page = MatchRepeaterOle.GetMatchPage(conn, page, dic);

                    StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\recmd.html", false, Encode.NoBom_UTF8);
                    VWriter.Write(page.Replace("`", "'"));
                    VWriter.Flush();
                    VWriter.Close();
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }
        //最新更新
        public bool GenhotInc()
        {
            // Works like GenRecmdInc but uses rows with ircmd=2 and the hot column, and writes
            // inc\hot.html.
            dic.Add("rp", "select * from k_FileData where ircmd=2 order by utime desc");
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    page = OleHelper.ExecuteScalar(conn, CommandType.Text, "select hot from k_hotKeys where id=1").ToString();
                    page = MatchRepeaterOle.GetMatchPage(conn, page, dic);
                    StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\hot.html", false, Encode.NoBom_UTF8);
                    VWriter.Write(page.Replace("`", "'"));
                    VWriter.Flush();
                    VWriter.Close();
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }

        public bool Genhot1Inc()
        {
            // The four repeaters rp, rp1, rp2 and rp3 take ircmd values 3, 4, 5 and 6 in that
            // order, each list newest first, for the hot1 template.
            dic.Add("rp", "select * from k_FileData where ircmd=3 order by utime desc");
            dic.Add("rp1", "select * from k_FileData where ircmd=4 order by utime desc");
            dic.Add("rp2", "select * from k_FileData where ircmd=5 order by utime desc");
            dic.Add("rp3", "select * from k_FileData where ircmd=6 order by utime desc");
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    page = OleHelper.ExecuteScalar(conn, CommandType.Text, "select hot1 from k_hotKeys where id=1").ToString();
                    page =MatchRepeaterOle.GetMatchPage( conn ,  page , dic );

                    StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\hot1.html", false, Encode.NoBom_UTF8);
                    VWriter.Write(page.Replace("`", "'"));
                    VWriter.Flush();
                    VWriter.Close();
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }

        public bool GenMappTitleInc()
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    page = OleHelper.ExecuteScalar(conn, CommandType.Text, "select MappTitle from Site_Info where forum='kling'").ToString();
                    // A MappTitle of Home gives <a href="/" title="Home">Home</a>.
                    page = "<a href=\"/\" title=\"" + page + "\">" + page + "</a>";
                    StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/") + "\\inc\\MappTitle.html", false, Encode.NoBom_UTF8);
                    VWriter.Write(page.Replace("`", "'"));
                    VWriter.Flush();
                    VWriter.Close();
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }

        public bool GenMappInc()
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // Writes one breadcrumb file, inc\mapp{id}.html, for each Category row reached
                    // from a top row. Top rows (pid=0 and id not 0) get a single arrow link, and
                    // GetChild then walks down the tree. The local dt and dr hide the fields of
                    // the same names.
                    string path = HttpContext.Current.Server.MapPath("/");
                    DataTable dt = OleHelper.ExecuteDataTable(conn, CommandType.Text, "select * from Category");
                    string name = " → ";
                    foreach(DataRow dr in dt.Select("pid=0 and id<>0") )
                    {
                        // For a top category 3 named A, mapp3.html holds " → <a
                        // href="Threads.aspx?fid=3">A</a>".
                        name = " → <a href=\"Threads.aspx?fid=" + dr["id"] + "\">" + dr["Name"] + "</a>";
                        StreamWriter VWriter = new StreamWriter (path + "\\inc\\mapp" + dr["id"]+ ".html", false, Encode.NoBom_UTF8);
                        VWriter.Write(name);
                        VWriter.Flush();
                        VWriter.Close();
                        GetChild(dr["id"].ToString(), dt, name,path);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the trail file for every row whose pid is _id, adding that row's link to the
        /// parent trail s, and then recurses with the longer trail. For a child 7 named B under
        /// category 3, mapp7.html holds the mapp3 text followed by " → &lt;a
        /// href="Threads.aspx?fid=7"&gt;B&lt;/a&gt;". The pid links must form a tree, because a
        /// cycle would recurse until the stack overflows.
        /// </summary>
        private void GetChild(string _id, DataTable dt, string s,string p)
        {
            string name = "";
            foreach (DataRow dr in dt.Select("pid=" +_id) )
            {
                name = s + " → <a href=\"Threads.aspx?fid=" + dr["id"] + "\">" + dr["Name"] + "</a>";
                StreamWriter VWriter = new StreamWriter ( p +"\\inc\\mapp" + dr["id"] + ".html", false, Encode.NoBom_UTF8);
                VWriter.Write(name);
                VWriter.Flush();
                VWriter.Close();
                GetChild(dr["id"].ToString(), dt, name , p );
            }
        }

        //生成排行榜
        public bool GenIRcmd(string id)
        {
            try
            {                
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    StreamReader sr;
                    string temp;
                    // Builds the ranking page for one k_IRCmd row. The template is
                    // Template/rcmd.html when isstatic is boolean true, and otherwise the source
                    // text of IRCmd/Rcmd.aspx. Its inline expressions are then replaced with
                    // literal text.
                    if (OleHelper.ExecuteScalar(conn, CommandType.Text, "select isstatic from Site_Info where forum='kling'").Equals(true))
                    {
                        sr = new StreamReader( HttpContext.Current.Server.MapPath("/Template/rcmd.html"),Encoding.UTF8);
                        temp = sr.ReadToEnd();
                    }
                    else
                    {
                        sr = new StreamReader(HttpContext.Current.Server.MapPath("/IRCmd/Rcmd.aspx"),Encoding.UTF8);
                        temp = sr.ReadToEnd();
                    }
                    sr.Close();
                    string path = HttpContext.Current.Server.MapPath("/");
                    // OLE DB binds ? by position, so the parameter's name does not matter. When no
                    // row matches, Rows[0] throws, and the method logs the exception and returns
                    // false.
                    DataTable dt = OleHelper.ExecuteDataTable( conn, CommandType.Text, "select * from k_IRCmd where id=?", new OleDbParameter("@id", id));
                    DataRow _dr = dt.Rows[0];
                    temp = temp.Replace("$title", _dr["title"].ToString());
                    temp = temp.Replace("<%=keys %>", global.AddKeys(_dr["keys"].ToString() )   );
                    temp = temp.Replace("<%=desc %>", global.AddDesc(_dr["des"].ToString()));
                    // The format gives year-month-day, a literal T, hours and minutes, and the UTC
                    // offset, so the value ends like T14:05+08:00.
                    temp = temp.Replace("<%=date %>", global.AddDate(String.Format("{0:yyyy-MM-ddTHH:mmzzz}", System.DateTime.Now)));
                    temp =temp.Replace("<%=cname %>", _dr["title"].ToString() );
                    string mapp = OleHelper.ExecuteScalar( conn, CommandType.Text, "select [mapptitle] from Site_Info where forum='kling'" ).ToString();
                    temp = temp.Replace("<%=mapp %>" , mapp  );
                    temp =temp.Replace("$mapp" ,  mapp );
                    String ids = _dr["ids"].ToString();
                    // The ids text goes straight into the IN list, so 1,5,9 selects those three
                    // files. The Add sits inside the try, so a repeated rp_file key on this
                    // instance is logged and the method returns false.
                    dic.Add("rp_file", "select * from k_FileData where id in (" + ids + ")");
                    temp = MatchRepeaterOle.GetMatchPage(conn, temp, dic);
                    // The output file name comes from the row's filename column, and the file goes
                    // under IRCmd\list.
                    StreamWriter VWriter = new StreamWriter(path + "\\IRCmd\\list\\" + _dr["filename"], false, Encode.NoBom_UTF8);
                    VWriter.Write(temp);
                    VWriter.Flush();
                    VWriter.Close();
                }
            }
            catch (Exception ex)
            {           
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }

        public bool GenUpdateInc()
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    StreamReader sr;
                    string temp;
                    // Uses the same template choice as GenIRcmd. The title is fixed, the keys and
                    // description are that title plus the current time, and the list holds the 40
                    // files with the highest id.
                    if (OleHelper.ExecuteScalar(conn, CommandType.Text, "select isstatic from Site_Info where forum='kling'").Equals(true))
                    {
                        sr = new StreamReader( HttpContext.Current.Server.MapPath("/Template/rcmd.html"),Encoding.UTF8);
                        temp = sr.ReadToEnd();
                    }
                    else
                    {
                        sr = new StreamReader(HttpContext.Current.Server.MapPath("/IRCmd/Rcmd.aspx"),Encoding.UTF8);
                        temp = sr.ReadToEnd();
                    }
                    sr.Close();
                    string path = HttpContext.Current.Server.MapPath("/");
        
                    temp = temp.Replace("$title", "每日更新");
                    // DateTime.Now is formatted here by its default ToString, so the text follows
                    // the server culture.
                    temp = temp.Replace("<%=keys %>", global.AddKeys("每日更新," + System.DateTime.Now));
                    temp = temp.Replace("<%=desc %>", global.AddDesc("每日更新," + System.DateTime.Now));
                    temp = temp.Replace("<%=date %>", global.AddDate(String.Format("{0:yyyy-MM-ddTHH:mmzzz}", System.DateTime.Now)));
                    temp = temp.Replace("<%=cname %>", "每日更新");
                    string mapp = OleHelper.ExecuteScalar(conn, CommandType.Text, "select [mapptitle] from Site_Info where forum='kling'").ToString();
                    temp = temp.Replace("<%=mapp %>", mapp);
                    temp = temp.Replace("$mapp", mapp);
                    // GenIRcmd adds the same rp_file key, so only one of the two succeeds on a
                    // single instance.
                    dic.Add("rp_file", "select top 40 * from k_FileData order by id desc ");
                    temp = MatchRepeaterOle.GetMatchPage(conn, temp, dic);
                    StreamWriter VWriter = new StreamWriter(path + "\\IRCmd\\list\\update.shtml", false, Encode.NoBom_UTF8);
                    VWriter.Write(temp);
                    VWriter.Flush();
                    VWriter.Close();
                }
            }
            catch (Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
            return true;
        }

        internal bool GenAbout()
        {
            try
            {
                // The template is read before the row check, so a missing about.html is logged and
                // the method returns false. The shared parts are then replaced once in temp, and
                // temp seeds all five pages.
                StreamReader sr = new StreamReader( HttpContext.Current.Server.MapPath("/Template/about.html"),Encoding.UTF8);
                string temp = sr.ReadToEnd();
                sr.Close();
                if (dt == null || dt.Rows.Count < 1)
                {
                    return false;
                }
                else
                {
                    dr = dt.Rows[0];
                    temp =temp.Replace("<%=mapp %>" , dr["mapptitle"].ToString());
                    temp = temp.Replace("$mapp", dr["mapptitle"].ToString());
                    // The dot does not match a newline, so this removes everything from a <%@ to
                    // the last %> on the same line.
                    temp = System.Text.RegularExpressions.Regex.Replace(temp, "<%@.*%>", "");
                    temp = temp.Replace(" runat=\"server\"", "").Trim();
                    // Turns an inline file write into a server-side include:
                    // <%Response.WriteFile("/inc/top.html"); %> becomes <!--#include
                    // file="/inc/top.html"-->. The next pattern handles the form with a space
                    // after <%.
                    temp = System.Text.RegularExpressions.Regex.Replace(temp, "<%Response.WriteFile\\(\"(.*)\"\\); %>",
                        "<!--#include file=\"$1\"-->", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    temp = System.Text.RegularExpressions.Regex.Replace(temp, "<% Response.WriteFile\\(\"(.*)\"\\); %>",
                        "<!--#include file=\"$1\"-->", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    temp = temp.Replace("<%=date %>", global.AddDate(String.Format("{0:yyyy-MM-ddTHH:mmzzz}", System.DateTime.Now)));

                    page = temp;
                    string t = "关于我们";
                    // $title is replaced before $html, so a $title that appears inside the decoded
                    // aboutus text stays as it was typed.
                    page = page.Replace("$title", t);
                    page = page.Replace("$html", Utility.UBB.Ubb.Decode(dr["aboutus"].ToString()));
                    page = page.Replace("<%=keys %>", global.AddKeys( t + "," + System.DateTime.Now)); 
                    page = page.Replace("<%=desc %>", global.AddDesc(t + "," + System.DateTime.Now));
                    // The .shtml name goes with the include directives that were produced above.
                    StreamWriter VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/")  + "\\ircmd\\list\\aboutus.shtml" , false, Encode.NoBom_UTF8);
                    VWriter.Write(page);
                    VWriter.Flush();
                    VWriter.Close();

                    // page restarts from temp, so each of the five pages begins from the same
                    // prepared template.
                    page = temp;
                    t = "联系我们";
                    page = page.Replace("$title", t);
                    page = page.Replace("$html", Utility.UBB.Ubb.Decode(dr["contactus"].ToString()));
                    page = page.Replace("<%=keys %>", global.AddKeys(t + "," + System.DateTime.Now) );  
                    page = page.Replace("<%=desc %>", global.AddDesc(t + "," + System.DateTime.Now) );
                    VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/")  + "\\ircmd\\list\\contactus.shtml", false, Encode.NoBom_UTF8);
                    VWriter.Write(page);
                    VWriter.Flush();
                    VWriter.Close();

                    page =temp;
                    t = "网站地图";
                    page = page.Replace("$title", t);
                    page = page.Replace("$html", Utility.UBB.Ubb.Decode(dr["mapp"].ToString()));
                    page = page.Replace("<%=keys %>", global.AddKeys(t + "," + System.DateTime.Now) );  
                    page = page.Replace("<%=desc %>", global.AddDesc(t + "," + System.DateTime.Now) );
                    VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/")  + "\\ircmd\\list\\mapp.shtml", false, Encode.NoBom_UTF8);
                    VWriter.Write(page);
                    VWriter.Flush();
                    VWriter.Close();

                    page =temp;
                    t = "广告合作";
                    page = page.Replace("$title", t);
                    page = page.Replace("$html", Utility.UBB.Ubb.Decode(dr["adv"].ToString()));
                    page = page.Replace("<%=keys %>", global.AddKeys(t + "," + System.DateTime.Now) );  
                    page = page.Replace("<%=desc %>", global.AddDesc(t + "," + System.DateTime.Now) );
                    VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/")  + "\\ircmd\\list\\adv.shtml", false, Encode.NoBom_UTF8);
                    VWriter.Write(page);
                    VWriter.Flush();
                    VWriter.Close();

                    page =temp;
                    t = "法律声明";
                    page = page.Replace("$title", t);
                    page = page.Replace("$html", Utility.UBB.Ubb.Decode(dr["law"].ToString()));
                    page = page.Replace("<%=keys %>", global.AddKeys(t + "," + System.DateTime.Now) );
                    page = page.Replace("<%=desc %>", global.AddDesc(t + "," + System.DateTime.Now) );
                    VWriter = new StreamWriter(HttpContext.Current.Server.MapPath("/")  + "\\ircmd\\list\\law.shtml", false, Encode.NoBom_UTF8);
                    VWriter.Write(page);
                    VWriter.Flush();
                    VWriter.Close();
                    return true;
                }             
            }
            catch (System.Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
                return false;
            }
        }
        //返回下一个编号
        private string GenId(OleDbConnection conn, string table, string col)
        {
            // Returns max(col)+1 from the given table, so a max of 41 gives "42". An empty table
            // makes MAX return NULL, and the method then returns "1".
            object idobj = OleHelper.ExecuteScalar(conn, CommandType.Text, "select max(" + col + ")+1 from " + table);
            if (idobj == null || idobj == DBNull.Value)
                return "1";
            return idobj.ToString();
        }

    }//类结束

}//命名空间结束
