/*
 * Adds an issue-reporting toolbar to Internet Explorer, built on the ObroVik.IE toolbar base
 * class. The toolbar rebuilds the server entries at the top of the split button's dropdown when it
 * connects and whenever it receives WM_SERVERS_UPDATED. Clicking the button reports to the only
 * server if there is exactly one, and otherwise opens the dropdown so the user can pick a server.
 * A report takes the current http(s) page URL, a JPEG screenshot of the parent window and the
 * history for that host. The report is stored in GlobalData, and then the browser is sent to the
 * chosen server's issue/report page. The settings item broadcasts WM_SERVERS_UPDATED after its
 * dialog closes, so the server menu is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ObroVik.IE;
using SHDocVw;
using mshtml;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Reflection;

namespace CyviVan
{
    [ComVisible(true)]
    [Guid("702AE40A-94DB-4E7B-A9DF-5B740C429133")]
    public partial class MellaVikIEToolbar : ADXIEToolbar
    {
        /// <summary>
        /// Names of generated server menu items start with this prefix. The rest of the name is the
        /// server's index in GetServers, which mellaVikServerMenuItem_Click parses back.
        /// </summary>
        private static readonly String SERVER_ITEM_PREFIX = "BDSERVER_";

        public MellaVikIEToolbar()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        public MellaVikIEToolbar(int mode)
            : base(mode)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Creates the components container on the first call and returns that same instance on
        /// every later call.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        public SHDocVw.WebBrowser IEApp
        {
            get { return IEObj as SHDocVw.WebBrowser; }
        }

        public mshtml.HTMLDocument HTMLDocument
        {
            get { return HTMLDocumentObj as mshtml.HTMLDocument; }
        }

        
        /// <summary>
        /// Filling the server menu on connect means the dropdown already lists the servers before
        /// the first click.
        /// </summary>
        private void MellaVikIEToolbar_OnConnect(object sender, int threadId)
        {
            refreshServersMenu();
        }

        private void reportIssue()
        {
            reportIssue(null);
        }
        /// <summary>
        /// A null server means the server is looked up from the page's host through GlobalData.
        /// </summary>
        private void reportIssue(BdServer server)
        {

            String url = ((IWebBrowser2)IEApp).LocationURL;
            // Only URLs starting with "http" (compared in lower case, so https also passes) are
            // reported. Pages such as about: or file: return without doing anything.
            if (url == null || !url.ToLower().StartsWith("http")) 
            {
                return;
            }

            ScreenShotDemo.ScreenCapture sc = new ScreenShotDemo.ScreenCapture();
            ReportData data = new ReportData(url);
            // Captures the parent window as JPEG. AddScreenshot ignores a null result, so the
            // report still goes ahead without an image.
            data.AddScreenshot(sc.CaptureWindowToBytes(ParentHandle, ImageFormat.Jpeg));
            data.AddHistory(GlobalData.Instance.FindHistoryItems(data.host));
            if (server == null)
            {
                server = GlobalData.Instance.GetMellaVikServerForHost(data.host);
            }
            String mellavikServer = server.Url;
            data.bdServer = mellavikServer;

            // The report is stored before navigating. The scid parameter carries data.genid so the
            // server page can refer to this stored report.
            GlobalData.Instance.AddReport(data);

            String newUrl = mellavikServer;
            if (!(newUrl.EndsWith("/")))
            {
                newUrl += "/";
            }
            newUrl += "issue/report?";
            newUrl += "clientUrl=" + encodeUrlParam(url) + "&";
            newUrl += "browser=" + encodeUrlParam("Internet Explorer " + Module.IEVersion) + "&";
            newUrl += "scid=" + data.genid;

            Object URL = newUrl;
            Object Flags = 0x800;
            Object TargetFrameName = Missing.Value;
            Object PostData = Missing.Value;
            Object Headers = Missing.Value;

            ((IWebBrowser2)IEApp).Navigate2(ref URL, ref Flags, ref TargetFrameName,
                    ref PostData, ref Headers);
        }

        /// <summary>
        /// EscapeDataString percent-encodes characters such as &amp; and =, so a page URL with its
        /// own query string cannot split into extra parameters.
        /// </summary>
        private String encodeUrlParam(String s)
        {
            return Uri.EscapeDataString(s);
        }

        private void splitButton_ButtonClick(object sender, EventArgs e)
        {
            List<BdServer> servers = GlobalData.Instance.GetServers();
            // Exactly one server reports at once. Zero or several servers open the dropdown
            // instead.
            if (servers.Count == 1)
            {
                reportIssue();
                return;
            }

            splitButton.ShowDropDown();
        }

        private void splitButton_Click(object sender, EventArgs e)
        {

        }

        private void refreshServersMenu()
        {
            ToolStripItemCollection menuItems = splitButton.DropDownItems;
            List<BdServer> servers = GlobalData.Instance.GetServers();

            ToolStripItem firstItem;
            // Deletes the server entries from the previous refresh, which sit above the separator.
            // The separator and the settings, update and about items below it stay.
            while (true)
            {
                firstItem = menuItems[0];
                if (firstItem is ToolStripSeparator) break;
                menuItems.Remove(firstItem);
            };

            int i = 0;
            ToolStripItem menuItem;
            foreach (BdServer server in servers)
            {
                menuItem = new ToolStripMenuItem();
                menuItem.Text = server.ToString();
                menuItem.Name = SERVER_ITEM_PREFIX + i;
                menuItem.AutoSize = true;
                menuItem.Click += new EventHandler(mellaVikServerMenuItem_Click);
                // Inserting at index i keeps the servers in GetServers order above the separator;
                // the first one is named "BDSERVER_0".
                menuItems.Insert(i, menuItem);
                i++;
            }
        }
        private void mellaVikServerMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            // For example, "BDSERVER_2" gives index 2, the third server. This relies on the server
            // list keeping the same order since the menu was last rebuilt.
            int serverIndex = Convert.ToInt32(item.Name.Substring(SERVER_ITEM_PREFIX.Length));

            List<BdServer> servers = GlobalData.Instance.GetServers();

            reportIssue(servers[serverIndex]);
        }

        private void mellaVikAddonSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SettingsForm form = new SettingsForm();
                form.ShowDialog(new WindowHandle(ParentHandle));
                // The broadcast reaches OnSendMessage, which rebuilds the server menu. Exceptions
                // from the dialog or the broadcast are shown in a message box.
                SendMessageToAll(IEModule.WM_SERVERS_UPDATED, IntPtr.Zero, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Form handling error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            (Module as IEModule).checkForUpdate(false);

        }

        private void aboutMellaVikAddonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String message = "You're using MellaVik Add-on for Internet Explorer v" + IEModule.THIS_ADD_ON_VERSION;
            MessageBox.Show(message, "MellaVik Add-on for IE", MessageBoxButtons.OK);
        }

        
        private void MellaVikIEToolbar_OnSendMessage(ADXIESendMessageEventArgs e)
        {
            // Any other message is ignored.
            if (e.Message == IEModule.WM_SERVERS_UPDATED)
            {
                refreshServersMenu();
            }
        }
    }
}
