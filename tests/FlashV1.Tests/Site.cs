/*
 * Runs a private copy of the web site for the tests and drives it like a browser. Site copies src
 * into a new temp folder, rewrites web.config for short numeric captchas and a free update port,
 * starts start.sh in its own session and waits until the server answers with this copy's root. Sql
 * runs statements on the copy's database, and Dispose stops the session and deletes the folders.
 * Client keeps one cookie jar plus the last page and its path, so Post can resend that page's
 * hidden fields to where it came from. The assembly attribute makes tests run one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlashV1.Tests
{
    /// <summary>
    /// A copy of src/ with its own database, served by start.sh on free ports. Its web.config asks
    /// for one-digit number captchas, so a sign-in can try the ten digits.
    /// </summary>
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// Found once by walking up from the test binaries until a folder holds start.sh; at the
        /// filesystem root GetDirectoryName gives null and Path.Combine throws.
        /// </summary>
        public static readonly string Repo = FindRepo();
        public readonly string Root;
        public readonly int Port, UpdatePort;
        private readonly Process server;

        public Site()
        {
            // A GUID in the name keeps each Site's copy apart from any other.
            Root = Path.Combine(Path.GetTempPath(), "flashv1-test-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(Repo, "src"), Root);
            Port = FreePort();
            UpdatePort = FreePort();
            // Each Replace acts only where the exact text is present; otherwise that setting stays
            // as it was. The update address is pointed at UpdatePort, which start.sh also
            // receives.
            string config = File.ReadAllText(Path.Combine(Root, "web.config"))
                .Replace("key=\"codeType\" value=\"both\"", "key=\"codeType\" value=\"num\"")
                .Replace("key=\"codeLength\" value=\"4,6\"", "key=\"codeLength\" value=\"1,2\"")
                .Replace("127.0.0.1:8081", "127.0.0.1:" + UpdatePort);
            File.WriteAllText(Path.Combine(Root, "web.config"), config);
            // setsid starts the script in a new session; Dispose ends every process in it with
            // pkill -s, using this process's id as the session id.
            var start = new ProcessStartInfo("setsid", $"bash {Repo}/start.sh {Root} {Port} {UpdatePort}") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment["NOBUILD"] = "1";
            // RUN_DIR sits next to Root, outside the copy; Dispose deletes it and UpdateTests
            // finds update.sock there.
            start.Environment["RUN_DIR"] = Root + ".run";
            server = Process.Start(start);
            server.OutputDataReceived += (s, e) => { };
            // Both streams are read in the background so the script never blocks on a full pipe.
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            var client = new Client(this);
            // Polls up to 240 times with 500 ms waits, about two minutes. A refused connection
            // surfaces as AggregateException from .Result and is retried, and a page that lacks
            // Root, such as one from another server on the port, is retried too.
            for (int i = 0; i < 240; i++)
            {
                try
                {
                    if (client.Get("/GetPath.aspx").Contains(Root)) return;
                }
                catch (AggregateException) { }
                Thread.Sleep(500);
            }
            throw new Exception("the site did not start on port " + Port);
        }

        public string Url(string path) => "http://127.0.0.1:" + Port + path;

        /// <summary>Runs SQL on the copy's database and gives sqlite3's output.</summary>
        public string Sql(string sql)
        {
            // The SQL goes in on stdin and may hold several statements; closing stdin lets sqlite3
            // finish. Only stdout is read and it is trimmed, so a count comes back as e.g. "1".
            var p = Process.Start(new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Root, "App_Data", "flash.mdb") + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false });
            p.StandardInput.Write(sql);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Trim();
        }

        public void Dispose()
        {
            // SIGTERM goes to the whole session, then the script gets up to 10 s to exit before
            // both folders are deleted.
            Process.Start("bash", "-c \"pkill -TERM -s " + server.Id + "\"").WaitForExit();
            server.WaitForExit(10000);
            Directory.Delete(Root, true);
            Directory.Delete(Root + ".run", true);
        }

        private static string FindRepo()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // Files ending .mdb, .log or .lock are left out, so the copy does not take the source
            // tree's database, logs or lock files.
            foreach (string f in Directory.GetFiles(from))
                if (!f.EndsWith(".mdb") && !f.EndsWith(".log") && !f.EndsWith(".lock")) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from))
                if (new DirectoryInfo(d).LinkTarget is string link) Directory.CreateSymbolicLink(Path.Combine(to, Path.GetFileName(d)), link);
                else if (Path.GetFileName(d) != "obj") Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // server can bind it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }

    /// <summary>
    /// Every test class in the "site" collection shares one Site, started before the first of them
    /// and disposed after the last.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>
    /// One browser: its own cookies, and the hidden fields of the last page it opened, which a
    /// postback sends back.
    /// </summary>
    public sealed class Client
    {
        private readonly Site site;
        private readonly HttpClient http;
        public string Page = "", Path = "";
        public HttpResponseMessage Response;

        public Client(Site site)
        {
            this.site = site;
            // Its own CookieContainer keeps this client's session apart from other clients;
            // redirects are followed.
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true }) { Timeout = TimeSpan.FromSeconds(120) };
        }

        public string Get(string path)
        {
            Response = http.GetAsync(site.Url(path)).Result;
            // The final address after redirects, so Post goes where the page really came from and
            // a redirect to login.aspx can be seen.
            Path = Response.RequestMessage.RequestUri.PathAndQuery;
            return Page = Response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Unlike Get, it leaves Page and Path alone, so a form loaded before it can still be
        /// posted.
        /// </summary>
        public byte[] GetBytes(string path)
        {
            Response = http.GetAsync(site.Url(path)).Result;
            return Response.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>
        /// Posts the last page's form back with its hidden fields, the given fields, and the
        /// named button (or an __EVENTTARGET such as a LinkButton's when it starts with "$").
        /// </summary>
        public string Post(string button, params (string Name, string Value)[] fields)
        {
            var form = new MultipartFormDataContent();
            // Hidden inputs are taken from Page with HTML-decoded values; an input without a name,
            // one the caller overrides, or __EVENTTARGET when a link target is sent is dropped.
            var values = Regex.Matches(Page, "<input[^>]*type=\"hidden\"[^>]*>").Select(m => m.Value)
                .Select(i => (Name: Attr(i, "name"), Value: WebUtility.HtmlDecode(Attr(i, "value"))))
                .Where(f => f.Name != null && !fields.Any(g => g.Name == f.Name) && !(button.StartsWith("$") && f.Name == "__EVENTTARGET")).ToList();
            values.AddRange(fields);
            // For example Post("Button1", ("code","3")) sends the hidden fields, code=3 and
            // Button1=Button1, while Post("$x") sends __EVENTTARGET=x. Null values go as empty
            // strings.
            if (button.StartsWith("$")) values.Add(("__EVENTTARGET", button.Substring(1)));
            else values.Add((button, button));
            foreach (var f in values) form.Add(new StringContent(f.Value ?? ""), f.Name);
            return PostRaw(Path, form);
        }

        public string PostRaw(string path, HttpContent content)
        {
            Response = http.PostAsync(site.Url(path), content).Result;
            Path = Response.RequestMessage.RequestUri.PathAndQuery;
            return Page = Response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The __doPostBack target of the first link in the page whose text is text.</summary>
        public string LinkTarget(string text, int skip = 0) =>
            "$" + Regex.Matches(Page, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + Regex.Escape(text) + "<")[skip].Groups[1].Value;

        /// <summary>
        /// Signs in at Bask/login.aspx, trying each one-digit captcha until one is taken.
        /// </summary>
        public string SignIn(string name = "admin", string password = "admin")
        {
            // Loads the form for its hidden fields, then fetches the captcha image as a browser
            // would; GetBytes keeps Page on the login form.
            Get("/Bask/login.aspx");
            GetBytes("/GetCode.aspx");
            for (int digit = 0; digit < 10; digit++)
            {
                Post("Button1", ("uname", name), ("pwd", password), ("code", digit.ToString()));
                // Each failed try leaves the error page in Page, whose hidden fields the next try
                // resends; after ten failures the last page is returned.
                if (!Page.Contains("验证码错误")) return Page;
            }
            return Page;
        }

        private static string Attr(string tag, string name)
        {
            // Only the first name="..." in the tag counts; null when the attribute is absent,
            // which Post uses to drop unnamed inputs.
            var m = Regex.Match(tag, name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }
    }
}
