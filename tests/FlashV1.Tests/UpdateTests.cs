/*
 * Checks the back office's update import end to end on a site of its own. One test signs in, asks
 * the service how many newer files there are, imports them one call at a time, and checks each
 * stored row and the home page order. The other hides the update socket and expects error answers
 * and an unchanged row count.
 */
using System.IO;
using Xunit;

namespace FlashV1.Tests
{
    /// <summary>
    /// The update import against the stand-in service (stubs/update/files.xml offers 9001..9003).
    /// "Newer" means above max(id) of k_FileData, so this class has a site of its own.
    /// </summary>
    public class UpdateTests : IClassFixture<Site>
    {
        /// <summary>
        /// Longer than 100 characters, so the stored pre of file 9001 shows the cut at 100.
        /// </summary>
        private const string Rest = "更新文件的介绍：这段文字写得比较长，为了超过一百个字符，所以还要继续往下写。这个文件讲的是一个小猫在花园里追蝴蝶的故事，画面明亮，节奏轻快，适合所有年龄的观众观看。结尾还有一个小小的彩蛋，请耐心看完。";
        private readonly Site site;

        public UpdateTests(Site site) => this.site = site;

        [Fact]
        public void UpdatesCountsThenImportsTheNewerFilesOneByOneUntilDone()
        {
            // without the back office's sign-in the service is not run
            var anon = new Client(site);
            anon.Get("/Bask/Service/Update.aspx");
            Assert.EndsWith("login.aspx", anon.Path);
            // Nothing above 9000 exists before the first import, so the counts below start at 3.
            Assert.Equal("0", site.Sql("select count(*) from k_FileData where id>9000"));
            var c = new Client(site);
            c.SignIn();
            string page = c.Get("/Bask/Updates.aspx");
            Assert.Contains("<span id=\"lbl_top\">", page);
            Assert.Contains("'Service/Update.aspx'", page);
            Assert.Equal("共有3条数据更新.", c.Get("/Bask/Service/Update.aspx?d=chk"));
            Assert.Equal("更新9001完成.", c.Get("/Bask/Service/Update.aspx"));
            Assert.Equal("更新9002完成.", c.Get("/Bask/Service/Update.aspx"));

            string help = "[b]第一个[/b]" + Rest;
            // pre is the first 100 characters of the raw help, the 10-character [b] prefix
            // included, while ubbhtml has the tag turned into <b> and line breaks into <br/>.
            AssertRow(9001, "更新文件一号", "更新,一号", help.Substring(0, 100),
                "【介绍】\r\n" + help + "\r\n【操作方法】\r\n点击开始，用方向键移动。",
                "【介绍】<br/><b>第一个</b>" + Rest + "<br/>【操作方法】<br/>点击开始，用方向键移动。", "2024-03-01 09:30:00");
            // the code turns ' into ` in the whole answer; a short help is the whole pre
            AssertRow(9002, "Tom`s 更新二号", "更新,二号", "短介绍 <二> & 完",
                "【介绍】\r\n短介绍 <二> & 完\r\n【操作方法】\r\n按空格跳跃。",
                "【介绍】<br/>短介绍 &lt;二&gt; &amp; 完<br/>【操作方法】<br/>按空格跳跃。", "2024-03-02 18:05:10");

            // With 9001 and 9002 stored, only 9003 is still newer, so the count drops to 1.
            Assert.Equal("共有1条数据更新.", c.Get("/Bask/Service/Update.aspx?d=chk"));
            Assert.Equal("更新9003完成.", c.Get("/Bask/Service/Update.aspx"));
            Assert.Equal("更新完毕", c.Get("/Bask/Service/Update.aspx"));
            Assert.Equal("共有0条数据更新.", c.Get("/Bask/Service/Update.aspx?d=chk"));
            page = c.Get("/");
            // The newer file must come first. The > 0 check also fails the test when it is absent,
            // and the page is given as the failure message.
            Assert.True(page.IndexOf("更新文件三号") < page.IndexOf("更新文件一号") && page.IndexOf("更新文件三号") > 0, page);
        }

        [Fact]
        public void AnUnreachableServiceAnswersTheErrorsAndImportsNothing()
        {
            // nginx finds no stand-in behind the update port while its socket is moved away
            string sock = site.Root + ".run/update.sock", rows = site.Sql("select count(*) from k_FileData");
            File.Move(sock, sock + ".off");
            try
            {
                var c = new Client(site);
                c.SignIn();
                Assert.Equal("检查更新数据失败.", c.Get("/Bask/Service/Update.aspx?d=chk"));
                Assert.Equal("更新错误", c.Get("/Bask/Service/Update.aspx"));
                Assert.Equal(rows, site.Sql("select count(*) from k_FileData"));
            }
            finally
            {
                // Restoring in finally keeps the socket in place for any test that runs afterwards
                // on this site.
                File.Move(sock + ".off", sock);
            }
        }

        private void AssertRow(int id, string title, string keys, string pre, string ubb, string ubbhtml, string atime)
        {
            string Col(string col) => site.Sql($"select {col} from k_FileData where id={id}");
            // Several columns are joined with '|' in SQL so one query checks them together; kid
            // must be 1.
            Assert.Equal(title + "|" + title + "|1|" + keys, Col("title||'|'||name||'|'||kid||'|'||keys"));
            Assert.Equal(pre, Col("pre"));
            Assert.Equal(ubb, Col("ubb"));
            Assert.Equal(ubbhtml, Col("ubbhtml"));
            // cre and ircmd are expected to be 0 for imported files.
            Assert.Equal($"http://files.example/{id}.swf|http://files.example/{id}.jpg|{atime}|0|0", Col("url||'|'||url1||'|'||atime||'|'||cre||'|'||ircmd"));
        }
    }
}
