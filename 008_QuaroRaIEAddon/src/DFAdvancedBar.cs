using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.IE;

namespace QuaroRa.IEAddon
{
    /// <summary>
    /// What the sidebar offers the module: the page it shows, and notifications to that page.
    /// </summary>
    public interface BarInterface
    {
        void ChangeSidebarUrl(string url);

        void NotifyBrowser1(string name, string value);
    }

    /// <summary>
    /// The QuaroRa sidebar: an advanced bar whose content is the sidebar page, shown in a browser
    /// control. When the bars manager connects it to the module, it becomes the module's
    /// BarInterface.
    /// </summary>
    [ComVisible(false)]
    public class DFAdvancedBar : ADXIEAdvancedBar, BarInterface
    {
        private readonly WebBrowser _browser;

        public DFAdvancedBar()
        {
            Title = "QuaroRa®";
            _browser = new WebBrowser();
            _browser.Dock = DockStyle.Fill;
            _browser.ScriptErrorsSuppressed = true;
            Controls.Add(_browser);
            OnConnect += new ADXIEConnect_EventHandler(DFAdvancedBar_OnConnect);
        }

        private void DFAdvancedBar_OnConnect(object sender, int threadId)
        {
            ((IEModule)Module).BarInterface = this;
        }

        public void ChangeSidebarUrl(string url)
        {
            _browser.Navigate(url);
        }

        /// <summary>
        /// Calls the sidebar page's script function name with value, e.g. UrlDropped(url).
        /// </summary>
        public void NotifyBrowser1(string name, string value)
        {
            if (_browser.Document != null)
            {
                _browser.Document.InvokeScript(name, new object[] { value });
            }
        }
    }
}
