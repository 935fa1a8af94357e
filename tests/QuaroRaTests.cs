using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ObroVik.IE;
using QuaroRa.IEAddon;
using Xunit;

namespace Tests
{
    public class QuaroRaTests
    {
        private const string CommandGuid = "{E26380C5-490A-4FA5-9763-AE245C7F647F}";

        /// <summary>
        /// The module as SetSite leaves it: its components found, its bars manager connected and
        /// the browser's events advised.
        /// </summary>
        private static IEModule Attach(QuaroRaBrowser browser)
        {
            var module = new IEModule();
            module.FindComponents();
            Manager(module).Initialize(IntPtr.Zero, module);
            FrameworkTests.AttachToBrowser(module, browser);
            return module;
        }

        private static ADXIEAdvancedBarsManager Manager(IEModule module)
        {
            return module.GetContainer().Components.OfType<ADXIEAdvancedBarsManager>().Single();
        }

        [Fact]
        public void TheCommandShowsAndHidesTheSidebar()
        {
            var browser = new QuaroRaBrowser();
            using IEModule module = Attach(browser);
            ADXIEAdvancedBarItem item = Manager(module).Bars[0];
            var bar = Assert.IsType<DFAdvancedBar>(item.BarObj);
            Assert.Same(bar, module.BarInterface);
            Assert.True(bar.Visible);

            Guid group = new Guid(CommandGuid);
            object input = null, output = null;
            ((IOleCommandTarget)module).Exec(ref group, 0, 0, ref input, ref output);
            Assert.False(item.Visible);
            Assert.False(bar.Visible);
            ((IOleCommandTarget)module).Exec(ref group, 0, 0, ref input, ref output);
            Assert.True(bar.Visible);
        }

        [Fact]
        public void AddToQuaroRaSendsTheLinkOrThePageToTheSidebar()
        {
            var browser = new QuaroRaBrowser();
            using IEModule module = Attach(browser);
            var sidebar = new SidebarRecorder();
            module.BarInterface = sidebar;
            ADXIEAdvancedBarItem item = Manager(module).Bars[0];
            item.Visible = false;

            var link = new AnchorStandIn("http://127.0.0.1/linked");
            var active = (SortedList)typeof(ADXIEModule).GetField("activeContextMenuItems", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
            active[0x7001u] = module.ContextMenu[0];
            foreach (var clicked in new object[] { link, new ElementStandIn("SPAN", link), new ElementStandIn("SPAN") })
            {
                FrameworkTests.SetField(module, "contextEventObject", clicked);
                FrameworkTests.Deliver(module, 11820, (IntPtr)0x7001, IntPtr.Zero);
            }

            Assert.Equal(new[] { "UrlDropped http://127.0.0.1/linked", "UrlDropped http://127.0.0.1/linked", "UrlDropped http://127.0.0.1/page" }, sidebar.Seen);
            Assert.True(item.Visible);
        }

        [Fact]
        public void OnlyAServicePageWithTheCommElementGetsTheExtensionThatDrivesTheSidebar()
        {
            var browser = new QuaroRaBrowser();
            using IEModule module = Attach(browser);
            var sidebar = new SidebarRecorder();
            module.BarInterface = sidebar;
            ADXIEAdvancedBarItem item = Manager(module).Bars[0];

            browser.Page.url = "http://www.sidebar-service.example/page";
            browser.Navigate(browser.Page.url);
            Assert.Null(browser.Page.Window.QuaroRaIEExt);

            browser.Page.Elements["QuaroRaSidebarComm"] = new ElementStandIn("SPAN");
            browser.Page.url = "http://127.0.0.1/page";
            browser.Navigate(browser.Page.url);
            Assert.Null(browser.Page.Window.QuaroRaIEExt);

            browser.Page.url = "http://www.sidebar-service.example/page";
            browser.Navigate(browser.Page.url);
            var extension = Assert.IsType<IEModule>(browser.Page.Window.QuaroRaIEExt);
            Assert.Same(module, extension);

            // What the page's script does with it.
            item.Visible = false;
            extension.Show();
            Assert.True(item.Visible);
            extension.ChangeSidebarUrl("http://127.0.0.1/sidebar");
            Assert.Equal(new[] { "url http://127.0.0.1/sidebar" }, sidebar.Seen);
        }

        [Fact]
        public void TheFirstConnectWritesTheMarkerShowsTheSidebarAndOpensTheRegistrationPage()
        {
            string marker = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuaroRa", "firstrun.txt");
            bool folderExisted = Directory.Exists(Path.GetDirectoryName(marker));
            string kept = File.Exists(marker) ? File.ReadAllText(marker) : null;
            File.Delete(marker);
            try
            {
                var browser = new QuaroRaBrowser();
                using IEModule module = Attach(browser);
                ADXIEAdvancedBarItem item = Manager(module).Bars[0];
                item.Visible = false;
                var connect = (ADXIEConnect_EventHandler)typeof(ADXIEModule).GetField("onConnect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);

                connect(module, 1);
                Assert.True(DateTime.TryParse(File.ReadAllText(marker), out _));
                Assert.True(item.Visible);
                Stopwatch watch = Stopwatch.StartNew();
                while (browser.LocationURL == "about:blank" && watch.ElapsedMilliseconds < 5000)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Equal("http://www.sidebar-service.example/Register", browser.LocationURL);

                // A later start finds the marker and leaves the browser where it is.
                item.Visible = false;
                browser.Navigate("http://127.0.0.1/page");
                connect(module, 1);
                Thread.Sleep(300);
                Application.DoEvents();
                Assert.Equal("http://127.0.0.1/page", browser.LocationURL);
                Assert.False(item.Visible);
            }
            finally
            {
                if (kept != null)
                    File.WriteAllText(marker, kept);
                else if (folderExisted)
                    File.Delete(marker);
                else
                    Directory.Delete(Path.GetDirectoryName(marker), true);
            }
        }

        [Fact]
        public void RegistrationAddsTheModuleAndItsCommandWithItsIcon()
        {
            Type type = typeof(IEModule);
            string clsid = type.GUID.ToString("B").ToUpper();
            string classKey = @"Software\Classes\CLSID\" + clsid;
            string bho = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\" + clsid;
            string extension = @"SOFTWARE\Microsoft\Internet Explorer\Extensions\" + CommandGuid;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(classKey))
                key.SetValue(string.Empty, type.FullName);
            string icon = null;
            try
            {
                IEModule.RegisterIEModule(type);
                Assert.NotNull(Registry.CurrentUser.OpenSubKey(bho));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(extension))
                {
                    Assert.Equal("QuaroRa®", key.GetValue("ButtonText"));
                    icon = (string)key.GetValue("Icon");
                }
                using (Stream embedded = type.Assembly.GetManifestResourceStream("QuaroRa.IEAddon.Icons.df.ico"))
                    Assert.Equal(embedded.Length, new FileInfo(icon).Length);

                IEModule.UnregisterIEModule(type);
                Assert.Null(Registry.CurrentUser.OpenSubKey(bho));
                Assert.Null(Registry.CurrentUser.OpenSubKey(extension));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(classKey, false);
                if (icon != null)
                    File.Delete(icon);
            }
        }

        private class SidebarRecorder : BarInterface
        {
            public readonly List<string> Seen = new List<string>();

            public void ChangeSidebarUrl(string url) => Seen.Add("url " + url);

            public void NotifyBrowser1(string name, string value) => Seen.Add(name + " " + value);
        }
    }

