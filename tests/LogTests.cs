/*
 * End-to-end tests that copy the site into a temporary folder, start it on a free local port and
 * drive the log window over HTTP. Site is a class fixture, so all tests in LogTests share one
 * server and one data file. Each test opens the window from Default.aspx, then loads and posts
 * LogEdit.aspx, and checks the returned pages or the saved XML.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Welririx.Billing.Tests;

public sealed class Site : IDisposable {
    private readonly Process m_Process;
    public readonly Uri Address;
    public readonly string DataFile;

    public Site() {
        var root = Path.Combine(AppContext.BaseDirectory, "../../../..");
        var site = Directory.CreateTempSubdirectory().FullName;
        // The server works on its own copy of Billing.xml in a fresh temp folder. WaitForExit
        // makes sure the copy is done before the server starts.
        Process.Start("cp", ["-r", Path.Combine(root, "src/."), site]).WaitForExit();
        DataFile = Path.Combine(site, "App_Data/Billing.xml");
        // Listening on port 0 makes the system pick a free port, which is read and then released
        // for the server.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint) listener.LocalEndpoint).Port;
        listener.Stop();
        m_Process = Process.Start(Path.Combine(root, "start.sh"), [port.ToString(), site]);
        Address = new Uri($"http://127.0.0.1:{port}/");
        // Polls Default.aspx up to 120 times, 500 ms apart, so about a minute. Wait wraps each
        // failed request in an AggregateException.
        for (var tries = 0; tries < 120; tries++) {
            try {
                new Browser(Address).Get("Default.aspx").Wait();
                return;
            } catch (AggregateException) {
                Thread.Sleep(500);
            }
        }
    }

    public void Dispose() => m_Process.Kill(true);
}

public class Browser(Uri address) {
    /// <summary>
    /// Each Browser has its own cookie container, so separate instances never share cookies.
    /// </summary>
    private readonly HttpClient m_Client = new(new HttpClientHandler { CookieContainer = new() }) { BaseAddress = address };
    public string Page = "";

    public async Task<string> Get(string path) => Page = await m_Client.GetStringAsync(path);

    public async Task Post(string path, params (string Name, string Value)[] fields) {
        // Rebuilds the form from every text or hidden input whose tag starts with its type,
        // HTML-decoding the values, then sets the given fields. A button is sent only when named
        // in fields, and two inputs with the same name make ToDictionary throw.
        var form = Regex.Matches(Page, "<input type=\"(?:text|hidden)\"[^>]*>")
            .ToDictionary(m => Attribute(m.Value, "name"), m => WebUtility.HtmlDecode(Attribute(m.Value, "value")));
        foreach (var field in fields) form[field.Name] = field.Value;
        // An error status does not throw here; its body simply becomes Page.
        Page = await (await m_Client.PostAsync(path, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
    }

    private static string Attribute(string tag, string name) => Regex.Match(tag, name + "=\"([^\"]*)\"").Groups[1].Value;
}

public class LogTests(Site site) : IClassFixture<Site> {
    private async Task<Browser> OpenWindow(string keyBox, string key, string button) {
        var browser = new Browser(site.Address);
        await browser.Get("Default.aspx");
        // A button counts as clicked when its name is in the posted form, so this one post both
        // fills in the key and presses the button.
        await browser.Post("Default.aspx", (keyBox, key), (button, button == "btnAddLog" ? "Add Log" : "Update Log"));
        return browser;
    }

    private async Task<string> AddLog(string type) {
        var browser = await OpenWindow("tbAccountKey", "1", "btnAddLog");
        await browser.Get("LogEdit.aspx");
        await browser.Post("LogEdit.aspx", ("ebType", type), ("ebToDate", "1/2/2027"), ("btnSave", "Save"));
        // Finds the new key in the Default.aspx row for account 1, employee E1001 and this type.
        // For example, "<td>7</td><td>1</td><td>E1001</td><td>X</td>" gives "7", and no match
        // gives an empty string.
        return Regex.Match(await browser.Get("Default.aspx"), $"<td>(\\d+)</td><td>1</td><td>E1001</td><td>{type}</td>").Groups[1].Value;
    }

    [Fact]
    public async Task AddLogStoresItUnderTheAccount() {
        var browser = await OpenWindow("tbAccountKey", "2", "btnAddLog");
        Assert.Contains("<iframe src=\"/LogEdit.aspx\" width=\"622\" height=\"420\" title=\"Add Log\">", browser.Page);
        Assert.Contains("value=\"E1001\" readonly", await browser.Get("LogEdit.aspx"));
        await browser.Post("LogEdit.aspx", ("ebType", "Added"), ("ebToDate", "1/2/2027"), ("btnSave", "Save"));
        Assert.Contains("ModalResult=Refresh", browser.Page);
        Assert.Contains("<td>2</td><td>E1001</td><td>Added</td>", await browser.Get("Default.aspx"));
    }

    [Fact]
    public async Task AddLogWithBadFieldsStoresNothing() {
        var browser = await OpenWindow("tbAccountKey", "2", "btnAddLog");
        await browser.Get("LogEdit.aspx");
        await browser.Post("LogEdit.aspx", ("ebType", ""), ("ebToDate", "Unstored"), ("btnSave", "Save"));
        Assert.Contains("Type must be filled in.", browser.Page);
        Assert.Contains("ToDate is not a valid value.", browser.Page);
        // The second post fixes Type but blanks ToDate, and the window must still stay open.
        // "Unstored" showing on Default.aspx from either post fails the last check.
        await browser.Post("LogEdit.aspx", ("ebType", "Unstored"), ("ebToDate", ""), ("btnSave", "Save"));
        Assert.DoesNotContain("ModalResult", browser.Page);
        Assert.DoesNotContain("Unstored", await browser.Get("Default.aspx"));
    }

    [Theory]
    [InlineData("tbAccountKey", "btnAddLog", "Account 99 was not found.")]
    [InlineData("tbLogKey", "btnUpdateLog", "Log 99 was not found.")]
    public async Task UnknownKeyOpensNoWindow(string keyBox, string button, string message) {
        var browser = await OpenWindow(keyBox, "99", button);
        Assert.Contains(message, browser.Page);
        Assert.DoesNotContain("<iframe", browser.Page);
    }

    [Fact]
    public async Task UpdateLogStoresTheChange() {
        var key = await AddLog("BeforeUpdate");
        var browser = await OpenWindow("tbLogKey", key, "btnUpdateLog");
        Assert.Contains("width=\"620\" height=\"536\" title=\"Update Log\"", browser.Page);
        Assert.Contains("value=\"BeforeUpdate\"", await browser.Get("LogEdit.aspx"));
        // "4/5/2027" is read month first, so it is stored as 2027-04-05, which the file check
        // below matches.
        await browser.Post("LogEdit.aspx", ("ebType", "AfterUpdate"), ("ebToDate", "4/5/2027"), ("btnSave", "Save"));
        Assert.Contains("ModalResult=Refresh", browser.Page);
        // Reads the XML file itself, so this check depends on Type, LogFromDate and ToDate being
        // written next to each other in that order.
        Assert.Matches("<Type>AfterUpdate</Type>\\s*<LogFromDate>[^<]*</LogFromDate>\\s*<ToDate>2027-04-05T", File.ReadAllText(site.DataFile));
    }

    [Fact]
    public async Task CancelStoresNothing() {
        var browser = await OpenWindow("tbAccountKey", "1", "btnAddLog");
        await browser.Get("LogEdit.aspx");
        await browser.Post("LogEdit.aspx", ("ebType", "Cancelled"), ("ebToDate", "1/2/2027"), ("btnCancel", "Cancel"));
        Assert.Contains("ModalResult=Cancel", browser.Page);
        Assert.DoesNotContain("Cancelled", await browser.Get("Default.aspx"));
        // After Cancel, LogEdit.aspx no longer fills in E1001, which shows the page is no longer
        // tied to an open window.
        Assert.DoesNotContain("E1001", await browser.Get("LogEdit.aspx"));
    }
}
