using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using CyviVan;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 016's add-on as Internet Explorer runs it: the module created and attached to a browser of the
    /// test's own, its toolbar created by the module, the toolbar's buttons and menu clicked. The
    /// report server and the update server are listeners of the test on 127.0.0.1.
    /// </summary>
    public class CyviVanTests : IDisposable
    {
        private const string ServersKey = @"Software\MellaVik for IE";
        private static readonly int versionPort = FreePort();
        private readonly int serverPort = FreePort();
        private readonly IEModule module = new IEModule();
        private readonly CyviVanBrowser browser = new CyviVanBrowser();
        private readonly List<string> errors = new List<string>();
        private readonly MellaVikIEToolbar toolbar;

        static CyviVanTests()
        {
            // Read once, when the module's class is first used.
            Environment.SetEnvironmentVariable("CYVIVAN_LATEST_VERSION_URL", "http://127.0.0.1:" + versionPort + "/latest.txt");
        }

        public CyviVanTests()
        {
            // The first DocumentComplete of a session checks for updates in the background; the
            // update test checks on its own.
            GlobalData.Instance.SetVersionCheckedThisSession(true);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ServersKey))
            {
                key.SetValue("ServersCount", 1);
                key.SetValue("ServerName_1", "Test server");
                key.SetValue("ServerUrl_1", Server);
            }
            module.OnError += e =>
            {
                errors.Add(e.Exception.Message);
                e.Handled = true;
            };
            FrameworkTests.AttachToBrowser(module, browser);
            // The module's window creates the toolbars when the browser has loaded them.
            FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
            toolbar = (MellaVikIEToolbar)module.ToolBars[0].ToolBarObj;
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(ServersKey, false);
            module.Dispose();
            // The reports, the history and the add-on's options folder outlive the process.
            foreach (string name in new[] { "CyviVan", "MellaVikHistory" })
                File.Delete(Path.Combine(Path.GetTempPath(), "ADXIESharedMemory." + name));
            DeleteOptionsFolder("CyviVanOptions");
        }

        /// <summary>
        /// Deletes an add-on's folder under the browser cache's Low folder, and Low when it is empty.
        /// </summary>
        internal static void DeleteOptionsFolder(string name)
        {
            string low = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), "Low");
            if (Directory.Exists(Path.Combine(low, name)))
                Directory.Delete(Path.Combine(low, name), true);
            if (Directory.Exists(low) && !Directory.EnumerateFileSystemEntries(low).Any())
                Directory.Delete(low);
        }

        private string Server => "http://127.0.0.1:" + serverPort + "/";

        private ToolStripSplitButton ReportButton => (ToolStripSplitButton)toolbar.Controls.OfType<ToolStrip>().Single().Items[0];

        private ToolStripItem MenuItem(string text) => ReportButton.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text);

        /// <summary>
        /// Clicks Report Issue on a page of a site visited before, and gives the report's id.
        /// </summary>
        private string ReportIssue(string site)
        {
            browser.Navigate(site + "/cart");
            browser.Navigate("http://other-" + Guid.NewGuid().ToString("N") + ".example/");
            browser.Navigate(site + "/checkout?step=2");
            browser.Sent.Clear();
            ReportButton.PerformButtonClick();
            string sent = browser.Sent.Single();
            Assert.StartsWith(Server + "issue/report?clientUrl=" + Uri.EscapeDataString(site + "/checkout?step=2")
                + "&browser=Internet%20Explorer%2011&scid=", sent);
            Assert.EndsWith(" flags 2048", sent);
            return sent.Substring(sent.IndexOf("scid=") + 5).Split(' ')[0];
        }

        [Fact]
        public void ReportIssueKeepsTheReportWithTheSitesHistoryAndOpensTheReportPageInANewTab()
        {
            string site = "http://shop-" + Guid.NewGuid().ToString("N") + ".example";
            string genid = ReportIssue(site);

            // No screenshot can be taken here (gdi32); the report goes on without it.
            ReportData report = GlobalData.Instance.GetReport(genid, true);
            Assert.Equal(Server, report.bdServer);
            Assert.Equal(site, report.host);
            LogDig history = report.logdig.Single();
            Assert.Equal("history", history.type);
            var items = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(history.text);
            Assert.Equal(new[] { site + "/checkout?step=2", site + "/cart" }, items.Select(i => (string)i["target"]));
            Assert.Empty(errors);
        }

        [Fact]
        public void APageWhoseUploadFrameAsksForTheReportGetsItPostedToTheServer()
        {
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(Server);
                listener.Start();
                // One report after another to the same server, as the pending reports allow.
                for (int i = 0; i < 3; i++)
                {
                    string site = "http://shop-" + Guid.NewGuid().ToString("N") + ".example";
                    string genid = ReportIssue(site);
                    var frame = new FrameStandIn("bdAddOnUploadFrame1");
                    frame.Page.Elements.Add(Meta("mellavik_go", genid));
                    frame.Page.Elements.Add(Meta("mellavik_action", "action-7"));
                    frame.Page.Elements.Add(Meta("mellavik_Cookie", "session=abc"));
                    browser.Page.Elements.Clear();
                    browser.Page.Elements.Add(frame);

                    IAsyncResult request = listener.BeginGetContext(null, null);
                    browser.Navigate(Server + "issue/report?scid=" + genid);
                    Assert.True(request.AsyncWaitHandle.WaitOne(10000), "no upload " + i);
                    HttpListenerContext context = listener.EndGetContext(request);
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.Close();

                    Assert.Equal("POST", context.Request.HttpMethod);
                    Assert.Equal("/logme/data", context.Request.Url.AbsolutePath);
                    Assert.Equal("session=abc", context.Request.Headers["Cookie"]);
                    Assert.StartsWith("application/json", context.Request.ContentType);
                    var json = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(body);
                    Assert.Equal(genid, json["genid"]);
                    Assert.Equal("ISSUE", json["kind"]);
                    Assert.Equal(site, json["host"]);
                    Assert.Equal("action-7", json["actionID"]);
                    var logdig = (Dictionary<string, object>)((ArrayList)json["logdig"])[0];
                    Assert.Equal("history", logdig["type"]);
                    Assert.Contains(site + "/cart", (string)logdig["text"]);
                    Assert.Null(GlobalData.Instance.GetReport(genid, false));
                }
            }
            Assert.Empty(errors);
        }

        [Fact]
        public void TheSettingsFormSavesTheServersAndTheMenuListsThem()
        {
            var answer = new DialogAnswerer(form =>
            {
                if (!(form is SettingsForm))
                    return false;
                DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                Assert.Equal(new object[] { "Test server", Server }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                grid.Rows[0].Cells[0].Value = "Renamed";
                grid.Rows.Add("Second", "http://127.0.0.1:1/second/");
                grid.Rows.Add("No address", "");
                form.AcceptButton.PerformClick();
                return true;
            });
            using (answer)
                MenuItem("MellaVik Add-on Settings").PerformClick();
            Assert.True(answer.Answered);

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ServersKey))
            {
                Assert.Equal(2, key.GetValue("ServersCount"));
                Assert.Equal("Renamed", key.GetValue("ServerName_1"));
                Assert.Equal("http://127.0.0.1:1/second/", key.GetValue("ServerUrl_2"));
            }
            // The toolbar asks every tab's module window to tell its toolbar; here the test is that window.
            FrameworkTests.Deliver(module, IEModule.WM_SERVERS_UPDATED, IntPtr.Zero, IntPtr.Zero);
            var items = ReportButton.DropDownItems.Cast<ToolStripItem>().TakeWhile(i => !(i is ToolStripSeparator));
            Assert.Equal(new[] { "Renamed (" + Server + ")", "Second (http://127.0.0.1:1/second/)" }, items.Select(i => i.Text));
            Assert.Empty(errors);
        }

        [Fact]
        public void CheckForUpdateOffersANewerVersionAndOpensItsDownloadPage()
        {
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + versionPort + "/");
                listener.Start();
                listener.GetContextAsync().ContinueWith(request =>
                {
                    using (var writer = new StreamWriter(request.Result.Response.OutputStream))
                        writer.WriteLine("3.2.0");
                    request.Result.Response.Close();
                });
                string text = null;
                var answer = new DialogAnswerer(form =>
                {
                    text = DialogAnswerer.MessageText(form);
                    form.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick();
                    return true;
                });
                using (answer)
                    MenuItem("Check for update").PerformClick();
                Assert.Contains("v3.2.0 is available", text);
            }
            Assert.Equal("http://addon-updates.example/browser-add-on/download/#ie flags 2048", browser.Sent.Single());
        }

        private static ElementStandIn Meta(string name, string content)
        {
            var meta = new ElementStandIn("META");
            meta.Attributes["name"] = name;
            meta.Attributes["content"] = content;
            return meta;
        }

        internal static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }
    }

    /// <summary>
    /// Answers the modal windows (message boxes, dialogs) that open while it is in use: each open
    /// form is handed to the answer, which returns true once it has answered.
    /// </summary>
    public sealed class DialogAnswerer : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        private readonly Stopwatch watch = Stopwatch.StartNew();

        public DialogAnswerer(Func<Form, bool> answer)
        {
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Answered |= answer(open);
                }
                // A dialog that nobody answers is closed, so a failing test does not hang.
                if (watch.ElapsedMilliseconds > 15000)
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        open.Close();
                }
            };
            timer.Start();
        }

        public bool Answered { get; private set; }

        /// <summary>
        /// The text of one of Mono's message boxes, which draws it rather than showing it in a control.
        /// </summary>
        public static string MessageText(Form messageBox)
        {
            return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(messageBox);
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }

    /// <summary>
    /// The browser stand-in of FrameworkTests as Internet Explorer's browser object, showing a page
    /// of the test's own; Navigate and Navigate2 note where the add-on sends the browser.
    /// </summary>
    public class CyviVanBrowser : WebBrowserStandIn
    {
        public readonly List<string> Sent = new List<string>();

        public CyviVanBrowser() : base(browser => new PageStandIn(browser))
        {
        }

        public PageStandIn Page => (PageStandIn)Document;

        public override void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            Sent.Add(URL + " flags " + Flags + " target " + TargetFrameName);
        }

        public override void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            Sent.Add(URL + " flags " + Flags);
        }
    }

    /// <summary>
    /// A page of the test's own: its elements, each with a tag, attributes and a place on the
    /// window, and its cookies.
    /// </summary>
    public class PageStandIn : DocumentStandIn, mshtml.HTMLDocument
    {
        public readonly List<ElementStandIn> Elements = new List<ElementStandIn>();

        public PageStandIn(BrowserStandIn browser) : base(browser)
        {
        }

        public new string cookie { get; set; } = string.Empty;
        public new mshtml.IHTMLElementCollection all => new ElementsStandIn(Elements);
        public new mshtml.IHTMLElement elementFromPoint(int x, int y) => Elements.LastOrDefault(e => e.Bounds.Contains(x, y));
        public mshtml.IHTMLElement documentElement => null;
        public mshtml.IHTMLElement getElementById(string v) => Elements.FirstOrDefault(e => e.id == v);
        public mshtml.IHTMLElementCollection getElementsByTagName(string v) => (mshtml.IHTMLElementCollection)all.tags(v);
        public object onmouseover { get; set; }
        public object onmouseout { get; set; }
        public object onmousedown { get; set; }
    }

    public class ElementsStandIn : mshtml.IHTMLElementCollection
    {
        private readonly List<ElementStandIn> elements;

        public ElementsStandIn(IEnumerable<ElementStandIn> elements) => this.elements = elements.ToList();

        public int length => elements.Count;
        public object tags(object tagName) => new ElementsStandIn(elements.Where(e => string.Equals(e.tagName, (string)tagName, StringComparison.OrdinalIgnoreCase)));
        public IEnumerator GetEnumerator() => elements.GetEnumerator();
    }

    public class ElementStandIn : mshtml.IHTMLElement
    {
        public string outerHTML { get; set; }
        public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();
        public Rectangle Bounds;

        public ElementStandIn(string tagName, ElementStandIn parent = null)
        {
            this.tagName = tagName;
            Parent = parent;
        }

        public ElementStandIn Parent { get; }
        public mshtml.IHTMLElement parentElement => Parent;
        public string tagName { get; }
        public string id { get; set; }
        public string className => null;
        public string innerHTML => string.Empty;
        public mshtml.IHTMLStyle style => throw new NotSupportedException();
        public object document => throw new NotSupportedException();
        public object children => throw new NotSupportedException();
        public object getAttribute(string strAttributeName, int lFlags) => Attributes.TryGetValue(strAttributeName, out string value) ? value : null;
        public void click() => throw new NotSupportedException();
    }

    public class AnchorStandIn : ElementStandIn, mshtml.HTMLAnchorElement
    {
        public AnchorStandIn(string href) : base("A") => this.href = href;

        public string href { get; set; }
    }

    /// <summary>
    /// An IFRAME element, which also answers as the browser that shows the frame's own page.
    /// </summary>
    public class FrameStandIn : ElementStandIn, mshtml.HTMLFrameElement, SHDocVw.IWebBrowser2
    {
        private readonly CyviVanBrowser frameBrowser = new CyviVanBrowser();

        public FrameStandIn(string name) : base("IFRAME") => Attributes["name"] = name;

        public PageStandIn Page => frameBrowser.Page;
        public string src => frameBrowser.LocationURL;
        public string name => Attributes["name"];
        public object Document => Page;
        public string LocationURL => frameBrowser.LocationURL;
        public string StatusText { get; set; }
        public bool Busy => false;
        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => throw new NotSupportedException();
        public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => throw new NotSupportedException();
        public void Stop() => throw new NotSupportedException();
        public void GoBack() => throw new NotSupportedException();
        public void ShowBrowserBar(ref object pvaClsid, ref object pvarShow, ref object pvarSize) => throw new NotSupportedException();
    }
}
