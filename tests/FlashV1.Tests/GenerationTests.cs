/*
 * Tests static generation: ranking pages, the inc fragments, the index and text pages, and the
 * batch services CreClass and CreFlist. Those services do one unit per request and keep progress
 * in Site_Cre and the cre column. Files seeds a fresh category and files at the next free ids.
 * Static switches isstatic on for one block and always back off. Fetch uses a new anonymous
 * client, so generated files are read as any visitor would.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace FlashV1.Tests
{
    [Collection("site")]
    public class GenerationTests
    {
        private readonly Site site;

        public GenerationTests(Site site) => this.site = site;

        private Client Admin() { var c = new Client(site); c.SignIn(); return c; }
        private string Fetch(string path) => new Client(site).Get(path);
        /// <summary>
        /// Passes only if every part occurs; the page becomes the failure message.
        /// </summary>
        private static void Has(string page, params string[] parts) => Assert.True(parts.All(page.Contains), page);
        /// <summary>
        /// A file title as it appears between tags.
        /// </summary>
        private static string T(int id) => $">文件{id}<";
        private const string Cls = "/Bask/Service/CreClass.aspx", Fl = "/Bask/Service/CreFlist.ashx";

        // Clicks the newest row's link.
        private static string Click(Client c, string text) =>
            c.Post(c.LinkTarget(text, Regex.Matches(c.Page, "\\)\">" + text + "<").Count - 1));

        // A new category holding count new files, all marked generated.
        private (int Kid, int[] Ids) Files(string cname, int count)
        {
            // Next free ids are max + 1, or 1 on an empty table. For example, a max category id of
            // 41 gives kid 42.
            int kid = int.Parse(site.Sql("select ifnull(max(id),0)+1 from k_Category")), first = int.Parse(site.Sql("select ifnull(max(id),0)+1 from k_FileData"));
            var ids = Enumerable.Range(first, count).ToArray();
            // cre=1 marks each seeded file as already generated.
            site.Sql($"insert into k_Category(id,name) values({kid},'{cname}');"
                + string.Concat(ids.Select(i => $"insert into k_FileData(id,kid,title,name,pre,url,cre) values({i},{kid},'文件{i}','名{i}','简介{i}','http://x/{i}.zip',1);")));
            return (kid, ids);
        }

        private void Static(Action act)
        {
            site.Sql("update Site_Info set isstatic=1");
            try { act(); } finally { site.Sql("update Site_Info set isstatic=0"); }
        }

        [Fact]
        public void RankingIsAddedReadSavedGeneratedAndDeleted()
        {
            var (_, f) = Files("榜类", 2);
            var c = Admin();
            c.Get("/Bask/IRcmd.aspx");
            c.Post("Button1", ("title", "C2榜单"), ("keys", "榜词"), ("ids", $"{f[0]},{f[1]}"), ("filename", "c2rank.shtml"));
            string id = site.Sql("select id from k_IRCmd where filename='c2rank.shtml'");
            // A new ranking starts with cre 0.
            Assert.Equal("C2榜单|榜词|0", site.Sql($"select title,keys,cre from k_IRCmd where id={id}"));
            c.Get("/Bask/IRcmd.aspx");
            Has(Click(c, "修改"), $"value=\"{f[0]},{f[1]}\"");
            // cre is posted as 1 but stays 0.
            c.Post("Button2", ("title", "C2榜单改"), ("cre", "1"));
            Assert.Equal("C2榜单改|0", site.Sql($"select title,cre from k_IRCmd where id={id}"));
            Static(() =>
            {
                Has(Click(c, "生成"), "生成完成");
                // The ranking page must also carry the top fragment as the site currently serves
                // it.
                Has(Fetch("/IRCmd/list/c2rank.shtml"), "<title>C2榜单改 - 动漫下载</title>", "<meta name=\"Keywords\" content=\"榜词\"/>", T(f[0]), T(f[1]), Fetch("/inc/top.html").Trim());
                // The page is kept so that, after the delete, its generate link still points at
                // the deleted id.
                string stale = c.Page;
                Click(c, "删除");
                Assert.Equal("", site.Sql($"select id from k_IRCmd where id={id}"));
                // A page still listing the deleted ranking: its generate link reports the error.
                c.Page = stale;
                Has(Click(c, "生成"), "生成错误");
            });
        }

        [Fact]
        public void WebInfoFragmentsAreWrittenFromTheSettingsByIsstatic()
        {
            var (kid, _) = Files("C2头部类", 0);
            site.Sql($"insert into K_Links(id,title,url,ispic) values({kid + 90000},'C2友链','http://c2/',0);"
                + "update Site_Info set announce='C2公告', bian='C2备案', top='<p id=`c2top`>顶部</p>', tophtml='<p>静态顶部</p>';");
            var c = Admin();
            c.Get("/Bask/CreWebInfo.aspx");
            var texts = new[] { ("top", "<p id='c2top'>顶部</p>"), ("head", ">C2头部类<"), ("Search", "C2公告"), ("links", "<a href=\"http://c2/\">C2友链</a>"), ("foot", "C2备案") };
            // Buttons 1 to 5 write top, head, Search, links and foot in order, each reporting in a
            // label named from the lowercased name.
            for (int i = 0; i < 5; i++)
            {
                c.Post("Button" + (i + 1));
                Has(c.Page, $"lbl_{texts[i].Item1.ToLower()}\">生成完成<");
                Has(Fetch($"/inc/{texts[i].Item1}.html"), texts[i].Item2);
            }
            // In static mode, Button1 writes tophtml into top.html instead of top.
            Static(() => c.Post("Button1"));
            Assert.Equal("<p>静态顶部</p>", Fetch("/inc/top.html"));
        }

        [Fact]
        public void HotkeyFragmentsListTheFilesOfEachIrcmd()
        {
            var (_, f) = Files("热类", 5);
            // ircmd by position: f[0] and f[1] get 1, f[2] gets 2, f[3] gets 3, and f[4] gets 6.
            site.Sql($"update k_FileData set ircmd=case id-{f[0]} when 0 then 1 when 1 then 1 when 2 then 2 when 3 then 3 else 6 end where id>={f[0]}; update k_hotKeys set keys='<b>C2热搜</b>';");
            var c = Admin();
            c.Get("/Bask/CreHotkeys.aspx");
            var names = new[] { "hotkeys", "recmd", "hot", "hot1" };
            for (int i = 0; i < 4; i++)
                Has(c.Post("Button" + (i + 1)), $"lbl_{names[i]}\">生成完成<");
            Assert.Equal("<b>C2热搜</b>", Fetch("/inc/hotkeys.html"));
            string recmd = Fetch("/inc/recmd.html"), hot = Fetch("/inc/hot.html"), hot1 = Fetch("/inc/hot1.html");
            Has(recmd, T(f[0]), T(f[1]));
            Has(hot, T(f[2]));
            Has(hot1, T(f[3]), T(f[4]));
            // Cross-checks that no file leaks into another fragment's list.
            Assert.False(recmd.Contains(T(f[2])) || hot.Contains(T(f[0])) || hot1.Contains(T(f[2])));
        }

        [Fact]
        public void IndexUpdateAndTextPagesAreWritten()
        {
            var (_, f) = Files("首页类", 2);
            site.Sql("update Site_Info set aboutus='[b]C2关于[/b]', law='C2法律';");
            var c = Admin();
            c.Get("/Bask/CreIndex.aspx");
            Has(c.Post("Button1"), "lbl_index\">生成完成<");
            string index = Fetch("/index.shtml");
            Has(index, "<title>动漫下载站</title>", T(f[0]), Fetch("/inc/top.html").Trim());
            // f[1], the newer file, must come first.
            Assert.True(index.IndexOf(T(f[1])) < index.IndexOf(T(f[0])), index);
            // The date meta is on the 24-hour clock, as the other generators write it.
            var date = DateTime.Parse(Regex.Match(index, "name=\"date\" content=\"([^\"]*)\"").Groups[1].Value);
            // The date must be within two minutes of now; a 12-hour time parsed as morning would
            // fail in the afternoon.
            Assert.True(Math.Abs((DateTime.Now - date).TotalMinutes) < 2, date.ToString("o"));
            Static(() => Has(c.Post("Button2"), "lbl_update\">生成完成<"));
            Has(Fetch("/IRCmd/list/update.shtml"), "<title>每日更新 - 动漫下载</title>", T(f[1]));
            Has(c.Post("Button3"), "lbl_about\">生成完成<");
            string about = Fetch("/IRCmd/list/aboutus.shtml");
            Has(about, "<b>C2关于</b>", "<title>关于我们 - 动漫下载</title>", Fetch("/inc/foot.html").Trim());
            Assert.DoesNotContain("WriteFile", about);
            Has(Fetch("/IRCmd/list/law.shtml"), "C2法律", "<title>法律声明 - 动漫下载</title>");
            // The remaining text pages must exist with a title.
            foreach (string name in "contactus mapp adv".Split())
                Has(Fetch($"/IRCmd/list/{name}.shtml"), "<title>");
        }

        [Fact]
        public void CreClassWritesOnePageARequestThenMovesOnAndFinishes()
        {
            var (k1, f) = Files("末类甲", 2);
            var (k2, g) = Files("末类乙", 2);
            // Progress starts at category k1, page 0. Each request writes one page, so k1, then k2
            // (the highest id), and then the service reports completion.
            site.Sql($"update Site_Cre set kid={k1}, kpage=0;");
            var c = Admin();
            Assert.Equal($"生成类别{k1}，第1页完成.", c.Get(Cls));
            Assert.Equal($"生成类别{k2}，第1页完成.", c.Get(Cls));
            Assert.Equal("生成完成", c.Get(Cls));
            string page = Fetch($"/dl/class_{k2}_1.shtml");
            Has(page, "<title>末类乙 第1页 - 动漫下载</title>", T(g[0]), T(g[1]), "共1页");
            Assert.DoesNotContain(T(f[0]), page);
            // ?d=new starts over from the first category.
            Assert.NotEqual("生成完成", c.Get(Cls + "?d=new"));
            // After ?d=new, progress points at a category below k1.
            Assert.True(int.Parse(site.Sql("select kid from Site_Cre")) < k1);
        }

        [Fact]
        public void CreFlistMarksTheNewestFileDoneAndCountsTheRest()
        {
            var (kid, f) = Files("文件页类", 2);
            var c = Admin();
            c.Get("/Bask/FlistADM.aspx?d=a");
            c.Post("Button1", ("kid", kid.ToString()), ("title", "C2新文件"), ("name", "新名"), ("pre", "新简介"), ("url", "http://x/1.zip|http://x/2.zip"));
            string n = site.Sql("select max(id) from k_FileData where title='C2新文件'");
            // f[1]'s category is missing: it is marked 2 and counted, and the next request goes on.
            site.Sql($"update k_FileData set cre=1; update k_FileData set cre=0 where id>={f[0]}; update k_FileData set kid=-1 where id={f[1]};");
            // Files are done newest first: n, then f[1], then f[0]. The remaining count falls by
            // one each time, error or not.
            Assert.Equal($"生成{n}页完成.还剩余2条", c.Get(Fl));
            Assert.Equal($"生成{f[1]}页错误.还剩余1条", c.Get(Fl));
            Assert.Equal($"生成{f[0]}页完成.还剩余0条", c.Get(Fl));
            // Newest first: n is 1, f[1] is 2 (the error mark), f[0] is 1.
            Assert.Equal("1|2|1", site.Sql($"select group_concat(cre,'|') from (select cre from k_FileData where id>={f[0]} order by id desc)"));
            Has(Fetch($"/dl/list/f_{n}.shtml"), "<title>C2新文件 - 文件页类 - 动漫下载</title>", "新简介", "旋风下载(2)", $"/dl/class_{kid}_1.shtml");
            Assert.Equal("生成完成", c.Get(Fl));
            // ?d=new marks every file for generation again; the first request does one, so the
            // count is all rows minus 1.
            Assert.EndsWith($"还剩余{int.Parse(site.Sql("select count(*) from k_FileData")) - 1}条", c.Get(Fl + "?d=new"));
        }

        [Fact]
        public void BatchPagesDriveTheirServiceAfterSignIn()
        {
            var anon = new Client(site);
            anon.Get("/Bask/CreGetCls.aspx");
            Assert.EndsWith("/Bask/login.aspx", anon.Path);
            // the services themselves run for the back office's sign-in only
            site.Sql("insert into k_FileData(id,kid,title,name,cre) select ifnull(max(id),0)+1,0,'匿名文件','匿名',1 from k_FileData; update Site_Cre set kid=-5, kpage=3;");
            string state = site.Sql("select group_concat(cre) from k_FileData; select kid||'|'||kpage from Site_Cre;");
            foreach (string service in new[] { Cls, Fl, Cls + "?d=new", Fl + "?d=new" })
            {
                anon.Get(service);
                Assert.EndsWith("login.aspx", anon.Path);
            }
            Assert.Equal(state, site.Sql("select group_concat(cre) from k_FileData; select kid||'|'||kpage from Site_Cre;"));
            var c = Admin();
            // Each batch page carries its label, the service url it calls, and the completion
            // text.
            foreach (var (page, service) in new[] { ("CreGetCls.aspx", "Service/CreClass.aspx"), ("CreFlist.aspx", "Service/CreFlist.ashx") })
                Has(c.Get("/Bask/" + page), "<span id=\"lbl_top\"></span>", $"'{service}'", "生成完成");
        }
    }
}
