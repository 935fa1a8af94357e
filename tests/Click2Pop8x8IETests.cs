using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Click2Pop8x8;
using ObroVik.IE;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 018 in a browser of the test, against 017's tray program (its HTTP server on localhost:13001 and the CTI
    /// stand-in, shared with ClickToPopTests) and a server of the test for the vendor script.
    /// </summary>
    [Collection("Click2Pop")]
    public class Click2Pop8x8IETests
    {
        private readonly ClickToPopFixture fixture;

        public Click2Pop8x8IETests(ClickToPopFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Creates the module, hands it the browser as SetSite does and raises OnConnect as SetSite then does.
        /// </summary>
        internal static void Connect(ADXIEModule module, BrowserStandIn browser)
        {
            FrameworkTests.AttachToBrowser(module, browser);
            var onConnect = (ADXIEConnect_EventHandler)typeof(ADXIEModule).GetField("onConnect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
            onConnect?.Invoke(module, Thread.CurrentThread.ManagedThreadId);
        }

        private static LocalWeb ScriptServer()
        {
            var web = new LocalWeb(request => request.Target == "/c2pp.jsp" ? "window.c2pScan = 1;" : null);
            Environment.SetEnvironmentVariable("CLICK2POP_SCRIPT_URL", web.Address + "c2pp.jsp");
            return web;
        }

        [Fact]
        public void EachPageGetsTheScriptInItsHeadOnceAndTheTrayProgramsPagesNone()
        {
            using var web = ScriptServer();
            using var module = new Click2Pop8x8IE.IEModule();
            var browser = new PageBrowser();
            try
            {
                Connect(module, browser);
                var page = browser.Page = new Page("http://127.0.0.1/crm");
                browser.Navigate(page.url);
                browser.Navigate(page.url);
                var local = browser.Page = new Page("http://localhost:13001/click2dial/5550100/0.5");
                browser.Navigate(local.url);

                Node script = Assert.Single(page.Head.Kids);
                Assert.Equal(("8x8Click2PopScan", "text/javascript", "window.c2pScan = 1;"), (script.id, script.type, script.text));
                Assert.Empty(local.Head.Kids);
                Assert.Single(web.Requests);
            }
            finally
            {
                module.DisconnectSite(false);
                Environment.SetEnvironmentVariable("CLICK2POP_SCRIPT_URL", null);
            }
        }

        [Fact]
        public void ACallOfTheTrayProgramRunsThePagesCallbackOnceUntilTheModuleDisconnects()
        {
            ConfigurationForm form = Program.Configuration;
            form.Invoke((Action)(() =>
            {
                ClickToPopTests.Field<CheckBox>(form, "checkBoxShowPopup").Checked = false;
                ClickToPopTests.Field<CheckBox>(form, "checkBoxOpenBrowser").Checked = false;
            }));
            if (!CTIClient.Instance.IsLogin)
                ClickToPopTests.Get("/login/tester/secret");
            ClickToPopTests.WaitFor(() => CTIClient.Instance.IsLogin && form.Connected);
            using var web = ScriptServer();
            using var module = new Click2Pop8x8IE.IEModule();
            var browser = new PageBrowser();
            var page = browser.Page = new Page("http://127.0.0.1/crm", new Node(null, "SCRIPT", "c2pcb-reg", "crmPop"));
            try
            {
                Connect(module, browser);
                browser.Navigate(page.url);
                string callId = fixture.Cti.Command("ring 4155550177 Ann Lee");
                ClickToPopTests.WaitFor(() => page.Body.Kids.Any(n => n.id == "c2pcb"));
                Thread.Sleep(1500);
                Node callback = Assert.Single(page.Body.Kids, n => n.id == "c2pcb");
                Assert.Equal("crmPop('4155550177');c2pCallbackCleanup();", callback.text);
                fixture.Cti.Command("hangup " + callId);

                module.DisconnectSite(false);
                callId = fixture.Cti.Command("ring 4155550178 Bob Roe");
                Thread.Sleep(2500);
                fixture.Cti.Command("hangup " + callId);
                Assert.Single(page.Body.Kids, n => n.id == "c2pcb");
            }
            finally
            {
                module.DisconnectSite(false);
                Environment.SetEnvironmentVariable("CLICK2POP_SCRIPT_URL", null);
            }
        }
    }

    [CollectionDefinition("Click2Pop")]
    public class ClickToPopCollection : ICollectionFixture<ClickToPopFixture>
    {
    }

    /// <summary>
    /// The browser stand-in as the add-ons' code sees it, an SHDocVw.WebBrowser: it shows the test's Page and keeps
    /// the addresses that Navigate2 is asked to open.
    /// </summary>
    public class PageBrowser : WebBrowserStandIn
    {
        public Page Page;
        public readonly List<string> Opened = new List<string>();

        protected override object ShownDocument => Page;
        public override void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => Opened.Add((string)URL);
    }

    /// <summary>
    /// A page of the test as the browser's DOM offers it: a head, a body, elements found by tag and id, created and
    /// appended (an appended node leaves its former parent).
    /// </summary>
    public class Page : mshtml.HTMLDocument
    {
        public readonly Node Head, Body;

        public Page(string url, params Node[] content)
        {
            this.url = url;
            Head = new Node(this, "HEAD");
            Body = new Node(this, "BODY");
            foreach (Node node in content)
                Body.appendChild(node);
        }

        private IEnumerable<Node> Nodes => new[] { Head, Body }.SelectMany(n => n.Kids.Prepend(n));
        public mshtml.IHTMLElementCollection getElementsByTagName(string v) => new NodeList(Nodes.Where(n => n.tagName == v.ToUpper()));
        public mshtml.IHTMLElement getElementById(string v) => Nodes.FirstOrDefault(n => n.id == v);
        public mshtml.IHTMLElement createElement(string eTag) => new Node(this, eTag.ToUpper());
        public string url { get; }
        public mshtml.IHTMLElement documentElement => throw new NotSupportedException();
        public object onmouseover { get; set; }
        public object onmouseout { get; set; }
        public object onmousedown { get; set; }
        public object Script => throw new NotSupportedException();
        public string title => throw new NotSupportedException();
        public string cookie => throw new NotSupportedException();
        public string readyState => "complete";
        public mshtml.IHTMLElementCollection all => throw new NotSupportedException();
        public mshtml.IHTMLWindow2 parentWindow => throw new NotSupportedException();
        public mshtml.IHTMLSelectionObject selection => throw new NotSupportedException();
        public mshtml.IHTMLFramesCollection2 frames => throw new NotSupportedException();
        public mshtml.IHTMLElement elementFromPoint(int x, int y) => throw new NotSupportedException();
        public bool execCommand(string cmdID, bool showUI, object value) => throw new NotSupportedException();
    }

    /// <summary>
    /// An element of a Page: whatever kind the add-on takes it for (script, head, body), one level deep.
    /// </summary>
    public class Node : mshtml.HTMLScriptElement, mshtml.HTMLHeadElement, mshtml.HTMLBody
    {
        private Page page;
        private Node parent;
        public readonly List<Node> Kids = new List<Node>();

        public Node(Page page, string tag, string id = null, string innerHTML = null)
        {
            this.page = page;
            tagName = tag;
            this.id = id;
            this.innerHTML = innerHTML;
        }

        public mshtml.IHTMLDOMNode appendChild(mshtml.IHTMLDOMNode newChild)
        {
            var node = (Node)newChild;
            node.parent?.Kids.Remove(node);
            node.parent = this;
            node.page = page;
            Kids.Add(node);
            return node;
        }

        public string tagName { get; }
        public string id { get; set; }
        public string innerHTML { get; }
        public string type { get; set; }
        public string text { get; set; }
        public object document => page;
        public string nodeName => tagName;
        public mshtml.IHTMLDOMNode parentNode => parent;
        public mshtml.IHTMLElement parentElement => parent;
        public mshtml.IHTMLDOMNode firstChild => throw new NotSupportedException();
        public mshtml.IHTMLDOMNode nextSibling => throw new NotSupportedException();
        public string className => throw new NotSupportedException();
        public mshtml.IHTMLStyle style => throw new NotSupportedException();
        public object children => throw new NotSupportedException();
        public object getAttribute(string strAttributeName, int lFlags) => throw new NotSupportedException();
        public void click() => throw new NotSupportedException();
    }

    public class NodeList : mshtml.IHTMLElementCollection
    {
        private readonly List<Node> nodes;
        public NodeList(IEnumerable<Node> nodes) => this.nodes = nodes.ToList();
        public int length => nodes.Count;
        public IEnumerator GetEnumerator() => nodes.GetEnumerator();
        public object tags(object tagName) => throw new NotSupportedException();
    }

    /// <summary>
    /// A web server of the test on 127.0.0.1. Each request is kept and answered with what the test's function
    /// returns for it (404 for null). Asked as a proxy, the request's target is the whole address.
    /// </summary>
    public class LocalWeb : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<Request, string> answer;
        private readonly List<Request> requests = new List<Request>();

        public LocalWeb(Func<Request, string> answer)
        {
            this.answer = answer;
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Address => "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        public Request[] Requests { get { lock (requests) return requests.ToArray(); } }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(client));
            }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.UTF8);
                string[] first = reader.ReadLine().Split(' ');
                var request = new Request { Method = first[0], Target = first[1] };
                for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                    request.Headers[line.Substring(0, line.IndexOf(':'))] = line.Substring(line.IndexOf(':') + 1).Trim();
                var body = new char[request.Headers.TryGetValue("Content-Length", out string length) ? int.Parse(length) : 0];
                reader.ReadBlock(body, 0, body.Length);
                request.Body = new string(body);
                lock (requests) requests.Add(request);
                string content = answer(request);
                byte[] bytes = Encoding.UTF8.GetBytes(content ?? "not found");
                byte[] head = Encoding.ASCII.GetBytes((content == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK")
                    + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        public void Dispose() => listener.Stop();

        public class Request
        {
            public string Method, Target, Body;
            public readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }
    }
}
