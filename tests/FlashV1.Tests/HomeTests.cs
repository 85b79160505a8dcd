/*
 * Checks that the home page carries the site title and keywords and lists seeded files newest
 * first.
 */
using Xunit;

namespace FlashV1.Tests
{
    [Collection("site")]
    public class HomeTests
    {
        private readonly Site site;

        public HomeTests(Site site) => this.site = site;

        [Fact]
        public void HomeShowsTheTitleAndTheNewestFiles()
        {
            site.Sql("insert into k_FileData(id,kid,title,name,pre) values(901,1,'首页文件甲','a','甲的简介'),(902,1,'首页文件乙','b','乙的简介');");
            string page = new Client(site).Get("/");
            // Line endings are normalised to \r\n, so the title check holds whichever newlines the
            // page uses.
            Assert.Contains("<title>\r\n\t动漫下载站\r\n</title>", page.Replace("\n", "\r\n").Replace("\r\r", "\r"));
            Assert.Contains("<meta name=\"Keywords\" content=\"动漫,下载\"/>", page);
            // 902 is listed before 901, and 901 must be present at all.
            Assert.True(page.IndexOf("首页文件乙") < page.IndexOf("首页文件甲") && page.IndexOf("首页文件甲") > 0, page);
        }
    }
}
