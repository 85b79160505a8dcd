using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Text.RegularExpressions;

namespace Utility
{
    /// <summary>
    /// Turns the repeaters of a page template into static HTML for the generators.
    /// </summary>
    public static class MatchRepeaterOle
    {
        private static readonly Regex EvalTag = new Regex(@"<%#\s*Eval\(""(\w+)""\)\s*%>");

        /// <summary>
        /// For each key of dic, the block &lt;asp:Repeater ID="key" ...&gt;...&lt;/asp:Repeater&gt;
        /// is replaced by its item template once for each row of dic[key]'s query, every
        /// &lt;%# Eval("column") %&gt; taking that row's value.
        /// </summary>
        public static string GetMatchPage(OleDbConnection conn, string page, Dictionary<string, string> dic)
        {
            foreach (KeyValuePair<string, string> item in dic)
            {
                Regex block = new Regex("<asp:Repeater[^>]*\\bID=\"" + Regex.Escape(item.Key) + "\"[^>]*>(.*?)</asp:Repeater>",
                    RegexOptions.Singleline | RegexOptions.IgnoreCase);
                Match m = block.Match(page);
                if (!m.Success)
                {
                    continue;
                }
                Match tpl = Regex.Match(m.Groups[1].Value, "<ItemTemplate>(.*?)</ItemTemplate>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                string template = tpl.Success ? tpl.Groups[1].Value : m.Groups[1].Value;
                StringBuilder sb = new StringBuilder();
                foreach (DataRow row in OleHelper.ExecuteDataTable(conn, CommandType.Text, item.Value).Rows)
                {
                    sb.Append(EvalTag.Replace(template, e => row.Table.Columns.Contains(e.Groups[1].Value) ? row[e.Groups[1].Value].ToString() : ""));
                }
                page = page.Substring(0, m.Index) + sb + page.Substring(m.Index + m.Length);
            }
            return page;
        }
    }
}
