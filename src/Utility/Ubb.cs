using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Utility.UBB
{
    public static class Ubb
    {
        /// <summary>
        /// UBB to HTML: the text is escaped, then [b], [i], [u], [url], [url=..] and [img] become
        /// tags and line breaks become &lt;br/&gt;.
        /// </summary>
        public static string Decode(string ubb)
        {
            string html = HttpUtility.HtmlEncode(ubb ?? "");
            RegexOptions o = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            html = Regex.Replace(html, @"\[(b|i|u)\](.*?)\[/\1\]", "<$1>$2</$1>", o);
            html = Regex.Replace(html, @"\[url\](.*?)\[/url\]", "<a href=\"$1\" target=\"_blank\">$1</a>", o);
            html = Regex.Replace(html, @"\[url=([^\]]*)\](.*?)\[/url\]", "<a href=\"$1\" target=\"_blank\">$2</a>", o);
            html = Regex.Replace(html, @"\[img\](.*?)\[/img\]", "<img src=\"$1\" alt=\"\"/>", o);
            return html.Replace("\r\n", "<br/>").Replace("\n", "<br/>");
        }

        /// <summary>
        /// Thunder's link: thunder:// and the base64 of "AA" + url + "ZZ".
        /// </summary>
        public static string ThunderEncode(string url)
        {
            return "thunder://" + Base64("AA" + url + "ZZ");
        }

        /// <summary>
        /// FlashGet's link: Flashget:// and the base64 of url between two [FLASHGET] marks.
        /// </summary>
        public static string FlashgetEncode(string url)
        {
            return "Flashget://" + Base64("[FLASHGET]" + url + "[FLASHGET]");
        }

        /// <summary>
        /// QQ download's link: qqdl:// and the base64 of url.
        /// </summary>
        public static string QQdlEncode(string url)
        {
            return "qqdl://" + Base64(url);
        }

        private static string Base64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}

namespace Utility.Encryption
{
    public static class Encryption
    {
        /// <summary>
        /// The hex digest of text in the named hash ("md5" or "sha1"), upper case.
        /// </summary>
        public static string HashPassword(string text, string format)
        {
            using (System.Security.Cryptography.HashAlgorithm hash = format.Equals("sha1", StringComparison.OrdinalIgnoreCase)
                ? (System.Security.Cryptography.HashAlgorithm)System.Security.Cryptography.SHA1.Create()
                : System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToString(hash.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }
    }
}

namespace Utility.Other.Files
{
    public enum ConfigType
    {
        AppSettings
    }

    /// <summary>
    /// Edits the site's web.config through the configuration API. Mono restarts the application at once
    /// when web.config is written as a plain file, aborting the request that wrote it; a save through
    /// the API doesn't restart it, so the running application is handed the new values too.
    /// </summary>
    public class ConfigOperator
    {
        private readonly System.Configuration.Configuration file = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");
        private readonly System.Configuration.Configuration running = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(HttpRuntime.AppDomainAppVirtualPath);

        public ConfigOperator(ConfigType type)
        {
        }

        /// <summary>
        /// Sets the connection string called name, adding it when missing.
        /// </summary>
        public void SetConnectionString(string name, string value)
        {
            SetConnectionString(file, name, value);
        }

        public void Save()
        {
            file.Save();
            foreach (System.Configuration.ConnectionStringSettings s in file.ConnectionStrings.ConnectionStrings)
                SetConnectionString(running, s.Name, s.ConnectionString);
        }

        private static void SetConnectionString(System.Configuration.Configuration config, string name, string value)
        {
            System.Configuration.ConnectionStringSettings add = config.ConnectionStrings.ConnectionStrings[name];
            if (add == null)
                config.ConnectionStrings.ConnectionStrings.Add(new System.Configuration.ConnectionStringSettings(name, value));
            else if (add.ConnectionString != value)
                add.ConnectionString = value;
        }
    }
}
