/*
 * Checks the public pages of one shared Site over HTTP: a category listing with paging and two
 * sort orders, the category fallback, a file's download page, a ranking page, the captcha image
 * and the root-path page. Tests that need data call Seed, which writes category 7300 and its 25
 * files straight into the database. Each page's file links are then read back with Files and
 * compared as ordered lists.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace FlashV1.Tests
{
    [Collection("site")]
    public class PublicPagesTests
    {
        private readonly Site site;

        public PublicPagesTests(Site site) => this.site = site;

        /// <summary>Category 7300 with 25 files cf7301..cf7325, downloads (see) in another order than ids.</summary>
        private void Seed()
        {
            // sqlite3's trimmed output is "1" once the category exists, so every test may call
            // Seed but the shared database is filled only the first time.
            if (site.Sql("select count(*) from k_Category where id=7300") == "1") return;
            // Because 7 and 25 share no factor, see = i*7 % 25 gives each of the 25 files a
            // different count from 0 to 24, so the download order has no ties; e.g. i=3 gives 21.
            // url holds two addresses joined by '|'.
            site.Sql("insert into k_Category(id,name,keys,des) values(7300,'公开分类','公开,分类','公开分类说明');"
                + string.Concat(Enumerable.Range(1, 25).Select(i => $"insert into k_FileData(id,kid,title,name,pre,see,url,url1,ubbhtml) values({7300 + i},7300,'cf{7300 + i}','n{7300 + i}','简介{i}',{i * 7 % 25},'http://a/{i}.zip|http://b/{i}.zip','/pic/{i}.jpg','<b>正文{i}</b>');")));
        }

        /// <summary>
        /// Takes the text of each link that reads cf plus digits, in page order.
        /// </summary>
        private static string[] Files(string page) => Regex.Matches(page, @">(cf\d+)</a>").Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public void CategoryPageListsTwentyAPageWithPageLinksAndSorts()
        {
            Seed();
            var client = new Client(site);
            string page = client.Get("/DL/getcls.aspx?id=7300");
            Assert.Contains("公开分类 第1页 按更新排序 - 动漫下载", page);
            Assert.Contains("<meta name=\"Keywords\" content=\"公开,分类\"/>", page);
            // Page 1 holds 20 of the 25 files, highest id first: cf7325 down to cf7306, which
            // leaves cf7305..cf7301 for page 2.
            Assert.Equal(Enumerable.Range(6, 20).Reverse().Select(i => "cf" + (7300 + i)), Files(page));
            Assert.EndsWith("</html>", page.Trim());
            string next = Regex.Match(page, "<a href=\"(getcls\\.aspx\\?id=7300&d=0&p=2)\" title=\"第2页\">2</a>").Groups[1].Value;
            Assert.NotEmpty(next);

            page = client.Get("/DL/" + next);
            Assert.Contains("公开分类 第2页 按更新排序", page);
            Assert.Contains("第2页/共2页", page);
            Assert.Equal(new[] { "cf7305", "cf7304", "cf7303", "cf7302", "cf7301" }, Files(page));

            // By downloads: see = i*7 % 25 puts cf7307 (24) first and cf7325 (0) last, on page 2.
            page = client.Get("/DL/getcls.aspx?id=7300&d=1");
            Assert.Contains("按下载排序", page);
            Assert.Equal(new[] { "cf7307", "cf7314", "cf7321" }, Files(page).Take(3));
            Assert.Equal("cf7325", Files(client.Get("/DL/getcls.aspx?id=7300&d=1&p=2")).Last());
        }

        [Fact]
        public void CategoryFallsBackToFourWhenTheIdIsMissingOrNotANumber()
        {
            // insert or ignore keeps any name category 4 already has, so the expected name is read
            // back rather than assumed.
            site.Sql("insert or ignore into k_Category(id,name) values(4,'第四分类');");
            string name = site.Sql("select name from k_Category where id=4");
            var client = new Client(site);
            Assert.Contains(name + " 第1页", client.Get("/DL/getcls.aspx?id=abc"));
            Assert.Contains(name + " 第1页", client.Get("/DL/getcls.aspx"));
        }

        [Fact]
        public void DownloadPageShowsTheFileAndItsLinksAndAnUnknownIdShowsNoFile()
        {
            Seed();
            var client = new Client(site);
            string page = client.Get("/DL/FList.aspx?id=7303");
            Assert.Contains("cf7303 - 公开分类 - 动漫下载", page);
            Assert.Contains("<a href=\"getcls.aspx?id=7300\">公开分类</a>", page);
            Assert.Contains("<img src=\"/pic/3.jpg\"", page);
            Assert.Contains("<b>正文3</b>", page);
            // Both counts are 2, the number of '|'-separated addresses seeded in url for this
            // file.
            Assert.Contains("迅雷下载(2)", page);
            Assert.Contains("旋风下载(2)", page);

            // An id with no row still gives a whole page with status 200 and its footer, only
            // without the download block.
            page = client.Get("/DL/FList.aspx?id=99999999");
            Assert.Equal(200, (int)client.Response.StatusCode);
            Assert.DoesNotContain("【迅雷下载】", page);
            Assert.Contains("id=\"foot\"", page);
        }

        [Fact]
        public void RankingPageListsItsFiles()
        {
            Seed();
            // insert or replace lets the row be written on every run; ids lists the files the page
            // is expected to show, in that order.
            site.Sql("insert or replace into k_IRCmd(id,title,keys,des,ids,filename) values(7300,'公开排行','排行','每周最热','7301,7302','r7300.shtml');");
            string page = new Client(site).Get("/IRCmd/Rcmd.aspx?id=7300");
            Assert.Contains("公开排行 - 动漫下载", page);
            Assert.Contains("<meta name=\"Description\" content=\"每周最热\"/>", page);
            Assert.Equal(new[] { "cf7301", "cf7302" }, Files(page));
        }

        [Fact]
        public void CaptchaIsAJpegThatSignInAccepts()
        {
            var client = new Client(site);
            byte[] image = client.GetBytes("/GetCode.aspx");
            Assert.Equal("image/jpeg", client.Response.Content.Headers.ContentType.MediaType.ToLowerInvariant());
            // A JPEG begins with the bytes FF D8; the length check rules out an empty or error
            // body.
            Assert.True(image.Length > 100 && image[0] == 0xFF && image[1] == 0xD8);
            // SignIn's digit guessing only gets through if a code for this session is accepted, so
            // reaching the console redirect shows the captcha and sign-in work together.
            Assert.Contains("location.href='Console.html'", client.SignIn());
        }

        [Fact]
        public void PathPagePrintsTheSiteRoot()
        {
            Assert.Contains("网站的根目录是： " + site.Root, new Client(site).Get("/GetPath.aspx"));
        }
    }
}
