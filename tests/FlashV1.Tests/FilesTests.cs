/*
 * Tests file records through the admin pages: FlistADM.aspx adds and edits, FList.aspx searches,
 * pages, reads and deletes. Results are checked in k_FileData and on the public /DL/FList.aspx.
 * Categories use fixed ids with "insert or ignore", so seeding again on the same database does not
 * fail.
 */
using System.Linq;
using Xunit;

namespace FlashV1.Tests
{
    [Collection("site")]
    public class FilesTests
    {
        private readonly Site site;

        public FilesTests(Site site) => this.site = site;

        /// <summary>Adds a file through FlistADM.aspx?d=a and gives its id.</summary>
        private string Add(Client c, string kid, string name, params (string, string)[] more)
        {
            // Blank sid and ircmd are posted on purpose. The id is then looked up by name, so each
            // name used must be unique.
            c.Get("/Bask/FlistADM.aspx?d=a");
            c.Post("Button1", new[] { ("kid", kid), ("title", "标题" + name), ("name", name), ("sid", ""), ("ircmd", "") }.Concat(more).ToArray());
            Assert.Contains("添加完成", c.Page);
            return site.Sql($"select id from k_FileData where name='{name}';");
        }

        /// <summary>
        /// Posts the target of the first link with that text.
        /// </summary>
        private static void Click(Client c, string text) => c.Post(c.LinkTarget(text));

        [Fact]
        public void FlistADMAddsWithZeroSidAndIrcmdThenEdits()
        {
            site.Sql("insert or ignore into k_Category(id,name,odx) values(5101,'C1类别甲',0); insert or ignore into k_Type(id,kid,name) values(5201,5101,'C1类型');");
            var c = new Client(site);
            c.SignIn();
            string id = Add(c, "5101", "c1add", ("ubb$editor_textarea", "[b]说明[/b] it's"), ("url", "http://x/c1.zip"));
            // Blank sid and ircmd are stored as 0, and the apostrophe is stored as a backtick.
            Assert.Equal("5101|0|0|[b]说明[/b] it`s|http://x/c1.zip", site.Sql($"select kid,sid,ircmd,ubb,url from k_FileData where id={id};"));
            c.Get("/DL/FList.aspx?id=" + id);
            Assert.Contains("<b>说明</b> it`s", c.Page);

            c.Get("/Bask/FlistADM.aspx?id=" + id);
            Assert.Contains("<option selected=\"selected\" value=\"5101\">", c.Page);
            Assert.Contains("<option value=\"5201\">C1类型</option>", c.Page);
            // The edit page shows the backtick as an apostrophe again, HTML-encoded.
            Assert.Contains("[b]说明[/b] it&#39;s</textarea>", c.Page);
            c.Post("Button1", ("kid", "5101"), ("tid", "5201"), ("sid", "5201"), ("title", "C1改过"), ("ircmd", "3"), ("cre", "1"), ("ubb$editor_textarea", "[i]改过[/i]"));
            Assert.Contains("修改完成", c.Page);
            // cre was posted as 1 but stays 0, and name keeps its value because it was not posted.
            Assert.Equal("5201|C1改过|3|0|c1add|[i]改过[/i]", site.Sql($"select sid,title,ircmd,cre,name,ubb from k_FileData where id={id};"));
            c.Get("/DL/FList.aspx?id=" + id);
            Assert.Contains("<i>改过</i>", c.Page);
        }

        [Fact]
        public void FListQueriesPagesReadsAndDeletes()
        {
            site.Sql("insert or ignore into k_Category(id,name,odx) values(5102,'C1类别乙',0);");
            var c = new Client(site);
            c.SignIn();
            // Sixteen files named c1list01 to c1list16.
            for (int i = 1; i <= 16; i++) Add(c, "5102", $"c1list{i:00}");

            c.Get("/Bask/FList.aspx");
            Assert.Contains("<option value=\"0\">全部</option>", c.Page);
            // "c1list1" matches c1list10 to c1list16 as a substring; all seven fit on one page.
            c.Post("Button1", ("kid", "0"), ("name", "c1list1"));
            Assert.Contains("c1list10", c.Page);
            Assert.DoesNotContain("c1list09", c.Page);
            Assert.Contains("1/1", c.Page);
            // The whole category is listed newest first. Page 1 ends at c1list02, so 15 rows fit
            // on a page and c1list01 goes to page 2.
            c.Post("Button1", ("kid", "5102"), ("name", ""));
            Assert.Contains("c1list16", c.Page);
            Assert.Contains("c1list02", c.Page);
            Assert.DoesNotContain("c1list01", c.Page);
            Assert.Contains("1/2", c.Page);
            Assert.Contains("onclick=\"OnSub(2); return false;\">2</a>", c.Page);

            c.Post("none", ("kid", "5102"), ("linkHtml", "2")); // what OnSub(2) posts
            Assert.Contains("c1list01", c.Page);
            Assert.DoesNotContain("c1list02", c.Page);
            Assert.Contains("2/2", c.Page);

            string id = site.Sql("select id from k_FileData where name='c1list01';");
            // On page 2, c1list01 is the only row, so the first read link belongs to it.
            Click(c, "读取");
            Assert.Matches($"value=\"{id}\" name=\"id\"", c.Page);
            Assert.Contains("value=\"c1list01\" name=\"name\"", c.Page);

            Click(c, "删除");
            // Empty Sql output means the row is gone; 15 of the 16 remain.
            Assert.Equal("", site.Sql($"select id from k_FileData where id={id};"));
            Assert.Equal("15", site.Sql("select count(*) from k_FileData where kid=5102;"));
        }
    }
}
