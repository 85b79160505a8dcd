using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Utility
{
    /// <summary>
    /// Names the table that a page's DBDOF_Ole and DBQUERYF_Ole work on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public static class Encode
    {
        /// <summary>
        /// UTF-8 that writes no byte order mark.
        /// </summary>
        public static readonly Encoding NoBom_UTF8 = new UTF8Encoding(false);
    }

    public static class STR
    {
        /// <summary>
        /// Strips HTML tags.
        /// </summary>
        public static string ClearHtml(string text)
        {
            return Regex.Replace(text ?? "", "<[^>]*>", "");
        }
    }

    public static class ErrorHandler
    {
        /// <summary>
        /// Shows msg to the user as an alert.
        /// </summary>
        public static void WebErrShowMsg(string msg)
        {
            HttpContext.Current.Response.Write(Other.JsShow.GetShow(msg));
        }

        public static class ErrTarget
        {
            public static void SaveExceptionToLog(Exception ex)
            {
                SaveExceptionToLog(ex, "", "");
            }

            /// <summary>
            /// Appends the exception, with the SQL and extra text, to App_Data/error.log.
            /// </summary>
            public static void SaveExceptionToLog(Exception ex, string sql, string extra)
            {
                try
                {
                    string path = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "App_Data/error.log");
                    System.IO.File.AppendAllText(path, DateTime.Now + " " + ex + (string.IsNullOrEmpty(sql) ? "" : "\r\nSQL: " + sql) + (string.IsNullOrEmpty(extra) ? "" : "\r\n" + extra) + "\r\n", Encode.NoBom_UTF8);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}

namespace Utility.Other
{
    public static class JsShow
    {
        /// <summary>
        /// A script that alerts msg.
        /// </summary>
        public static string GetShow(string msg)
        {
            return GetRun("alert(" + HttpUtility.JavaScriptStringEncode(msg, true) + ");");
        }

        /// <summary>
        /// A script that runs js.
        /// </summary>
        public static string GetRun(string js)
        {
            return "<script type=\"text/javascript\">" + js + "</script>";
        }
    }
}

namespace Utility.File
{
}

namespace Utility.Common
{
}

namespace Utility.Security
{
}
