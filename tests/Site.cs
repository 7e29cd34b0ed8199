/*
 * Site builds a private copy of the web app and runs it through start.sh, while Browser drives its
 * pages over HTTP; tests get a signed-in Browser from Site.SignIn and set up or read the database
 * with Site.Sql. The constructor walks up to start.sh, copies src without .db files or obj and
 * suspend folders, turns PhyiscalCountShowQoH on, starts the script on two free ports, and polls
 * Login.aspx until it answers 200. Dispose sends TERM to the script and deletes the whole
 * temporary folder. Browser keeps the Url, Html and Status of the last response, and Click and
 * Enter build their post from that Html, so they need an earlier Get.
 */
namespace norvalor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Web;
    using Xunit;

    /// <summary>
    /// Hosts the site for the job tests as start.sh does, by calling it: on a copy of the web root with
    /// its own fresh database and suspend folder, on free ports. The copy shows the quantity on hand
    /// (PhyiscalCountShowQoH TRUE). Its database is read and set up with the sqlite3 command.
    /// </summary>
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// Each fixture gets its own temporary folder, holding the web root and the run directory;
        /// Dispose deletes it whole.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "norvalor-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;
        public readonly string WebRoot;
        public readonly string BaseUrl;

        public Site()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one parent at a time from the test binaries' directory; TrimEnd('/') is
            // needed because BaseDirectory ends in a slash, and GetDirectoryName would otherwise
            // only strip that slash.
            while (!File.Exists(Path.Combine(repo, "start.sh")))
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            WebRoot = Path.Combine(folder, "web");
            Copy(Path.Combine(repo, "src"), WebRoot);
            string config = Path.Combine(WebRoot, "Web.config");
            // Only this exact FALSE spelling is replaced; any other spelling leaves the file
            // unchanged without raising an error.
            File.WriteAllText(config, File.ReadAllText(config).Replace("\"PhyiscalCountShowQoH\" value=\"FALSE\"", "\"PhyiscalCountShowQoH\" value=\"TRUE\""));

            int port = FreePort();
            // The trailing slash makes relative page names passed to Get resolve inside
            // /wireless/.
            BaseUrl = "http://127.0.0.1:" + port + "/wireless/";
            ProcessStartInfo start = new ProcessStartInfo("bash", "\"" + Path.Combine(repo, "start.sh") + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.EnvironmentVariables["PORT"] = port.ToString();
            start.EnvironmentVariables["FASTCGI_PORT"] = FreePort().ToString();
            start.EnvironmentVariables["WEB_ROOT"] = WebRoot;
            start.EnvironmentVariables["RUN_DIR"] = Path.Combine(folder, "run");
            server = Process.Start(start);
            // Both streams are read asynchronously and discarded, so the script can't block on a
            // full pipe.
            server.OutputDataReceived += delegate { };
            server.ErrorDataReceived += delegate { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();

            // Polls every half second for up to three minutes; a refused connection comes back as
            // Status 0, so the loop waits until a 200, an exited script, or the deadline.
            DateTime until = DateTime.Now.AddMinutes(3);
            while (new Browser(BaseUrl).Get("Login.aspx").Status != 200)
            {
                if (server.HasExited || DateTime.Now > until)
                    throw new InvalidOperationException("The site did not start.");
                Thread.Sleep(500);
            }
        }

        public string Database { get { return Path.Combine(WebRoot, "App_Data", "norvalor.db"); } }

        /// <summary>
        /// A new visitor, signed in with the sample user, on the main menu.
        /// </summary>
        public Browser SignIn()
        {
            Browser browser = new Browser(BaseUrl).Get("Login.aspx");
            // The returned Browser holds the sign-in cookie for all its later requests.
            return browser.Click("Sign In", "txtUserName", "clerk", "txtPassword", "scan1");
        }

        /// <summary>
        /// Runs SQL on the site's database; returns the rows, columns joined by '|', rows by '\n'.
        /// </summary>
        public string Sql(string sql)
        {
            // The SQL goes in through standard input, so several statements separated by ';' run
            // in one call.
            ProcessStartInfo start = new ProcessStartInfo("sqlite3", "\"" + Database + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            using (Process sqlite = Process.Start(start))
            {
                sqlite.StandardInput.WriteLine(sql);
                // Closing input ends the sqlite3 session; the output is read in full before
                // WaitForExit, so a large result can't stall the process.
                sqlite.StandardInput.Close();
                string rows = sqlite.StandardOutput.ReadToEnd();
                sqlite.WaitForExit();
                // In sqlite3's default list mode, columns are joined by '|' and a null prints as
                // nothing; Trim drops the final newline, so a one-row result compares directly.
                return rows.Trim();
            }
        }

        public void Dispose()
        {
            // TERM goes to the bash process running start.sh, and the wait is capped at 20 seconds
            // before the folder is removed.
            Process.Start("kill", "-TERM " + server.Id).WaitForExit();
            server.WaitForExit(20000);
            Directory.Delete(folder, true);
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // .db files are skipped at every level, as are obj and suspend folders, so each Site
            // starts without the source's data or suspended sales.
            foreach (string file in Directory.GetFiles(from))
                if (!file.EndsWith(".db"))
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                if (Path.GetFileName(dir) != "obj" && Path.GetFileName(dir) != "suspend")
                    Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port, which is read back and released
            // before returning.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// Binds the collection name "site" to one Site shared by every class marked with it; xUnit
    /// runs tests in one collection one after another.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>
    /// Drives the pages like a browser: cookies kept, redirects followed, and a post sends back every
    /// hidden field (__VIEWSTATE, __EVENTVALIDATION, __EVENTTARGET ...) and text field of the page,
    /// with the given values and the clicked button's name.
    /// </summary>
    public sealed class Browser
    {
        /// <summary>
        /// Each Browser has its own cookie jar, so a new Browser is a new visitor, while one
        /// Browser keeps its sign-in across requests.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        private readonly string baseUrl;

        public Browser(string baseUrl)
        {
            this.baseUrl = baseUrl;
        }

        public string Url { get; private set; }
        public string Html { get; private set; }
        public int Status { get; private set; }

        /// <summary>The page's text without tags, spaces collapsed.</summary>
        public string Text
        {
            get
            {
                // Scripts are removed before other tags so their code never shows; tags become
                // spaces so adjacent words stay apart, then entities are decoded and runs of
                // whitespace collapse.
                string text = Regex.Replace(Html, "<script.*?</script>|<[^>]*>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                return Regex.Replace(HttpUtility.HtmlDecode(text), @"\s+", " ").Trim();
            }
        }

        /// <summary>The captions of the page's buttons, in order, joined by " | ".</summary>
        public string Buttons
        {
            get
            {
                List<string> captions = new List<string>();
                // Matches only inputs with type, name and value in that order and in double
                // quotes.
                foreach (Match button in Regex.Matches(Html, "<input type=\"submit\" name=\"[^\"]*\" value=\"([^\"]*)\""))
                    captions.Add(HttpUtility.HtmlDecode(button.Groups[1].Value));
                return string.Join(" | ", captions);
            }
        }

        /// <summary>The page's name, from the URL.</summary>
        public string Page { get { return Path.GetFileName(new Uri(Url).AbsolutePath); } }

        public Browser Get(string path)
        {
            // Paths resolve against baseUrl, not the current page.
            return Send(new Uri(new Uri(baseUrl), path), null);
        }

        /// <summary>
        /// Posts the form as the submit button showing buttonText would; fields are name, value pairs.
        /// </summary>
        public Browser Click(string buttonText, params string[] fields)
        {
            // The caption is attribute-encoded before escaping because the page holds it encoded,
            // so a quote in buttonText becomes &quot; to match.
            Match button = Regex.Match(Html, "<input type=\"submit\" name=\"([^\"]*)\" value=\"" + Regex.Escape(HttpUtility.HtmlAttributeEncode(buttonText)) + "\"");
            Assert.True(button.Success, "No button " + buttonText + " on " + Page + ": " + Text);
            // The decoded button name is posted with the caption as its value, as a browser sends
            // the clicked submit.
            return Post(HttpUtility.HtmlDecode(button.Groups[1].Value), buttonText, fields);
        }

        /// <summary>
        /// Posts the form as a scanner's Enter would, with no button: the page's __EVENTTARGET decides.
        /// </summary>
        public Browser Enter(params string[] fields)
        {
            // No button field is sent, so the post carries only the given fields and the page's
            // hidden and text fields.
            return Post(null, null, fields);
        }

        private Browser Post(string buttonName, string buttonValue, string[] fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Hidden, text and password inputs with a name and no disabled attribute contribute
            // their value, or an empty string if none; a later input with the same name overwrites
            // an earlier one.
            foreach (Match input in Regex.Matches(Html, "<input ([^>]*)>"))
            {
                Dictionary<string, string> attributes = new Dictionary<string, string>();
                // Only double-quoted attributes are read; single-quoted or bare ones are ignored.
                foreach (Match attribute in Regex.Matches(input.Groups[1].Value, "(\\w+)=\"([^\"]*)\""))
                    attributes[attribute.Groups[1].Value] = HttpUtility.HtmlDecode(attribute.Groups[2].Value);
                string type = attributes.ContainsKey("type") ? attributes["type"] : "";
                if ((type == "hidden" || type == "text" || type == "password") && attributes.ContainsKey("name") && !attributes.ContainsKey("disabled"))
                    form[attributes["name"]] = attributes.ContainsKey("value") ? attributes["value"] : "";
            }
            // Fields are taken as name, value pairs and override the page's values; an odd count
            // throws IndexOutOfRangeException on the last name.
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            if (buttonName != null)
                form[buttonName] = buttonValue;
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in form)
                body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(field.Key)).Append('=').Append(HttpUtility.UrlEncode(field.Value));
            // The first form's action is resolved against the current Url; with no form the action
            // is empty, which resolves to the current Url itself.
            string action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new Uri(new Uri(Url), action), body.ToString());
        }

        private Browser Send(Uri url, string body)
        {
            // Redirects are followed by hand: each 302 becomes a GET, with the body cleared, to
            // Location resolved against the current URL.
            for (int redirects = 0; redirects < 10; redirects++)
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.CookieContainer = cookies;
                request.AllowAutoRedirect = false;
                request.Timeout = 120000;
                if (body != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(bytes, 0, bytes.Length);
                }
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException failed)
                {
                    // Error statuses such as 500 throw but still carry a response, which is read
                    // like any other; only a failure with no response sets Status 0 and puts the
                    // message in Html.
                    if (failed.Response == null)
                    {
                        Status = 0;
                        Html = failed.Message;
                        Url = url.ToString();
                        return this;
                    }
                    response = (HttpWebResponse)failed.Response;
                }
                using (response)
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    Status = (int)response.StatusCode;
                    Html = reader.ReadToEnd();
                    Url = url.ToString();
                    // Only 302 is followed; any other status, including 301 or 303, is returned as
                    // it is.
                    if (Status != 302)
                        return this;
                    url = new Uri(url, response.Headers["Location"]);
                    body = null;
                }
            }
            // Reached only after ten redirects in a row.
            throw new InvalidOperationException("Too many redirects from " + url);
        }
    }
}
