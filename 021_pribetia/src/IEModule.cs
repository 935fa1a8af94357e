/*
 * Hooks a browser add-in module into page-load events and keeps a toolbar's user and file-list
 * panes in step with a remote service. When a document finishes loading, the handler decides
 * whether to refresh. A refresh starts a below-normal-priority thread that fetches user data over
 * HTTP, sending the browser's stored cookies for the service host. A logged-in result starts a
 * second thread that fetches the file list, and each thread hands its parsed dictionaries to the
 * toolbar object held by toolbar_item. Failures are retried through static counters that are reset
 * to 3 after the toolbar has been updated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ObroVik.IE;
using SHDocVw;
using mshtml;
using System.Threading;
using System.Net;
using System.Xml;
using System.IO;
using System.Text;

namespace pribetia
{
    [ComVisible(true)]
    [GuidAttribute("832323E3-C39B-4621-A279-FB21EBAD8B6B")]
    public class IEModule : ADXIEModule
    {
        [ComVisible(true)]
        public class IECustomCommands : ADXIEModule.ADXIECommandDispatcher
        {
        }

        private ObroVik.IE.ADXIEToolBarItem toolbar_item;

        [ComVisible(true)]
        public class IECustomContextMenuCommands : ADXIEModule.ADXIEContextMenuCommandDispatcher
        {
        }

        #region Add-in Express Automatic Code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates the container lazily on first request, so later callers share one instance;
        /// InitializeComponent replaces it with a fresh container whenever the module is
        /// constructed.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
          if (components == null)
          {
            components = new System.ComponentModel.Container();
          }
          return components;
        }

        [ComRegisterFunction()]
        public static void RegisterIEModule(Type t)
        {
          ADXIEModule.RegisterIEModuleInternal(t);
        }

        [ComUnregisterFunction()]
        public static void UnregisterIEModule(Type t)
        {
          ADXIEModule.UnregisterIEModuleInternal(t);
        }

        #endregion
        #region Add-in Express Form Region
        /// <summary>
        /// Builds the toolbar item, owned by the container, sets the module options and subscribes
        /// both document-complete handlers; only the second handler has a body.
        /// </summary>
        private void InitializeComponent()
        {
          this.components = new System.ComponentModel.Container();

            this.toolbar_item = new ObroVik.IE.ADXIEToolBarItem(this.components);
			// 
			// toolbar_item
			// 
			this.toolbar_item.HelpText = "ZALTALIN Интерактивная доска. Веб-расширение";
            this.toolbar_item.LoadAtStartup = true;
            this.toolbar_item.MenuText = "ZALTALIN Интерактивная доска";
            this.toolbar_item.Title = "ZALTALIN Интерактивная доска";
            this.toolbar_item.ToolBarType = "pribetia.oc3board_toolbar";
            // 
            // IEModule
            // 
            this.HandleShortcuts = true;
            this.LoadInMainProcess = false;
            this.ModuleName = "pribetia";
            this.ToolBars.Add(this.toolbar_item);
            this.DocumentComplete += new ObroVik.IE.ADXIEDocumentComplete_EventHandler(this.IEModule_DocumentComplete);
            this.DocumentComplete2 += new ObroVik.IE.ADXIEDocumentComplete2_EventHandler(this.IEModule_DocumentComplete2);
        }
        #endregion

        public IEModule() : base()
        {
            //
            // ObroVik initialization code
            //
            InitializeComponent();
        }

        public IEModule(System.ComponentModel.IContainer container)
        {
            //
            // ObroVik initialization code
            //
            container.Add(this);
            InitializeComponent();
        }
		
        // WebBrowser object
        public WebBrowser IEApp
        {
            // The as cast yields null rather than throwing when the underlying object is not a
            // WebBrowser.
            get { return IEObj as WebBrowser; }
        }

        // HTMLDocument object
        public HTMLDocument HTMLDocument
        {
            get { return HTMLDocumentObj as HTMLDocument; }
        }

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetGetCookieEx(
            string pchURL,  string pchCookieName, StringBuilder pchCookieData,
            ref int pcchCookieData, int dwFlags, object lpReserved);

        /// <summary>
        /// Reads the cookies for url in up to two attempts: first with a 256-character buffer,
        /// then, if that call fails, with a buffer sized from the value the first call left in
        /// datasize. A negative size or a second failure yields null.
        /// </summary>
        private static string GetCookieString(string url)
        {
            int datasize = 0x100;
            StringBuilder cookieData = new StringBuilder(datasize);
            if (!InternetGetCookieEx(url, null, cookieData, ref datasize, 0x2000, null))
            {
                if (datasize < 0)
                    return null;
                cookieData = new StringBuilder(datasize);
                if (!InternetGetCookieEx(
                    url, null, cookieData, ref datasize, 0x2000, null))
                    return null;
            }
            return cookieData.ToString();
        }

        /// <summary>
        /// Makes the first completed document seen by this module instance trigger a refresh,
        /// whatever its URL.
        /// </summary>
        private bool firstTime = true;

        /// <summary>
        /// Shared by every module instance and thread. Each failure decrements it, so starting from
        /// 3 the values 3, 2 and 1 allow retries and 0 stops them, giving four attempts in all.
        /// </summary>
        public static int updateInfoTryCount = 3;

        /// <summary>
        /// Runs on a worker thread with the module as data. Response text containing "error"
        /// anywhere counts as a failure, as do network and XML errors. The user counts as logged in
        /// only if the first user element has child nodes; each child becomes a name-to-text entry,
        /// and a repeated name keeps its last value.
        /// </summary>
        public static void updateInfo(object data)
        {
            IEModule module = (IEModule)data;
            bool logged = false;
            Dictionary<string, string> user = new Dictionary<string, string>();
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://norrovik.example/products/oc3board2/interface/user.php");
                req.Headers.Add(HttpRequestHeader.Cookie, GetCookieString("http://norrovik.example"));
                req.Timeout = 10000;
                req.KeepAlive = false;
                HttpWebResponse resp = (HttpWebResponse) req.GetResponse();
                StreamReader sr = new StreamReader(resp.GetResponseStream());
                String xml = sr.ReadToEnd();
                if (xml.Contains("error"))
                    throw new Exception();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode elem = doc.GetElementsByTagName("user").Item(0);
                logged = (elem != null && elem.HasChildNodes);
                if (logged)
                    for (XmlNode child = elem.FirstChild; child != null; child = child.NextSibling)
                        user[child.Name] = child.InnerText;
            }
            catch (Exception) {
                // A retry recurses on the same thread; the inner call updates the toolbar and
                // resets the counter, so the outer call returns without doing either.
                if (updateInfoTryCount-- > 0)
                {
                    updateInfo(data);
                    return;
                }
                logged = false;
            }
            // The list is fetched only for a logged-in user and on its own thread, so it may reach
            // the toolbar before or after the user data below.
            if (logged)
                updateListInNewThread(module);
            // ToolBarObj is cast to the toolbar type and called from this worker thread.
            oc3board_toolbar toolbar = (oc3board_toolbar) module.toolbar_item.ToolBarObj;
            toolbar.updateUser(logged, user);
            updateInfoTryCount = 3;
        }

        private static void updateInfoInNewThread(Object self) {
            new Thread(new ParameterizedThreadStart(updateInfo)) { Priority = ThreadPriority.BelowNormal }.Start(self);
        }

        public static int updateListTryCount = 3;

        /// <summary>
        /// Fetches the file list the same way as updateInfo. A response containing "&lt;html&gt;",
        /// a missing or empty files element, or any network or parse error counts as a failure.
        /// Each child of files becomes one dictionary of its child element names mapped to their
        /// text.
        /// </summary>
        public static void updateList(object data)
        {
            IEModule module = (IEModule)data;
            List<Dictionary<string, string>> files = new List<Dictionary<string, string>>();
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://norrovik.example/products/oc3board2/interface/list.php?xml");
                req.Headers.Add(HttpRequestHeader.Cookie, GetCookieString("http://norrovik.example"));
                req.Timeout = 10000;
                req.KeepAlive = false;
                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                StreamReader sr = new StreamReader(resp.GetResponseStream());
                string xml = sr.ReadToEnd();
                if (xml.Contains("<html>"))
                    throw new Exception();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode flist = doc.GetElementsByTagName("files").Item(0);
                if (flist == null || !flist.HasChildNodes)
                    throw new Exception();
                for (XmlNode child = flist.FirstChild; child != null; child = child.NextSibling)
                {
                    Dictionary<string, string> file = new Dictionary<string, string>();
                    foreach (XmlNode node in child.ChildNodes)
                        file[node.Name] = node.InnerText;
                    files.Add(file);
                }
            }
            catch (Exception) {
                // Uses the same retry scheme as updateInfo: up to three recursive retries on this
                // thread, with the innermost call updating the toolbar.
                if (updateListTryCount-- > 0)
                {
                    updateList(data);
                    return;
                }
            }
            {
                // Reached on success or after the last retry fails; in the latter case the toolbar
                // receives whatever files were added before the exception, possibly none.
                oc3board_toolbar toolbar = (oc3board_toolbar)module.toolbar_item.ToolBarObj;
                toolbar.updateList(files);
                updateListTryCount = 3;
            }
        }

        private static void updateListInNewThread(Object self)
        {
            new Thread(new ParameterizedThreadStart(updateList)) { Priority = ThreadPriority.BelowNormal }.Start(self);
        }

        /// <summary>
        /// A refresh starts with the user query only; the list follows from updateInfo when the
        /// user is logged in.
        /// </summary>
        private void updateAllInNewThread() {
            updateInfoInNewThread(this);
        }
      
        /// <summary>
        /// Refreshes after page loads that can change the login state or the files: the first
        /// completion seen, then pages on the service host whose URL carries a login or logout
        /// query or names form.php or list.php.
        /// </summary>
        private void IEModule_DocumentComplete2(object pDisp, string url, bool rootDocLoaded)
        {
            if (firstTime) {
                firstTime = false;
                updateAllInNewThread();
                // The first completion returns here without the URL checks below.
                return;
            }
            // Host and query checks use the lowercased URL, while the page names are matched
            // against the URL as given, so those two checks are case-sensitive.
            string lcurl = url.ToLower();
            if (lcurl.Contains("norrovik.example"))
            {
                if (lcurl.Contains("?login") ||
                    lcurl.Contains("?logout") ||
                    url.Contains("form.php") ||
                    url.Contains("list.php")) {
                        updateAllInNewThread();
                }
            }
        }

        private void IEModule_DocumentComplete(object pDisp, string url)
        {
        }
    }
}
