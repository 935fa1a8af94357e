using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class PribetiaTests
    {
        /// <summary>
        /// The first page and the board's sign-in, sign-out, form and list pages refresh the toolbar. The refresh reads
        /// Internet Explorer's cookies of the board through wininet before it asks the board, and Mono cannot marshal
        /// that call (its object argument): the read fails each of its four tries, the toolbar shows that nobody is
        /// signed in, and the board's server (the test's, through the test's proxy setting) is never asked.
        /// </summary>
        [Fact]
        public void TheFirstPageAndTheBoardsSignInPagesRefreshTheToolbarsUser()
        {
            using var web = new LocalWeb(request => "<user><name>Ivan</name></user>");
            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(web.Address);
            using var module = new pribetia.IEModule();
            var browser = new BrowserStandIn();
            try
            {
                FrameworkTests.AttachToBrowser(module, browser);
                FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
                var toolbar = Assert.IsType<pribetia.oc3board_toolbar>(module.ToolBars[0].ToolBarObj);
                ToolStripItem user = ((ToolStrip)toolbar.Controls[0]).Items[0];
                Assert.Null(user.Text);

                foreach (string url in new[] { "http://127.0.0.1/page", "http://norrovik.example/products/oc3board2/form.php" })
                {
                    browser.Navigate(url);
                    ClickToPopTests.WaitFor(() => user.Text == "Вход не выполнен");
                    user.Text = null;
                }
                browser.Navigate("http://norrovik.example/products/oc3board2/");
                browser.Navigate("http://127.0.0.1/?login");
                Thread.Sleep(500);
                Assert.Null(user.Text);
                Assert.Equal(3, pribetia.IEModule.updateInfoTryCount);
                Assert.Empty(web.Requests);
            }
            finally
            {
                module.DisconnectSite(false);
                WebRequest.DefaultWebProxy = oldProxy;
            }
        }
    }
}
