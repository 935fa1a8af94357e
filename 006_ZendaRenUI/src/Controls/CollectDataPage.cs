/*
 * Runs a data collection pass as one page of the data wizard. On attach it takes a copy of the
 * shared site layout, builds a Crawler over the host panel's browser and subscribes to its events,
 * then starts crawling either from the startup navigation or from the page already shown. Crawler
 * events update the progress bar, the page and row counters and the trace log. Completion, or the
 * Show Data button, merges the collected pages into SharedData and then opens ShowData or closes
 * the wizard. Detaching or pressing Edit releases the crawler, and Edit may first send the browser
 * back to the startup URL through two chained timers.
 */
using System;
using System.Windows.Forms;
using ZendaRen.Web;
using ZendaRen.DataModel;
using ZendaRen.DataAccess;

namespace ZendaRen.UI.Controls
{
    /*
     * Perfroms data collection reading the downloaded pages according to SiteLayout setings
     */
    public partial class CollectDataPage : BasePage
    {
        /// <summary>
        /// Created on each attach and set to null by ReleaseCrawler, which checks for null first so
        /// releasing twice does nothing.
        /// </summary>
        private ZendaRen.Web.Crawler crawler;
        /// <summary>
        /// Replaced by SharedData.SiteLayout.Clone() on every attach; the crawler and the log use
        /// this object, while the Edit path reads SharedData.SiteLayout directly.
        /// </summary>
        private SiteLayout siteLayout = new SiteLayout();
        protected SHDocVw.WebBrowser CurrentExplorer { get; set; }
        /// <summary>
        /// True only between OnAttach and OnDettach; while false, LogEvent still writes to the log
        /// file but skips the trace window.
        /// </summary>
        bool isAttached = false;
        bool navigationBegan = false;

        public CollectDataPage()
        {
            InitializeComponent();             
        }

        /// <summary>
        /// Start data collection from the web page according to the seleced settings for navigation and data extraction. 
        /// </summary>
        public override void OnAttach()
        {
            CurrentExplorer = this.HostPanel.Explorer; 
            this.buttonEdit.Visible = this.HostPanel.ContainsPage(PageType.MarkDataFields);
            
            isAttached = true;
            labelPagesProcessed.Text = "";
            this.buttonEdit.Visible = this.HostPanel.ContainsPage(PageType.MarkDataFields);
            this.buttonShowData.Enabled = false;

            // the object should never come from the browse extention!.            
            siteLayout = this.SharedData.SiteLayout.Clone();   
            // Runs before the crawler is constructed, so the crawler receives the optimized
            // settings.
            siteLayout.OptimizeNavigationSettings(); 

            crawler = new Crawler(this.CurrentExplorer, siteLayout, this);
            crawler.ExtractionComplete += new VoidEventHandler(crawler_ExtractionComplete);       
            crawler.ExtractionProgress += new ExtractionProgressHandler(crawler_ExtractionProgress);
            crawler.LogEvent += new MessageEventHandler(LogEvent);
            crawler.DownloadBegin += new VoidEventHandler(crawler_DownloadBegin);
            crawler.DownloadComplete += new VoidEventHandler(crawler_DownloadComplete);
            crawler.DownloadProgress += new DownloadProgressHandler(crawler_DownloadProgress);
            
            LogEvent(siteLayout.StartupNavigation.Url);
                       
            this.textBoxLocationUrl.Text = this.CurrentExplorer.LocationURL;
            Log.WriteLine("Data Sample:");
            Log.WriteLine(this.siteLayout.ToString());

            // This is an exact string comparison, so any difference in the URL text takes the
            // branch that navigates from the startup settings.
            if (this.CurrentExplorer.LocationURL != siteLayout.StartupNavigation.Url)
            {
                crawler.Start(siteLayout.StartupNavigation, siteLayout.NextPageNavigation);
            }
            else
            {
                Log.WriteLine("Start from the current page");
                crawler.Start();                
            }
            base.OnAttach();
        }

        /// <summary>
        /// Releases collection process.
        /// </summary>
        public override void OnDettach()
        {
            // Cleared before the release so that messages raised while the crawler saves or shuts
            // down reach only the log file, not the trace window about to be cleared.
            isAttached = false; 
            ReleaseCrawler();
            traceLog.Clear();
            traceLog.ClearUndo();            
            base.OnDettach();
        }

        private void ReleaseCrawler()
        {            
            if (this.crawler != null)
            {
                // Standalone means the host has no MarkDataFields page; only then does the crawler
                // save its own data before release.
                if (IsStandaloneProcess())
                {
                    crawler.SaveCollectedData();
                }
                

                // Removal with new delegate instances works because delegates compare equal by
                // target and method.
                crawler.ExtractionComplete -= new VoidEventHandler(crawler_ExtractionComplete);
                crawler.ExtractionProgress -= new ExtractionProgressHandler(crawler_ExtractionProgress);
                crawler.LogEvent -= new MessageEventHandler(LogEvent);
                crawler.DownloadBegin -= new VoidEventHandler(crawler_DownloadBegin);
                crawler.DownloadComplete -= new VoidEventHandler(crawler_DownloadComplete);
                crawler.DownloadProgress -= new DownloadProgressHandler(crawler_DownloadProgress);
                crawler.Release();
                crawler = null;    
            }
        }

        private bool IsStandaloneProcess()
        {
             return !this.HostPanel.ContainsPage(PageType.MarkDataFields);  
        }

        void crawler_DownloadProgress(int Progress, int ProgressMax)
        {
             // Maximum is set before Value because a ProgressBar rejects a Value outside
             // Minimum..Maximum.
             downloadProgressBar.Maximum = ProgressMax;
             downloadProgressBar.Value = Progress; 
        }

