using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using ZendaRen.DataAccess;
using ZendaRen.DataModel;

namespace ZendaRen.Web
{
    /// <summary>
    /// Collects the data of a site layout with the browser: a DataExtractor reads each page the
    /// Navigator brings, and its clicks, go-backs and refreshes become the next navigation.
    /// Progress counts the listing pages done, the detail pages of the current listing and the
    /// rows collected.
    /// </summary>
    public class Crawler
    {
        private SHDocVw.WebBrowser explorer;
        private SiteLayout siteLayout;
        private Control owner;
        private DataExtractor extractor;
        private Navigator navigator;
        private NavigationSettings returnNavigation;
        private DataPageList collectedData = new DataPageList();
        private List<DataPage> deliveredPages;
        private int masterPage;
        private int detailsPage;

        public Crawler(SHDocVw.WebBrowser explorer, SiteLayout siteLayout, Control owner)
        {
            this.explorer = explorer;
            this.siteLayout = siteLayout;
            this.owner = owner;
            extractor = new DataExtractor(siteLayout);
            extractor.PerformClick += extractor_PerformClick;
            extractor.PerformGoBack += extractor_PerformGoBack;
            extractor.PerformRefresh += extractor_PerformRefresh;
            extractor.DataCollected += extractor_DataCollected;
            extractor.AutoSave += extractor_AutoSave;
            extractor.ExtractionComplete += extractor_ExtractionComplete;
            extractor.LogEvent += RaiseLogEvent;
        }

        public event VoidEventHandler ExtractionComplete;
        public event ExtractionProgressHandler ExtractionProgress;
        public event MessageEventHandler LogEvent;
        public event VoidEventHandler DownloadBegin;
        public event VoidEventHandler DownloadComplete;
        public event DownloadProgressHandler DownloadProgress;

        /// <summary>
        /// Starts on the page the browser shows; going back and refreshing use the next-page
        /// settings.
        /// </summary>
        public void Start()
        {
            returnNavigation = siteLayout.NextPageNavigation;
            Navigate(null).Start();
        }

        /// <summary>
        /// Opens the startup page first; returnNavigation is used for going back and refreshing,
        /// which have no settings of their own.
        /// </summary>
        public void Start(NavigationSettings startupNavigation, NavigationSettings returnNavigation)
        {
            this.returnNavigation = returnNavigation;
            Navigate(startupNavigation).Start();
        }

        /// <summary>
        /// The rows collected so far, with those of the listing page whose detail pages are still
        /// being visited.
        /// </summary>
        public DataPageList GetCollectedData()
        {
            DataPageList data = new DataPageList();
            data.AddDataPages(collectedData.DataPages);
            List<DataPage> buffered = extractor.GetBufferedData();
            if (buffered != deliveredPages)
                data.AddDataPages(buffered);
            return data;
        }

        /// <summary>
        /// Writes the collected rows to the auto-save file, where "View Last Data" reads them.
        /// </summary>
        public void SaveCollectedData()
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };
            FileSystem.WriteText(FileSystem.AutoSaveFileName, serializer.Serialize(GetCollectedData()));
        }

        public void Release()
        {
            ReleaseNavigator();
            extractor.PerformClick -= extractor_PerformClick;
            extractor.PerformGoBack -= extractor_PerformGoBack;
            extractor.PerformRefresh -= extractor_PerformRefresh;
            extractor.DataCollected -= extractor_DataCollected;
            extractor.AutoSave -= extractor_AutoSave;
            extractor.ExtractionComplete -= extractor_ExtractionComplete;
            extractor.LogEvent -= RaiseLogEvent;
        }

        private Navigator Navigate(NavigationSettings settings)
        {
            ReleaseNavigator();
            navigator = new Navigator(explorer, settings, owner) { DataCollectionMode = true };
            navigator.NavigationComplete += navigator_NavigationComplete;
            navigator.DownloadBegin += navigator_DownloadBegin;
            navigator.DownloadComplete += navigator_DownloadComplete;
            navigator.DownloadProgress += navigator_DownloadProgress;
            navigator.LogEvent += RaiseLogEvent;
            return navigator;
        }

        private void ReleaseNavigator()
        {
            if (navigator != null)
            {
                navigator.NavigationComplete -= navigator_NavigationComplete;
                navigator.DownloadBegin -= navigator_DownloadBegin;
                navigator.DownloadComplete -= navigator_DownloadComplete;
                navigator.DownloadProgress -= navigator_DownloadProgress;
                navigator.LogEvent -= RaiseLogEvent;
                navigator.ReleaseResources();
                navigator = null;
            }
        }

        private void navigator_NavigationComplete(Navigator sender, ZendaRen.DataModel.TreeNode tree)
        {
            if (sender != navigator)
                return;
            ReleaseNavigator();
            extractor.Process(tree);
            if (ExtractionProgress != null)
                ExtractionProgress(masterPage, detailsPage, GetCollectedData().DataPages.Count);
        }

        private void extractor_PerformClick(List<PathElement> link, NavigationSettings navigationSettings, ref bool processed)
        {
            if (link == null)
                return;
            processed = Navigate(navigationSettings).StartClick(link);
            if (processed && navigationSettings == siteLayout.DetailsPageNavigation)
            {
                detailsPage++;
            }
            else if (processed)
            {
                masterPage++;
                detailsPage = 0;
            }
        }

        private void extractor_PerformGoBack(ref bool processed)
        {
            processed = Navigate(returnNavigation).StartGoBack();
        }

        private void extractor_PerformRefresh(ref bool processed)
        {
            NavigationSettings settings = returnNavigation.Clone();
            settings.Url = explorer.LocationURL;
            Navigate(settings).Start();
            processed = true;
        }

        private void extractor_DataCollected(List<DataPage> dataPages, ref int pagesAccepted)
        {
            collectedData.AddDataPages(dataPages);
            deliveredPages = dataPages;
            pagesAccepted = dataPages.Count;
        }

        private void extractor_AutoSave(List<PathElement> nextElementPath)
        {
            SaveCollectedData();
        }

        private void extractor_ExtractionComplete()
        {
            ReleaseNavigator();
            if (ExtractionComplete != null)
                ExtractionComplete();
        }

        private void navigator_DownloadBegin()
        {
            if (DownloadBegin != null)
                DownloadBegin();
        }

        private void navigator_DownloadComplete()
        {
            if (DownloadComplete != null)
                DownloadComplete();
        }

        private void navigator_DownloadProgress(int Progress, int ProgressMax)
        {
            if (DownloadProgress != null)
                DownloadProgress(Progress, ProgressMax);
        }

        private void RaiseLogEvent(string message)
        {
            if (LogEvent != null)
                LogEvent(message);
        }
    }
}
