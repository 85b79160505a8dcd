/*
 * Runs the installer on its own Site fixture, outside the shared collection, because step3
 * rewrites web.config. The first test copies the database to setup.mdb and walks the pages in
 * order. It then checks that a finished install locks steps 3 and 4, and that the running site
 * switched databases at once. The second test removes a required folder and checks that step2 does
 * not offer step3.
 */
using System.IO;
using Xunit;

namespace FlashV1.Tests
{
    /// <summary>The installer, on a site of its own: step3 rewrites web.config.</summary>
    public class InstallerTests : IClassFixture<Site>
    {
        private readonly Site site;

        public InstallerTests(Site site) => this.site = site;

        [Fact]
        public void InstallingThroughThePagesSetsTheAdminAccount()
        {
            File.Copy(Path.Combine(site.Root, "App_Data", "flash.mdb"), Path.Combine(site.Root, "App_Data", "setup.mdb"));
            var admin = new Client(site);
            Assert.Contains("Console.html", admin.SignIn());

            var c = new Client(site);
            Assert.Contains("href=\"step2.aspx\"", c.Get("/Install/Index.aspx"));
            string step2 = c.Get("/Install/step2.aspx");
            // Split gives one more piece than there are matches, so this counts three OK checks.
            Assert.Equal(3, step2.Split("<a>OK</a>").Length - 1);
            Assert.Contains("href=\"step3.aspx\"", step2);
            Assert.StartsWith("示例工作室", File.ReadAllText(Path.Combine(site.Root, "readme.txt")));

            c.Get("/Install/step3.aspx");
            // A missing database fails to connect and stays on step3.
            Assert.Contains("alert(\"数据库连接失败.\")", c.Post("Button1", ("txt_name", "/App_Data/none.mdb")));
            Assert.EndsWith("/Install/step3.aspx", c.Path);

            c.Post("Button1", ("txt_name", "/App_Data/setup.mdb"));
            Assert.EndsWith("/Install/step4.aspx", c.Path);
            // web.config now names setup.mdb by its absolute path.
            Assert.Contains("connectionString=\"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(site.Root, "App_Data", "setup.mdb") + ";\"",
                File.ReadAllText(Path.Combine(site.Root, "web.config")));

            string done = c.Post("Button1", ("txt_user", "站长甲"), ("txt_pwd", "pw4417"));
            Assert.EndsWith("/Install/succeed.aspx", c.Path);
            Assert.Contains("管理员用户名：站长甲", done);
            Assert.Contains("管理员密码：pw4417", done);

            // setup is over: another visitor is shown no account, and step3 and step4 change nothing
            string config = File.ReadAllText(Path.Combine(site.Root, "web.config"));
            var other = new Client(site);
            // A new visitor to the success page is not shown the password.
            Assert.DoesNotContain("pw4417", other.Get("/Install/succeed.aspx"));
            other.Get("/Install/step4.aspx");
            Assert.Contains("已经安装，重新安装请先删除/App_Data/install.lock.", other.Post("Button1", ("txt_user", "乙"), ("txt_pwd", "pw2")));
            Assert.EndsWith("/Install/step4.aspx", other.Path);
            // Reads setup.mdb directly by attaching it: only the new account is there.
            Assert.Equal("站长甲|pw4417", site.Sql("attach '" + Path.Combine(site.Root, "App_Data", "setup.mdb") + "' as s; select username, password from s.Nav_Account;"));
            other.Get("/Install/step3.aspx");
            Assert.Contains("已经安装", other.Post("Button1", ("txt_name", "/App_Data/flash.mdb")));
            Assert.Equal(config, File.ReadAllText(Path.Combine(site.Root, "web.config")));

            // the running site took up the new database at once: the old one keeps its account, and
            // the session signed in before step3 is still there (no restart)
            Assert.Equal("admin|admin", site.Sql("select username, password from Nav_Account;"));
            Assert.Contains("location.href='Console.html'", new Client(site).SignIn("站长甲", "pw4417"));
            admin.Get("/Bask/Default.aspx");
            Assert.EndsWith("/Bask/Console.html", admin.Path);
        }

        [Fact]
        public void Step2WithAFolderMissingDoesNotLeadOn()
        {
            string folder = Path.Combine(site.Root, "IRCmd", "list");
            // The folder is deleted with its contents and recreated empty in finally.
            Directory.Delete(folder, true);
            try
            {
                string page = new Client(site).Get("/Install/step2.aspx");
                Assert.Contains("检测/IRCmd/list/目录是否存在 <a>！请创建/IRCmd/list/文件夹，失败</a>", page);
                Assert.Contains("检测/dl/list/目录是否存在 <a>OK</a>", page);
                Assert.DoesNotContain("step3.aspx", page);
            }
            finally
            {
                Directory.CreateDirectory(folder);
            }
        }
    }
}
