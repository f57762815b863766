/*
 * Gives the tests a running site and a browser that runs no script. Site copies the project,
 * without database files and build or test folders, to a new temporary directory. It then picks a
 * free loopback port, runs run.sh with PORT set, and polls the root until it answers with success;
 * Dispose kills the script and deletes the copy. Browser keeps its cookies and the last response's
 * Url and Html. Submit, Click and Next build their postbacks from that Html, so each must follow a
 * loaded page. Sql queries the copied database through the sqlite3 command.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace Fentavo.Web.Gbnet.Tests;

// Starts the site through ./run.sh on a copy of the project with a fresh database, and stops it after the tests.
public sealed class Site : IDisposable
{
    /// <summary>
    /// A new directory for each fixture, so separate runs share no files or database.
    /// </summary>
    readonly string root = Path.Combine(Path.GetTempPath(), "gbnet-" + Guid.NewGuid().ToString("N"));
    readonly Process run;
    public readonly string Address;

    public Site()
    {
        // The folder four levels above the test binaries is taken as the project root.
        Copy(Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../..")), root);
        // Binding to port 0 lets the system pick a free port; the listener is stopped so that
        // run.sh can bind it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Address = $"http://127.0.0.1:{port}/";
        var start = new ProcessStartInfo("bash", "run.sh") { WorkingDirectory = root, RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["PORT"] = port.ToString();
        run = Process.Start(start);
        // Output is read asynchronously so the child never blocks on a full pipe.
        run.BeginOutputReadLine();
        run.BeginErrorReadLine();
        using var http = new HttpClient();
        for (var tries = 0; ; tries++)
        {
            // 600 tries of 500 ms cap the wait at about five minutes, and the test fails at once
            // if the script exits.
            Assert.True(tries < 600 && !run.HasExited, "the site did not start");
            try
            {
                if (http.GetAsync(Address).Result.IsSuccessStatusCode)
                    break;
            }
            catch (AggregateException) { }
            Thread.Sleep(500);
        }
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        // Files ending in .db are skipped at every depth, and the excluded directory names are
        // matched at every depth too.
        foreach (var file in Directory.GetFiles(from).Where(f => !f.EndsWith(".db")))
            File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (var dir in Directory.GetDirectories(from).Where(d => !new[] { ".git", "tests", "obj", "bin" }.Contains(Path.GetFileName(d))))
            Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    // A query on the site's database, for what the pages do not show.
    public string Sql(string query)
    {
        // The query is passed as a separate argument, so no shell quoting is involved.
        var sqlite = Process.Start(new ProcessStartInfo("sqlite3", new[] { Path.Combine(root, "src/App_Data/guestbook.db"), query }) { RedirectStandardOutput = true });
        // Trim drops the trailing newline; columns come back joined by "|" and rows on separate
        // lines.
        var answer = sqlite.StandardOutput.ReadToEnd().Trim();
        sqlite.WaitForExit();
        return answer;
    }

    public void Dispose()
    {
        // Waits for both kill and the script to exit before the directory they use is deleted.
        Process.Start("kill", run.Id.ToString()).WaitForExit();
        run.WaitForExit();
        Directory.Delete(root, true);
    }
}

// A browser without script: each postback carries the page's hidden fields back, as the form would.
public sealed class Browser
{
    /// <summary>
    /// Each Browser has its own cookies, so a login lasts for that browser only.
    /// </summary>
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() });
    readonly string address;
    /// <summary>
    /// The address of the last request after redirects were followed, so tests can check where a
    /// redirect landed.
    /// </summary>
    public Uri Url;
    public string Html;

    public Browser(Site site) => address = site.Address;

    public Browser Get(string path) => Show(http.GetAsync(address + path).Result);

    public Browser Post(params string[] fields)
    {
        // Collects the hidden inputs, whose attributes must come in the order type, name, id,
        // value, and HTML-decodes their values to send them back as the form would.
        var form = Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        // Fields come in name and value pairs, and each overrides any hidden field of the same
        // name.
        for (var i = 0; i < fields.Length; i += 2)
            form[fields[i]] = fields[i + 1];
        return Show(http.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
    }

    // Presses the submit button with this text.
    public Browser Submit(string button, params string[] fields) =>
        Post(fields.Concat(new[] { Regex.Match(Html, $"name=\"([^\"]+)\" value=\"{button}\"").Groups[1].Value, button }).ToArray());

    // Follows the postback link with this text, within `part` of the page when one is given.
    public Browser Click(string text, string part = null) =>
        Post("__EVENTTARGET", Regex.Match(part ?? Html, $"__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">{text}</a>").Groups[1].Value);

    // Goes to a DataGrid's next page; false on its last page.
    public bool Next()
    {
        // The next-page link is rendered as an encoded ">"; on the last page there is none.
        var next = Html.Contains("&gt;</a>");
        if (next)
            Click("&gt;");
        return next;
    }

    /// <summary>
    /// Single throws unless exactly one message contains the text, so the tests use distinct
    /// message texts.
    /// </summary>
    public string Message(string text) => Messages.Single(m => m.Contains(text));

    /// <summary>
    /// Each message is one table with border="1", matched lazily across lines.
    /// </summary>
    public string[] Messages => Regex.Matches(Html, "<table border=\"1\".*?</table>", RegexOptions.Singleline).Select(m => m.Value).ToArray();

    /// <summary>
    /// The text up to the first tag inside the span, or empty when there is no such span.
    /// </summary>
    public string Label(string id) => Regex.Match(Html, $"<span id=\"{id}\"[^>]*>([^<]*)").Groups[1].Value;

    /// <summary>
    /// The href is optional in the pattern, so an anchor without one returns "", which the paging
    /// checks rely on.
    /// </summary>
    public string Href(string id) => Regex.Match(Html, $"<a id=\"{id}\"(?: href=\"([^\"]*)\")?").Groups[1].Value;

    Browser Show(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri;
        Html = response.Content.ReadAsStringAsync().Result;
        return this;
    }
}
