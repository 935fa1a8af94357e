using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SHDocVw;
using ZendaRen.DataModel;
using mshtml;

namespace ZendaRen.Web
{
    /// <summary>
    /// Names the two kinds of page in an extraction pass: a listing page and a page showing one
    /// row's details.
    /// </summary>
    public enum DataExtractorState { ProcessMasterPage, ProcessDetailsPage };

    public delegate void NavigationCompleteHandler(Navigator sender, ZendaRen.DataModel.TreeNode tree);
    public delegate void NavigationFailedHandler(Navigator sender, ZendaRen.DataModel.TreeNode tree);
    public delegate void DownloadProgressHandler(int Progress, int ProgressMax);
    /// <summary>
    /// Progress is reported as counts of listing pages, detail pages and data rows collected.
    /// </summary>
    public delegate void ExtractionProgressHandler(int masterPage, int detailsPage, int dataRows);

    /// <summary>
    /// Drives the browser for one navigation: opening a URL (or taking the page already shown),
    /// clicking an element or going back. It waits for the document within the NavigationSettings
    /// timeouts and then raises NavigationComplete once with the document's tree (null when no
    /// page can be read). After NavigationTimeout the page is read as it stands.
    /// </summary>
    public class Navigator
    {
        private const int PollingInterval = 100;

        private SHDocVw.WebBrowser explorer;
        private NavigationSettings settings;
        private Control owner;
        private Timer timer;
        private DateTime started;
        private DateTime? documentCompleted;
        private bool newDocument;

        /// <summary>
        /// settings null waits with the default timeouts for the page the browser shows.
        /// </summary>
        public Navigator(SHDocVw.WebBrowser explorer, NavigationSettings settings, Control owner)
        {
            this.explorer = explorer;
            this.settings = settings ?? new NavigationSettings();
            this.owner = owner;
        }

        /// <summary>
        /// True while a crawl runs unattended: windows the page tries to open are then cancelled.
        /// </summary>
        public bool DataCollectionMode { get; set; }

        public event NavigationCompleteHandler NavigationComplete;
        public event VoidEventHandler DownloadBegin;
        public event VoidEventHandler DownloadComplete;
        public event DownloadProgressHandler DownloadProgress;
        public event MessageEventHandler LogEvent;

        /// <summary>
        /// Opens the settings' URL, or waits for the page shown when it has none.
        /// </summary>
        public void Start()
        {
            if (string.IsNullOrEmpty(settings.Url))
            {
                Wait(false);
            }
            else
            {
                RaiseLogEvent("Navigating to " + settings.Url);
                Wait(true);
                object missing = System.Reflection.Missing.Value;
                explorer.Navigate(settings.Url, ref missing, ref missing, ref missing, ref missing);
            }
        }

        /// <summary>
        /// Clicks the element at the path in the current document. False when there is no such
        /// element; the navigation has then not started.
        /// </summary>
        public bool StartClick(List<PathElement> path)
        {
            IHTMLElement element;
            using (HtmlDocumentController controller = new HtmlDocumentController((HTMLDocument)explorer.Document))
            {
                element = controller.GetElement(path);
            }
            if (element == null)
            {
                RaiseLogEvent("Element to click is not found");
                return false;
            }
            Wait(settings.ExpectedResponse == ResponseType.NewPage);
            element.click();
            return true;
        }

        /// <summary>
        /// Goes back in the browser's history; false when there is no page to go back to.
        /// </summary>
        public bool StartGoBack()
        {
            Wait(true);
            try
            {
                explorer.GoBack();
                return true;
            }
            catch (Exception ex)
            {
                RaiseLogEvent("Cannot go back: " + ex.Message);
                ReleaseResources();
                return false;
            }
        }

        /// <summary>
        /// Stops waiting and lets go of the browser's events; NavigationComplete is not raised
        /// after this.
        /// </summary>
        public void ReleaseResources()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
                explorer.DocumentComplete -= explorer_DocumentComplete;
                explorer.DownloadBegin -= explorer_DownloadBegin;
                explorer.DownloadComplete -= explorer_DownloadComplete;
                explorer.ProgressChange -= explorer_ProgressChange;
                explorer.NewWindow3 -= explorer_NewWindow3;
            }
        }

        /// <summary>
        /// newDocument: a new page must arrive (DocumentComplete) before the document is read;
        /// otherwise the page shown is read once it is complete (a partial update of it).
        /// </summary>
        private void Wait(bool newDocument)
        {
            ReleaseResources();
            this.newDocument = newDocument;
            started = DateTime.Now;
            documentCompleted = null;
            explorer.DocumentComplete += explorer_DocumentComplete;
            explorer.DownloadBegin += explorer_DownloadBegin;
            explorer.DownloadComplete += explorer_DownloadComplete;
            explorer.ProgressChange += explorer_ProgressChange;
            if (DataCollectionMode)
                explorer.NewWindow3 += explorer_NewWindow3;
            timer = new Timer() { Interval = PollingInterval };
            timer.Tick += timer_Tick;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (DateTime.Now - started > TimeSpan.FromMilliseconds(settings.NavigationTimeout))
            {
                RaiseLogEvent("Navigation timeout: the page is read as it stands");
                Complete();
                return;
            }
            if (documentCompleted == null && !newDocument && IsDocumentComplete())
            {
                documentCompleted = DateTime.Now;
            }
            if (documentCompleted != null
                && DateTime.Now - documentCompleted.Value >= TimeSpan.FromMilliseconds(settings.PoolingIntervalAfterDocumentComplete)
                && !(settings.WaitForPendingDownloads && explorer.Busy))
            {
                Complete();
            }
        }

        private bool IsDocumentComplete()
        {
            HTMLDocument document = explorer.Document as HTMLDocument;
            return document != null && document.readyState == "complete";
        }

        private void Complete()
        {
            ReleaseResources();
            ZendaRen.DataModel.TreeNode tree = null;
            try
            {
                HTMLDocument document = explorer.Document as HTMLDocument;
                if (document != null)
                    tree = new TreeLoader(true).LoadDocumentTree(document);
            }
            catch (Exception ex)
            {
                RaiseLogEvent("Page cannot be read: " + ex.Message);
            }
            // Raised from the message loop, so that a handler may start the next navigation.
            owner.BeginInvoke(new MethodInvoker(() =>
            {
                if (NavigationComplete != null)
                    NavigationComplete(this, tree);
            }));
        }

        private void explorer_DocumentComplete(object pDisp, ref object URL)
        {
            // Frames complete one by one; the page has loaded when its own document is complete.
            if (IsDocumentComplete())
                documentCompleted = DateTime.Now;
        }

        private void explorer_DownloadBegin()
        {
            if (DownloadBegin != null)
                DownloadBegin();
        }

        private void explorer_DownloadComplete()
        {
            if (DownloadComplete != null)
                DownloadComplete();
        }

        private void explorer_ProgressChange(int Progress, int ProgressMax)
        {
            // The browser reports -1 when done, and at times more than the maximum.
            if (DownloadProgress != null && ProgressMax > 0 && Progress >= 0 && Progress <= ProgressMax)
                DownloadProgress(Progress, ProgressMax);
        }

        private void explorer_NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            RaiseLogEvent("New window cancelled: " + bstrUrl);
            Cancel = true;
        }

        private void RaiseLogEvent(string message)
        {
            if (LogEvent != null)
                LogEvent(message);
        }
    }

}
