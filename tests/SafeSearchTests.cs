using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 010's toolbar as its module loads it into a browser of the test. The rating site and the statistics site are a
    /// server of the test on 127.0.0.1, which the test's proxy setting puts in their place.
    /// </summary>
    public class SafeSearchTests : IDisposable
    {
        private readonly LocalWeb web;
        private readonly IWebProxy oldProxy = WebRequest.DefaultWebProxy;
        private readonly SafeSearch.IEModule module = new SafeSearch.IEModule();
        private readonly PageBrowser browser = new PageBrowser();
        private ToolStrip strip;

        public SafeSearchTests()
        {
            web = new LocalWeb(Answer);
            WebRequest.DefaultWebProxy = new WebProxy(web.Address);
            FrameworkTests.AttachToBrowser(module, browser);
        }

        /// <summary>What the browser asks of the module once its window is up: the toolbars, which then connect.</summary>
        private void LoadToolbar()
        {
            FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
            strip = (ToolStrip)Assert.IsType<SafeSearch.SafeSearch1>(module.ToolBars[0].ToolBarObj).Controls[0];
        }

        private static string Answer(LocalWeb.Request request)
        {
            switch (request.Target)
            {
                case "http://www.siterating.example/update/update_ie.txt": return "0.95";
                case "http://www.siterating.example/api/ie.php": return request.Body.Contains("shop.example") ? "shop.example|yellow|Caution" : null;
                default: return request.Target.StartsWith("http://www.lorrerel.example/stats/vercheck.php") ? "ok" : null;
            }
        }

        public void Dispose()
        {
            module.DisconnectSite(false);
            module.Dispose();
            WebRequest.DefaultWebProxy = oldProxy;
            web.Dispose();
        }

        private ToolStripItem Item(string name) => strip.Items[name];

        /// <summary>The toolbar's background work reports back through the test thread's messages.</summary>
        private static void Pump(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void OnConnectANewerVersionIsOfferedAndTheUserChecksIn()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LorreRel\SafeSearch"))
                key.SetValue("id", "u42");
            try
            {
                LoadToolbar();
                ToolStripItem update = Item("upver1");
                Pump(() => update.Available);
                Pump(() => web.Requests.Any(r => r.Target == "http://www.lorrerel.example/stats/vercheck.php?browser=ie&user=u42"));
                Assert.Equal("SafeSearch Client 0.9", web.Requests.First(r => r.Target.EndsWith("update_ie.txt")).Headers["User-Agent"]);

                update.PerformClick();
                Assert.Equal("http://www.siterating.example/toolbar/update.html", browser.Opened.Single());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\LorreRel", false);
            }
        }

        [Fact]
        public void EachPageIsRatedAndTheToolbarShowsItsColourAndRatingPages()
        {
            LoadToolbar();
            browser.Navigate("http://shop.example/cart");
            ToolStripItem status = Item("ToolStripButton4");
            Pump(() => status.Text == "Caution");
            Assert.Equal("url=http%3A%2F%2Fshop.example%2Fcart", web.Requests.Single(r => r.Method == "POST").Body);
            Assert.Equal("Domain: shop.example", Item("ToolStripLabel1").Text);
            Assert.Equal((Color.DarkOrange, true), (status.ForeColor, status.Enabled));

            Item("ToolStripButton3").PerformClick();
            status.PerformClick();
            Assert.Equal(new[] { "http://www.siterating.example/add_rating?u=shop.example", "http://www.siterating.example/view?u=shop.example" }, browser.Opened);

            // The rating site does not answer for this one.
            browser.Navigate("http://other.example/");
            Pump(() => status.Text == "Error: could not fetch data");
            Assert.False(status.Enabled);
            Assert.False(Item("ToolStripButton3").Enabled);
        }

        [Fact]
        public void SearchFeedbackAndAboutOpenTheirPages()
        {
            LoadToolbar();
            var search = (ToolStripTextBox)Item("searchq1");
            search.Text = "blue whale";
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(search.TextBox, new object[] { new KeyPressEventArgs('\r') });
            Item("ToolStripButton2").PerformClick();
            var menu = (ToolStripDropDownButton)Item("ToolStripDropDownButton1");
            menu.DropDownItems["FeedbackToolStripMenuItem"].PerformClick();
            menu.DropDownItems["AboutToolStripMenuItem"].PerformClick();

            string found = "http://www.siterating.example/search?q=blue%20whale";
            Assert.Equal(new[] { found, found, "http://www.siterating.example/feedback", "http://www.siterating.example/about" }, browser.Opened);
        }
    }
}