    /// <summary>
    /// The browser object as Internet Explorer hands it to an add-on (SHDocVw.WebBrowser), showing
    /// a page with the members that the add-ons read. Navigate2 navigates; ShowBrowserBar notes
    /// the bar it was asked to show.
    /// </summary>
    public class QuaroRaBrowser : WebBrowserStandIn
    {
        public readonly List<string> BarsShown = new List<string>();

        public QuaroRaBrowser() => Page = new HtmlPageStandIn(this);

        public HtmlPageStandIn Page { get; }
        public new object Document => Page;
        public tagREADYSTATE ReadyState { get; set; } = tagREADYSTATE.READYSTATE_COMPLETE;
        protected override object ShownDocument => Page;

        public override void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => Navigate(URL);
        public override void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) => Navigate((string)URL);
        public override void ShowBrowserBar(ref object pvaClsid, ref object pvarShow, ref object pvarSize) => BarsShown.Add(pvaClsid + " " + pvarShow);
        public override void Stop() { }
    }

    /// <summary>
    /// The page as an mshtml.HTMLDocument: its elements by id, its root element and the script
    /// window that page script shares with the add-on.
    /// </summary>
    public class HtmlPageStandIn : DocumentStandIn, mshtml.HTMLDocument
    {
        public readonly Dictionary<string, mshtml.IHTMLElement> Elements = new Dictionary<string, mshtml.IHTMLElement>();

        public HtmlPageStandIn(BrowserStandIn browser) : base(browser)
        {
        }

        public ScriptWindow Window { get; } = new ScriptWindow();
        public new object Script => Window;
        public mshtml.IHTMLElement documentElement { get; } = new ElementStandIn("HTML") { outerHTML = "<html><body>Test page</body></html>" };
        public mshtml.IHTMLElement getElementById(string v) => Elements.TryGetValue(v, out mshtml.IHTMLElement element) ? element : null;
        public mshtml.IHTMLElementCollection getElementsByTagName(string v) => throw new NotSupportedException();
        public object onmouseover { get; set; }
        public object onmouseout { get; set; }
        public object onmousedown { get; set; }

        /// <summary>
        /// The page's window object, as page script sees it.
        /// </summary>
        public class ScriptWindow
        {
            public object QuaroRaIEExt { get; set; }
        }
    }
}
