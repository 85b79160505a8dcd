/*
 * Tests the member photo upload handler and the album page through signed-in Clients on the shared
 * Site. The first test seeds filler photos, uploads two more into album 1, then checks the album
 * page, its paging and the files served from /updface. The second test checks that each refused
 * upload answers 500 with its own message and adds no UpdateFiles row. Site-wide upload flags are
 * set back in a finally block, because the "site" collection shares one database across these
 * classes.
 */
using System.IO;
using System.Net.Http;
using Xunit;

namespace FlashV1.Tests
{
    [Collection("site")]
    public class AlbumTests
    {
        /// <summary>
        /// Small file body; the test compares each served photo against it byte for byte.
        /// </summary>
        private static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3 };
        private readonly Site site;

        public AlbumTests(Site site) => this.site = site;

        /// <summary>
        /// Opens the path (a login page, possibly carrying a return url) and posts the member's
        /// sign-in, so c.Path afterwards shows where login redirected to.
        /// </summary>
        private static Client SignIn(Site site, string path)
        {
            var c = new Client(site);
            c.Get(path);
            c.Post("Button1", ("uname", "member"));
            return c;
        }

        /// <summary>
        /// Sends the form as the upload page does. When k is null the album field is left out,
        /// which the refusal test relies on. The response body stays in c.Page so callers can check
        /// the message.
        /// </summary>
        private static int Upload(Client c, string k, string file, byte[] data)
        {
            var form = new MultipartFormDataContent();
            if (k != null) form.Add(new StringContent(k), "k");
            form.Add(new ByteArrayContent(data), "Filedata", file);
            c.PostRaw("/Controls/Upd4235.aspx", form);
            return (int)c.Response.StatusCode;
        }

        [Fact]
        public void MemberUploadsTwoPhotosAndSeesThemPagedInTheSeededAlbum()
        {
            site.Sql("with recursive n(v) as (select 1 union all select v+1 from n where v<14) insert into UpdateFiles(type,path,filename,fileext,filesize,uname,picgroup,des) select 'uppic','old/','filler'||v||'.png','.png','1KB','member',1,'' from n;");
            var c = SignIn(site, "/Login.aspx?url=%2FControls%2FUpdMulti.ashx%3Fk%3D1");
            Assert.EndsWith("/Controls/UpdMulti.ashx?k=1", c.Path);
            Assert.Contains("action=\"Upd4235.aspx\"", c.Page);
            Assert.Contains("name=\"Filedata\"", c.Page);
            Assert.Equal(200, Upload(c, "1", "a.png", Png));
            Assert.Equal(200, Upload(c, "1", "b.JPG", Png));
            // Takes the two newest rows outside 'old/', newest first, so files[0] is the b.JPG
            // upload, stored with a lowercase extension.
            string[] files = site.Sql("select path||filename from UpdateFiles where picgroup=1 and path<>'old/' order by id desc limit 2;").Split('\n');
            Assert.EndsWith(".jpg", files[0]);

            c.Get("/Controls/MyPhoto.aspx");
            c.Post("Button1", ("ddl", "1"));
            foreach (string f in files)
            {
                Assert.Contains("<img src=\"/updface/" + f + "\"", c.Page);
                Assert.Equal(Png, c.GetBytes("/updface/" + f));
                Assert.True(File.Exists(Path.Combine(site.Root, "updface", f)), f);
            }
            Assert.Contains("第1页/共2页 <strong>1</strong> <a href=\"?p=2&id=1\"", c.Page);
            c.Get("/Controls/MyPhoto.aspx?p=2&id=1");
            Assert.Contains("/updface/old/filler1.png", c.Page);
            // The newest upload is shown on page 1 only, while the oldest filler is on page 2.
            Assert.DoesNotContain(files[0], c.Page);
        }

        [Fact]
        public void RefusedUploadsGet500AndLeaveNoRow()
        {
            // An album the member owns, so each refusal below comes from the check under test and
            // not from a missing album.
            site.Sql("insert into Act_Pic_Group(id,uname,name) values(802,'member','拒绝相册');");
            // Row count before any attempt, compared at the end to prove nothing was stored.
            string rows = site.Sql("select count(*) from UpdateFiles;");
            var anon = new Client(site);
            anon.Get("/Controls/MyPhoto.aspx");
            Assert.EndsWith("/Login.aspx", anon.Path);
            Assert.Equal(500, Upload(anon, "802", "a.png", Png));
            Assert.Contains("Please Login.", anon.Page);

            var c = SignIn(site, "/login.aspx");
            Assert.EndsWith("/Controls/MyPhoto.aspx", c.Path);
            Assert.Equal(500, Upload(c, "802", "a.exe", Png));
            Assert.Contains("The formats is not to upload.", c.Page);
            Assert.Equal(500, Upload(c, null, "a.png", Png));
            Assert.Contains("Please add a photo album.", c.Page);
            // 2097153 bytes is 2 × 1048576 + 1, one byte over a 2 MiB limit.
            Assert.Equal(500, Upload(c, "802", "big.png", new byte[2097153]));
            Assert.Contains("File size too big.", c.Page);
            try
            {
                site.Sql("update Act_Group set allowupd=0 where gid=1;");
                Assert.Equal(500, Upload(c, "802", "a.png", Png));
                Assert.Contains("not upload file.", c.Page);
                site.Sql("update Act_Group set allowupd=1 where gid=1; update Site_Info set allowupd=0;");
                Assert.Equal(500, Upload(c, "802", "a.png", Png));
                Assert.Contains("Closed the upload file.", c.Page);
            }
            finally
            {
                site.Sql("update Act_Group set allowupd=1 where gid=1; update Site_Info set allowupd=1;");
            }
            Assert.Equal(rows, site.Sql("select count(*) from UpdateFiles;"));
        }
    }
}