        void crawler_DownloadComplete()
        {
            downloadProgressBar.Visible = false; 
        }

        void crawler_DownloadBegin()
        {
           downloadProgressBar.Visible = true; 
        }

        void crawler_ExtractionComplete()
        {
            ShowCollectedData();            
        }

        void crawler_ExtractionProgress(int masterPage, int detailsPage, int dataRows)
        {
            buttonShowData.Enabled = true;
            this.textBoxLocationUrl.Text = this.CurrentExplorer.LocationURL;
            // Turns the zero-based master index into a one-based count: masterPage 0 with
            // detailsPage 3 shows "1/3", and with detailsPage 0 it shows "1".
            masterPage++;

            if (detailsPage > 0)
            {
                labelPagesProcessed.Text = masterPage.ToString() + "/" + detailsPage.ToString();
            }
            else
            {
                labelPagesProcessed.Text = masterPage.ToString();
            }

            this.UpdateDataRowCounter(dataRows); 
        }
        
        /// <summary>
        /// Transfers collected data to the shared object to be displayed by the browser extention.
        /// Changes page to ZendaRen.UI.Controls.PageType.ShowData if it is available
        /// </summary>
        private void buttonShowData_Click(object sender, EventArgs e)
        {
            ShowCollectedData();    
        }

        private void ShowCollectedData()
        {
            // An empty result is only logged; the empty list is still merged and the wizard still
            // moves on.
            if (this.crawler.GetCollectedData().DataPages.Count == 0)
            {
                LogEvent("No data found");
            }

            this.SharedData.CollectedData.AddDataPages(crawler.GetCollectedData().DataPages);

            // Goes to the results page when the host has one, otherwise closes the wizard.
            if(this.HostPanel.ContainsPage(PageType.ShowData))
            {
                this.SetPage(PageType.ShowData); 
            }
            else
            {
                this.CloseDataWizard();
            }
        }

        /// <summary>
        /// Logs occurred event in the trace window and in the application log file.
        /// </summary>
        /// <param name="eventDescription"></param>
        private void LogEvent(string eventDescription)
        {
            // Crawler events may arrive on another thread; the call is re-run on the UI thread
            // with Invoke, which waits for it to finish.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                    {
                        LogEvent(eventDescription);
                    }));
                return;
            }
            // Messages from a page that is not the active one are dropped entirely, even from the
            // log file.
            if (this.HostPanel == null || this.HostPanel.ActivePage != this)
            {
                return;
            }

            Log.WriteLine(eventDescription);

            if (!isAttached)
            {
                return; 
            }
            
            // Keeps the window bounded: at 4100 characters the first 3000 are removed, leaving
            // 1100 behind a "..." line.
            if (traceLog.TextLength > 4000)
            {
                string txt = traceLog.Text; 
                
                traceLog.Text = "..."+Environment.NewLine+ txt.Remove(0,3000);
            }
            
            labelCollectingData.Text = eventDescription;                
            traceLog.AppendText(eventDescription+Environment.NewLine);
            // Moves the caret to the end so ScrollToCaret shows the newest line.
            traceLog.Select(traceLog.TextLength - 1, 0);
            traceLog.ScrollToCaret();
        }

        /// <summary>
        /// Is called when Edit button is clicked
        /// </summary>
        private void buttonEditFields_Click(object sender, EventArgs e)
        {
            // Earlier results are discarded before the fields are edited again.
            this.SharedData.CollectedData.DataPages.Clear(); 
            // When the browser has moved away from the startup URL, it is stopped and the crawler
            // released; the stop timer then navigates back, and the navigation timer switches to
            // MarkDataFields 1500 ms later.
            if (Explorer.LocationURL != SharedData.SiteLayout.StartupNavigation.Url)
            {                
                this.Explorer.Stop();
                ReleaseCrawler();
                this.buttonShowData.Enabled = false;
                this.timerStopDelay.Enabled = true;
                this.timerStopDelay.Interval = 500;
            }
            else
            {
                SetPage(PageType.MarkDataFields);
            }
        }

        private void timerStopDelay_Tick(object sender, EventArgs e)
        {
            // Disabled first so each timer fires once per Edit.
            timerStopDelay.Enabled = false;

            // Missing.Value fills the optional COM arguments of Navigate that are not given here.
            object Nul = System.Reflection.Missing.Value;
            Explorer.Navigate(SharedData.SiteLayout.StartupNavigation.Url, ref Nul, ref Nul, ref Nul, ref Nul);
            timerNavigationDelay.Interval = 1500;
            timerNavigationDelay.Enabled = true;
        }

        private void timerNavigationDelay_Tick(object sender, EventArgs e)
        {
            timerNavigationDelay.Enabled = false;
            SetPage(PageType.MarkDataFields);
        }

        protected void UpdateDataRowCounter(int dataRows)
        {
            this.labelRowCount.Text = dataRows.ToString(); 
        }
    }

    /// <summary>
    /// Stores current layout of the navigation and data extraction settings.
    /// </summary>
    public class SharedData
    {
        public SiteLayout SiteLayout { get; set; }
        public DataPageList CollectedData { get; set; }
        public string DataTagToEdit { get; set; } 
        /// <summary>
        /// Both objects are created up front, so the pages can read SiteLayout and CollectedData
        /// without null checks.
        /// </summary>
        public SharedData()
        {
            SiteLayout = new SiteLayout();
            CollectedData = new DataPageList(); 
            DataTagToEdit = null; 
        }
    }
}
