/*
 * Gives the tests their link to the running site. Site finds the root by walking up to run.sh,
 * reads the connection string from the web root's Web.config and runs positional SQL. Browser
 * keeps one cookie session and replays Web Forms posts by scraping the last page's inputs, selects
 * and textareas. Get must come before Post, Value or FullName, since they all read Html from the
 * last response. The assembly attribute turns off parallel test runs because every test shares one
 * site and one database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Npgsql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RegistrationSystem.Tests
{
    /// <summary>
    /// The site that run.sh started, its database and its folders.
    /// </summary>
    public static class Site
    {
        public const string Url = "http://127.0.0.1:8080";

        /// <summary>
        /// Found once, when Site is first used.
        /// </summary>
        public static readonly string Root = FindRoot();

        public static string WebRoot { get { return Path.Combine(Root, "src"); } }

        /// <summary>
        /// A name no earlier run used, so the tests can run against a database that is not new.
        /// </summary>
        public static string Unique(string prefix)
        {
            // Eight hex digits of a new GUID, so Unique("wx") gives "wx" followed by eight
            // characters such as 3f9a01bc.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static DataTable Query(string sql, params object[] values)
        {
            // The connection string is read from the add element named ConnectionString on each
            // call, so the tests use the database the site uses.
            string cs = XDocument.Load(Path.Combine(WebRoot, "Web.config")).Descendants("add")
                .First(e => (string)e.Attribute("name") == "ConnectionString").Attribute("connectionString").Value;
            using (NpgsqlConnection conn = new NpgsqlConnection(cs))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                // Values bind by position as p0, p1 and so on, which is why the SQL in these tests
                // writes @p0, @p1.
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                DataTable table = new DataTable();
                // The adapter opens and closes the connection itself, and an UPDATE or INSERT
                // without RETURNING simply leaves the table empty.
                new NpgsqlDataAdapter(cmd).Fill(table);
                return table;
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            DataTable table = Query(sql, values);
            // Null means no row came back; a NULL column arrives as DBNull.
            return table.Rows.Count == 0 ? null : table.Rows[0][0];
        }

        public static int Insert(string sql, params object[] values)
        {
            // Expects an INSERT into a table with an ID column; the appended RETURNING clause
            // makes the new key the first cell.
            return Convert.ToInt32(Scalar(sql + " RETURNING ID", values));
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The trailing separator is stripped first, since BaseDirectory ends with one and the
            // parent of such a path would be the same folder.
            while (!File.Exists(Path.Combine(dir, "run.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }
    }

    /// <summary>
    /// A browser session: cookies, GET a page, then post its form back with its hidden fields.
    /// </summary>
    public class Browser
    {
        private readonly HttpClient _http;

        public string Html { get; private set; }
        public HttpResponseMessage Response { get; private set; }
        public byte[] Body { get; private set; }

        public Browser()
        {
            // Each Browser has its own cookie container, so the cookie set at login stays with
            // this session only.
            _http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        }

        public static Browser SignedIn(string user = "admin", string password = "admin123")
        {
            Browser browser = new Browser();
            // The login page is fetched first so Post has its hidden fields and form action.
            browser.Get("/Admin/Login.aspx");
            browser.Post("btnLogin", new Dictionary<string, string> { { "txtUserName", user }, { "txtPassWord", password } });
            return browser;
        }

        /// <summary>
        /// Packs a file part for Post: control ID, the file name sent in the header, and the bytes.
        /// </summary>
        public static Tuple<string, string, byte[]> File(string id, string fileName, byte[] content)
        {
            return Tuple.Create(id, fileName, content);
        }

        public string Get(string path)
        {
            return Read(_http.GetAsync(Site.Url + path).Result);
        }

        /// <summary>
        /// Posts the current page's form as a click on button, with fields (by control ID) set
        /// over the values the page holds; files are (control ID, file name, content).
        /// </summary>
        public string Post(string button, Dictionary<string, string> fields = null, params Tuple<string, string, byte[]>[] files)
        {
            // Starts from the page's own values, hidden view-state fields included, so the server
            // sees an ordinary postback.
            List<KeyValuePair<string, string>> form = FormValues();
            foreach (var field in fields ?? new Dictionary<string, string>())
            {
                // Keys may be short IDs or full names; a full name such as rt_List$ctl00$txtQues
                // finds no longer name ending in it and passes through unchanged.
                string name = FullName(field.Key);
                // Removing first keeps one value per name, so a supplied field replaces the
                // scraped one instead of being sent twice.
                form.RemoveAll(p => p.Key == name);
                form.Add(new KeyValuePair<string, string>(name, field.Value));
            }
            // A button written "__doPostBack:ctrl" has its 13-character prefix cut and posts as a
            // script postback with the control's full name in __EVENTTARGET; otherwise the
            // button's name goes with a dummy value, as a click would send it.
            if (button.StartsWith("__doPostBack:"))
            {
                form.RemoveAll(p => p.Key == "__EVENTTARGET");
                form.Add(new KeyValuePair<string, string>("__EVENTTARGET", FullName(button.Substring(13))));
            }
            else
            {
                form.Add(new KeyValuePair<string, string>(FullName(button), "x"));
            }
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (var pair in form)
                content.Add(new StringContent(pair.Value, Encoding.UTF8), pair.Key);
            foreach (var file in files)
            {
                // A browser sends an empty file field as filename="".
                var part = new ByteArrayContent(file.Item3);
                // The header is written by hand so the file name is sent exactly as given, an
                // empty one included.
                part.Headers.Add("Content-Disposition", "form-data; name=\"" + FullName(file.Item1) + "\"; filename=\"" + file.Item2 + "\"");
                content.Add(part);
            }
            // The form's action is HTML-decoded and resolved against the last page's URI, so a
            // relative action such as ./Page.aspx?id=5 posts back to the same folder.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            Uri target = new Uri(Response.RequestMessage.RequestUri, action);
            return Read(_http.PostAsync(target, content).Result);
        }

        /// <summary>
        /// The value the page holds for a control, by its ID.
        /// </summary>
        public string Value(string id)
        {
            // Reads the current Html, so it gives what the last response holds, not what was
            // posted.
            string name = FullName(id);
            return FormValues().Where(p => p.Key == name).Select(p => p.Value).FirstOrDefault();
        }

        public string FullName(string id)
        {
            // Takes the first name attribute ending in $id, so txtName matches ctl00$Main$txtName;
            // with no match the ID itself is used.
            Match m = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"");
            return m.Success ? m.Groups[1].Value : id;
        }

        private string Read(HttpResponseMessage response)
        {
            // Response and Body are kept for redirect checks and binary downloads, and Html is the
            // body read as UTF-8.
            Response = response;
            Body = response.Content.ReadAsByteArrayAsync().Result;
            Html = Encoding.UTF8.GetString(Body);
            return Html;
        }

        private List<KeyValuePair<string, string>> FormValues()
        {
            var form = new List<KeyValuePair<string, string>>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                Dictionary<string, string> a = Attributes(input.Value);
                // Follows what a browser submits: an input without a type counts as text, and
                // disabled fields, buttons and file inputs are left out.
                string type = a.ContainsKey("type") ? a["type"] : "text";
                if (!a.ContainsKey("name") || a.ContainsKey("disabled") || type == "submit" || type == "file" || type == "button" || type == "image")
                    continue;
                if ((type == "radio" || type == "checkbox") && !a.ContainsKey("checked"))
                    continue;
                // A checked checkbox with no value sends on.
                form.Add(new KeyValuePair<string, string>(a["name"], a.ContainsKey("value") ? a["value"] : (type == "checkbox" ? "on" : "")));
            }
            foreach (Match select in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(select.Groups[2].Value, "<option[^>]*>").Cast<Match>().Select(o => Attributes(o.Value)).ToList();
                // When no option is marked selected, the first option is posted.
                var chosen = options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options.FirstOrDefault();
                if (chosen != null && !Attributes(select.Groups[1].Value).ContainsKey("disabled"))
                    form.Add(new KeyValuePair<string, string>(Attributes(select.Groups[1].Value)["name"], chosen["value"]));
            }
            // Leading line breaks are dropped, as HTML parsing does right after <textarea>.
            foreach (Match area in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
                form.Add(new KeyValuePair<string, string>(Attributes(area.Groups[1].Value)["name"], WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'))));
            return form;
        }

        private static Dictionary<string, string> Attributes(string tag)
        {
            // Only attributes written name="value" are read; keys are lowercased, and a repeated
            // attribute keeps its first value.
            return Regex.Matches(tag, "([\\w:-]+)=\"([^\"]*)\"").Cast<Match>()
                .GroupBy(m => m.Groups[1].Value.ToLowerInvariant())
                .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));
        }
    }
}
