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
