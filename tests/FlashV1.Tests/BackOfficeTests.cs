/*
 * Tests the back office under /Bask: the sign-in gate, login checks and IP lockout, accounts,
 * settings pages, categories with their types and files, and links. Submit scrapes the form values
 * already on c.Page so each post looks like a browser's, and Click finds a row's postback target
 * by the row text. Tests that change shared rows restore them in finally blocks, because the
 * "site" collection shares one database.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace FlashV1.Tests
{
    [Collection("site")]
    public class BackOfficeTests
    {
        private readonly Site site;
        /// <summary>
        /// Admin pages that must redirect to login when signed out, and that the console must link
        /// to.
        /// </summary>
        private static readonly string[] Pages = "UAdmin.aspx WebInfo.2.aspx WebInfo2.aspx WebInfo.aspx WebInfo11.aspx WebHotKeys.aspx HotKeys.aspx category.2.aspx category.aspx weblinks.aspx".Split(' ');

        public BackOfficeTests(Site site) => this.site = site;

        /// <summary>
        /// Signs in, expects the redirect script to the console, then opens the page.
        /// </summary>
        private Client Admin(string page)
        {
            var c = new Client(site);
            Assert.Contains("location.href='Console.html'", c.SignIn());
            c.Get("/Bask/" + page);
            return c;
        }

        // Posts the form as a browser does, fields on top; a null value leaves a field out.
        private static string Submit(Client c, string button, params (string Name, string Value)[] fields)
        {
            var form = new[] { "<input type=\"text\" value=\"(?<v>[^\"]*)\" name=\"(?<n>[^\"]*)\"", "<textarea[^>]*name=\"(?<n>[^\"]*)\"[^>]*>\r?\n?(?<v>[^<]*)<",
                "type=\"checkbox\" name=\"(?<n>[^\"]*)\" (?<v>checked)", "<select name=\"(?<n>[^\"]*)\"(?:(?!</select>).)*?selected=\"selected\" value=\"(?<v>[^\"]*)\"" }
                .SelectMany(r => Regex.Matches(c.Page, r, RegexOptions.Singleline)).Select(m => (Name: m.Groups["n"].Value, Value: WebUtility.HtmlDecode(m.Groups["v"].Value)))
                .Where(f => !fields.Any(g => g.Name == f.Name)).Concat(fields).Where(f => f.Value != null).ToArray();
            return c.Post(button, form);
        }

        /// <summary>
        /// Cuts the page at the first cell holding text, then takes the first argument of the next
        /// link labelled link. The argument sits between HTML-encoded quotes, as in ('target','').
        /// It is posted with a leading "$". If the text is absent, IndexOf gives -1 and Substring
        /// throws.
        /// </summary>
        private static string Click(Client c, string text, string link) =>
            Submit(c, "$" + Regex.Match(c.Page.Substring(c.Page.IndexOf("<td>" + text + "</td>")), "&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + link + "<").Groups[1].Value);

        [Fact]
        public void PagesNeedSignInWhichChecksEachFieldCountsTheLoginAndOpensTheConsole()
        {
            var c = new Client(site);
            foreach (string page in Pages.Append("Default.aspx"))
            {
                // Each page, signed out, lands on the login page, which shows the GetCode.aspx
                // image.
                Assert.Contains("/GetCode.aspx", c.Get("/Bask/" + page));
                Assert.Equal("/Bask/login.aspx", c.Path);
            }
            Assert.Contains("请输入用户名！", c.Post("Button1", ("uname", ""), ("pwd", "admin"), ("code", "1")));
            Assert.Contains("请输入密码！", c.Post("Button1", ("uname", "admin"), ("pwd", ""), ("code", "1")));
            Assert.Contains("验证码错误！", c.Post("Button1", ("uname", "admin"), ("pwd", "admin"), ("code", "x")));
            // The admin's login counter is read before signing in; a successful sign-in must raise
            // it by exactly one.
            string count = "select lgtimes from Nav_Account where username='admin'", before = site.Sql(count);
            Assert.Contains("location.href='Console.html'", c.SignIn());
            Assert.Equal(int.Parse(before) + 1, int.Parse(site.Sql(count)));
            c.Get("/Bask/Default.aspx");
            Assert.Equal("/Bask/Console.html", c.Path);
            foreach (string page in Pages.Concat("FList.aspx FlistADM.aspx?d=a IRcmd.aspx CreWebInfo.aspx CreHotkeys.aspx CreIndex.aspx CreGetCls.aspx CreFlist.aspx Updates.aspx".Split(' ')))
                Assert.Contains("href=\"" + page + "\"", c.Page);
        }

        [Fact]
        public void WrongPasswordsCountAgainstTheIpUntilItIsLocked()
        {
            // The table is emptied before and after, so this lockout cannot block sign-ins in
            // other tests.
            site.Sql("delete from Sys_Ip_Error");
            try
            {
                var c = new Client(site);
                for (int i = 0; i < 5; i++) Assert.Contains("账户或者密码错误！", c.SignIn("admin", "wrong"));
                Assert.Equal("5", site.Sql("select Errcount from Sys_Ip_Error where ip='127.0.0.1'"));
                Assert.Contains("此IP已锁定，请等待一天！", c.SignIn());
            }
            finally { site.Sql("delete from Sys_Ip_Error"); }
        }

        [Fact]
        public void AccountsAreAddedReadSavedAndDeletedButNeverTheLast()
        {
            var c = Admin("UAdmin.aspx");
            Submit(c, "Button1", ("id", ""), ("username", "boU1"), ("password", "p1"));
            Submit(c, "Button1", ("id", ""), ("username", "boU2"), ("password", "p2"));
            Assert.Contains("value=\"p1\"", Click(c, "boU1", "修改"));
            Submit(c, "Button2", ("password", "p3"));
            Assert.Equal("p3", site.Sql("select password from Nav_Account where username='boU1'"));
            Click(c, "boU1", "删除");
            Click(c, "boU2", "删除");
            Assert.Equal("0", site.Sql("select count(*) from Nav_Account where username like 'boU_'"));
            // Copies every other account into bo_bak and deletes them, leaving admin as the only
            // row. The finally block puts them back and drops the copy.
            site.Sql("create table bo_bak as select * from Nav_Account where username<>'admin'; delete from Nav_Account where username<>'admin';");
            try
            {
                c.Get("/Bask/UAdmin.aspx");
                Assert.Contains("最后一个管理员了，不允许删除！", Click(c, "admin", "删除"));
                Assert.Equal("1", site.Sql("select count(*) from Nav_Account"));
            }
            finally { site.Sql("insert into Nav_Account select * from bo_bak; drop table bo_bak;"); }
        }

        [Theory]
        [InlineData("WebInfo.2.aspx", "title")]
        [InlineData("WebInfo2.aspx", "aboutus")]
        [InlineData("WebInfo.aspx", "foot")]
        [InlineData("WebInfo11.aspx", "foothtml")]
        [InlineData("WebHotKeys.aspx", "keys")]
        [InlineData("HotKeys.aspx", "keyshtml")]
        public void SettingsPagesReadAndSaveTheirRow(string page, string column)
        {
            // Pages named with "Keys" edit row id=1 of k_hotKeys; the others edit the Site_Info
            // row where forum='kling'. For example, HotKeys.aspx maps to k_hotKeys.keyshtml.
            string table = page.Contains("Keys") ? "k_hotKeys" : "Site_Info", where = page.Contains("Keys") ? " where id=1" : " where forum='kling'", row = "select * from " + table + where;
            string before = site.Sql("select " + column + " from " + table + where), saved = "<b>saved " + page + "</b>";
            try
            {
                site.Sql("update " + table + " set " + column + "='read-me'" + where);
                string others = site.Sql(row);
                var c = Admin(page);
                // The value may show in an input's value attribute or as a textarea body.
                Assert.Matches("(value=\"|>\r?\n)read-me[\"<]", c.Page);
                Assert.Contains("修改完成.", Submit(c, "Button1", (column, saved)));
                Assert.Equal(others.Replace("read-me", saved), site.Sql(row));
            }
            finally { site.Sql("update " + table + " set " + column + "='" + before.Replace("'", "''") + "'" + where); }
        }

        [Fact]
        public void CategoriesAndTheirTypesAreAddedReadSavedAndDeletedWithTheirFiles()
        {
            try
            {
                var c = Admin("category.2.aspx");
                Submit(c, "Button1", ("id", ""), ("name", "boC1"), ("odx", "3"));
                // boC1 (odx 3) must be listed before boC2 (odx 2).
                Assert.Matches("<td>boC1</td>[\\s\\S]*<td>boC2</td>", Submit(c, "Button1", ("id", ""), ("name", "boC2"), ("odx", "2")));
                Assert.Contains("value=\"boC2\"", Click(c, "boC2", "修改"));
                Submit(c, "Button2", ("name", "boC3"));
                // Sorting by name gives boC1 first and boC3 (boC2 renamed) second.
                string[] k = site.Sql("select id from k_Category where name in ('boC1','boC3') order by name").Split('\n');
                string k1 = k[0], k3 = k[1];
                var t = Admin("category.aspx");
                Submit(t, "Button1", ("kid", k1), ("id", ""), ("name", "boT1"), ("odx", "1"));
                Submit(t, "Button1", ("kid", k1), ("id", ""), ("name", "boT2"), ("odx", "2"));
                Assert.Equal($"{k1}|boT2\n{k1}|boT1", site.Sql("select kid,name from k_Type where name like 'boT_' order by odx desc"));
                Assert.Contains("value=\"boT1\"", Click(t, "boT1", "修改"));
                Submit(t, "Button2", ("des", "des2"));
                Assert.Equal("des2", site.Sql("select des from k_Type where name='boT1'"));
                // Button3 lists the types of the posted category; k3 has none.
                Assert.DoesNotContain("<td>boT", Submit(t, "Button3", ("kid", k3)));
                Submit(t, "Button3", ("kid", k1));
                // Three files: one in k3, one in k1 with no type, and one under type boT1.
                site.Sql($"insert into k_FileData(id,kid,sid,title) values(9701,{k3},0,'f'),(9702,{k1},0,'f'),(9703,{k1},(select id from k_Type where name='boT1'),'f');");
                Assert.Matches("^(?![\\s\\S]*<td>boT1</td>)[\\s\\S]*<td>boT2</td>", Click(t, "boT1", "删除"));
                Assert.Equal("9701,9702", site.Sql("select group_concat(id) from k_FileData where id>9700 and id<9704"));
                // Deleting category boC3 also removes its file 9701, leaving only 9702.
                Assert.DoesNotContain("<td>boC3</td>", Click(c, "boC3", "删除"));
                Assert.Equal("9702", site.Sql("select group_concat(id) from k_FileData where id>9700 and id<9704"));
            }
            finally { site.Sql("delete from k_Type where name like 'boT_'; delete from k_FileData where kid in (select id from k_Category where name like 'boC_'); delete from k_Category where name like 'boC_';"); }
        }

        [Fact]
        public void LinksAreKeptAndWrittenToTheLinksFragmentByKind()
        {
            var c = Admin("weblinks.aspx");
            // One picture link and one text link; ispic null leaves the box unchecked.
            Submit(c, "Button1", ("id", ""), ("title", "boL1"), ("url", "http://p.example/"), ("pic", "/p.gif"), ("ispic", "on"));
            Submit(c, "Button1", ("id", ""), ("title", "boL2"), ("url", "http://t.example/"), ("ispic", null));
            Assert.Contains("value=\"http://t.example/\"", Click(c, "boL2", "修改"));
            Submit(c, "Button2", ("title", "boL3"));
            // Button3 writes inc/links.html, where the picture link comes before the <br/> and the
            // text link after it.
            Assert.Contains("生成links.inc完成.", Submit(c, "Button3"));
            Assert.Matches("<a href=\"http://p.example/\"><img src=\"/p.gif\" alt=\"boL1\"/></a>.*<br/>.*<a href=\"http://t.example/\">boL3</a>",
                File.ReadAllText(Path.Combine(site.Root, "inc", "links.html")));
            Click(c, "boL1", "删除");
            Assert.DoesNotContain("<td>boL", Click(c, "boL3", "删除"));
        }
    }
}
