/*
 * Turns the pages a browser loads one after another into master and detail data through a
 * three-state machine. The host passes each new document tree to Process, which reads it as a
 * listing page, a detail page or a reloaded listing, according to State. No navigation is done
 * here: it is requested through the PerformClick, PerformGoBack and PerformRefresh events, whose
 * handlers set a ref flag when they have started it, and the next tree the host passes continues
 * the run. DataContext holds the rows of the current listing and the row being filled in, and
 * RetryCount is shared by the listing and reload paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mshtml;
using ZendaRen.DataModel;

namespace ZendaRen.Web
{
    /// <summary>
    /// The handler sets pagesAccepted. When it is zero and StopPagingOnEmptyPage is on, paging
    /// stops on pages without detail tags.
    /// </summary>
    public delegate void DataCollectedHandler(List<DataPage> dataPages, ref int pagesAccepted);
    /// <summary>
    /// The handlers of this and the next two delegates set processed to true only when they have
    /// started the navigation. False makes the extractor end the run or fall back.
    /// </summary>
    public delegate void PerformClickHandeler(List<PathElement> link, NavigationSettings navigationSettings, ref bool processed);
    public delegate void PerformRefreshHandler(ref bool processed);
    public delegate void PerformGoBackHandler(ref bool processed);
    public delegate void VoidEventHandler();
    public delegate void MessageEventHandler(string message);
    public delegate void AutoSaveHandler(List<PathElement> nextElementPath);

    public class DataExtractor
    {
        /// <summary>
        /// Tells what kind of page the next tree passed to Process is expected to be.
        /// </summary>
        public enum ExtractorState
        {
            WaitForNewMasterPage, 
            WaitForDetailPage,
            WaitForMasterPageReload
        }

        /// <summary>
        /// Position indexes the row of DataPages whose detail page is next to be opened, and runs
        /// from 0 up to DataPages.Count.
        /// </summary>
        public class ExtractorDataContext
        {
            public int Position { get; set; }
            public List<DataPage> DataPages { get; set; }

            public ExtractorDataContext()
            {
                Position = 0;
                DataPages = new List<DataPage>();
            }
        }

        /// <summary>
        /// Null between listing pages. It is set only when the site has detail tags.
        /// </summary>
        public ExtractorDataContext DataContext;

        private SiteLayout siteLayout;

        public DataExtractor(SiteLayout site)
        {
            siteLayout = site;
            State = ExtractorState.WaitForNewMasterPage;
            DataContext = null;
            RetryCount = 0;
        }

        public ExtractorState State { get; set; }

        public event PerformClickHandeler PerformClick;
        public event DataCollectedHandler DataCollected;
        public event PerformGoBackHandler PerformGoBack;
        public event PerformRefreshHandler PerformRefresh;
        public event AutoSaveHandler AutoSave;
        public event VoidEventHandler ExtractionComplete;
        public event MessageEventHandler LogEvent;

        /// <summary>
        /// Each Raise method returns false when no handler is attached, and the callers treat that
        /// as a failed navigation.
        /// </summary>
        private bool RaisePerformClick(List<PathElement> link, NavigationSettings navigationSettings)
        {
            bool processed = false;
            if (PerformClick != null)
                PerformClick(link, navigationSettings, ref processed);
            return processed;
        }

        private bool RaisePerformGoBack()
        {
            bool processed = false;
            if (PerformGoBack != null)
                PerformGoBack(ref processed);
            return processed;
        }

        private bool RaisePerformRefresh()
        {
          bool processed = false;
          if (PerformRefresh != null)
              PerformRefresh(ref processed);
          return processed;
        }


        private void RaiseExtractionComplete()
        {
            if (ExtractionComplete != null)
                ExtractionComplete();
        }

        private int RaiseDataCollected(List<DataPage> dataPages)
        {
            int pagesAccepted = 0;
            if (DataCollected != null)
                DataCollected(dataPages, ref pagesAccepted);
            return pagesAccepted;
        }

        private void RaiseLogEvent(string message)
        {
            if (LogEvent != null)
                LogEvent(message);

        }

        /// <summary>
        /// Retries run while RetryCount is 0 to 3, so four retries are made and the fifth empty
        /// parse in a row gives up.
        /// </summary>
        private int MaxRetryCount = 3;
        private int RetryCount { get; set; }

        /// <summary>
        /// Returns the context's own list, not a copy, when it holds rows, so later changes to the
        /// context show through; otherwise it returns a new empty list.
        /// </summary>
        public List<DataPage> GetBufferedData()
        {
            var pages = new List<DataPage>();
            if (DataContext != null && DataContext.DataPages != null && DataContext.DataPages.Count > 0)
                pages = DataContext.DataPages;
            return pages;
        }

        /// <summary>
        /// A null tree ends the run at once whatever the state is; State itself is left as it was.
        /// </summary>
        public void Process(TreeNode tree)
        {
            if (tree == null)
            {                
                RetryCount = 0;
                RaiseLogEvent("Empty document tree. Page cannot be parsed. Stop collecting data");
                RaiseExtractionComplete();
                return;
            }
            switch (State)
            {
                case ExtractorState.WaitForNewMasterPage:     
                        ProcessMasterPage(tree);
                    break;                
                case ExtractorState.WaitForMasterPageReload:
                    ProcessContext(tree);
                    break;
                case ExtractorState.WaitForDetailPage:
                    ProcessDetailPage(tree);
                    break;
            }
        }

        /// <summary>
        /// If the page does not parse as a detail page but still parses as the listing with the
        /// same row count, the click did not navigate. The listing is then refreshed and the row is
        /// skipped.
        /// </summary>
        private void ProcessDetailPage(TreeNode tree)
        {
            RaiseLogEvent("Collecting detail data for item " + DataContext.Position.ToString());
            var dtc = new DocumentTreeController(tree, siteLayout.ParserSettings.MinimumDataQuality);

            var dataPage = LoadDetailsPage(dtc);
            if (dataPage == null || !dataPage.IsValidPage(siteLayout.ParserSettings.MinimumDataQuality))
            {
                var pages = dtc.LoadDataPages(siteLayout.GetMasterDataTags());
                // Equal row counts are the test for still being on the listing, e.g. 20 rows
                // before the click and 20 now.
                if (pages != null && pages.Count == DataContext.DataPages.Count)
                {
                    RaiseLogEvent("Detail Page failed to load. Scraper is on the master page");
                    if (!RaisePerformRefresh())
                    {
                        RaiseLogEvent("Cannot return to master page. Stop data extraction");
                        RaiseExtractionComplete();
                        return;
                    }
                    State = ExtractorState.WaitForMasterPageReload;
                    // Moving past the row keeps the same failing link from being clicked again on
                    // the reload.
                    DataContext.Position += 1;
                    return;
                }
            }

            RetryCount = 0;
            if (dataPage != null)
            {
                // Only valid items are appended to the row at Position, although the log counts
                // all the items found.
                var detailColumns =
                    dataPage.DataItems.FindAll(s => s.IsInvalid == false);
                DataContext.DataPages[DataContext.Position].DataItems.AddRange(detailColumns);
                RaiseLogEvent("Detail Columns added " + dataPage.DataItems.Count.ToString());
            }
            // Position moves on before going back, so the reload resumes at the next row. A page
            // that gave no data still counts as done.
            DataContext.Position += 1;
            var processed = RaisePerformGoBack();
            if (processed)
                State = ExtractorState.WaitForMasterPageReload;
            else
            {
                RaiseLogEvent("Cannot return to master page. Stop data extraction");
                RaiseExtractionComplete();
            }
        }

        /// <summary>
        /// Tries a single-page parse first. If that is null or below the quality rate, it takes the
        /// first page of a multi-page parse. The result may still be invalid, or null when neither
        /// parse finds anything.
        /// </summary>
        private DataPage LoadDetailsPage(DocumentTreeController dtc)
        {
            var dataPage = dtc.LoadDataPage(siteLayout.GetDetailDataTags());
            if (dataPage == null || !dataPage.IsValidPage(dtc.MinQualityRate))
            {
                var pages = dtc.LoadDataPages(siteLayout.GetDetailDataTags());
                if (pages.Count > 0)
                    dataPage = pages[0];
            }
            return dataPage;
        }


        private void ProcessMasterPage(TreeNode tree)
        {
            RaiseLogEvent("Collecting master page data...");
            var dtc = new DocumentTreeController(tree, siteLayout.ParserSettings.MinimumDataQuality);
            var dataPages = dtc.LoadDataPages(siteLayout.GetMasterDataTags());
            RaiseLogEvent("Data rows found on master page: " + dataPages.Count.ToString());
            // An empty listing is retried, or after four retries either ends the run
            // (StopPagingOnEmptyPage) or is skipped by clicking the next page.
            if (dataPages.Count == 0)
            {
                // Retry budget spent: with StopPagingOnEmptyPage the run ends. Otherwise the
                // empty page is skipped and paging moves on to the next listing page.
                if (RetryCount > MaxRetryCount)
                {
                    RetryCount = 0;
                    if (siteLayout.ParserSettings.StopPagingOnEmptyPage)
                    {
                        // The empty list is still reported before the run ends.
                        RaiseDataCollected(dataPages);
                        RaiseLogEvent("Page does not contain any valid rows. StopPagingOnEmptyPage is on");
                        RaiseExtractionComplete();
                        return;
                    }                        
                    NavigateToNextMasterPage(dtc);
                }
                else
                {
                    RaiseLogEvent("Master Page failed to reload. Retry");
                    // State stays WaitForNewMasterPage, so the tree after the retry is parsed
                    // again as a listing.
                    State = ExtractorState.WaitForNewMasterPage;
                    RetryCount += 1;
                    // A valid detail page here means the browser still shows a detail page, so
                    // going back reaches the listing; otherwise the page is refreshed.
                    var dataPage = LoadDetailsPage(dtc);
                    var processed = false;
                    if (dataPage != null && dataPage.IsValidPage(siteLayout.ParserSettings.MinimumDataQuality))
                        processed = RaisePerformGoBack();
                    else
                        processed = RaisePerformRefresh();

                    if (!processed)
                    {
                        RaiseLogEvent("Cannot return to master page. Stop data extraction");
                        RaiseExtractionComplete();
                    }
                }
                return;
            }

            RetryCount = 0;

            // Without detail tags the rows are reported as parsed and paging moves on; no
            // DataContext is built.
            if (siteLayout.GetDetailDataTags().Count == 0)
            {
                int pagesAccepted = RaiseDataCollected(dataPages);
                if (pagesAccepted == 0 && siteLayout.ParserSettings.StopPagingOnEmptyPage)
                {
                    RaiseLogEvent("Page does not contain any valid rows. StopPagingOnEmptyPage is on");
                    RaiseExtractionComplete();
                    return;
                }
                NavigateToNextMasterPage(dtc);
                return;
            }

            // The context starts at row 0, and ProcessContext works on the same tree at once, so
            // the first detail click needs no reload.
            DataContext = new ExtractorDataContext();
            DataContext.DataPages = dataPages;
            ProcessContext(tree);
        }

        /// <summary>
        /// Ends the run when no next-page element is set or the click is not started.
        /// </summary>
        private void NavigateToNextMasterPage(DocumentTreeController dtc)
        {
            if (siteLayout.GetNextPageElement() != null)
            {
                var path = GetNextElementPath(dtc);

                // AutoSave receives the next page's path before it is clicked.
                if (siteLayout.ParserSettings.AutoSave)
                    RaiseAutoSaveEvent(path);

                if (!RaisePerformClick(path, siteLayout.NextPageNavigation))
                {
                    RaiseLogEvent("Next page element is disabled or does not exist");
                    RaiseExtractionComplete();
                }
            }
            else
            {
                RaiseLogEvent("Next page element is not set");
                RaiseExtractionComplete();
            }
        }

        private void RaiseAutoSaveEvent(List<PathElement> nextElementPath)
        {
            if (AutoSave != null)
                AutoSave(nextElementPath);

        }

        /// <summary>
        /// PreprocessNextPageElement may rewrite the tag's Data before FindModifiedPath looks for
        /// it in the current tree.
        /// </summary>
        private List<PathElement> GetNextElementPath(DocumentTreeController dtc)
        {
            var nextElement = siteLayout.GetNextPageElement();            
            List<PathElement> path = null;
            PreprocessNextPageElement(nextElement);
            path = dtc.FindModifiedPath(nextElement, 0);
            return path;
        }

        /// <summary>
        /// The first call parses the tag's Data as the next page number and leaves it as it is;
        /// each later call adds one and writes it back. With Data "2" the calls give 2, then "3",
        /// then "4". Data that is not a number leaves nextPageNumber at 0, and Data is then never
        /// changed.
        /// </summary>
        private bool nextPageNumberVerified = false;
        private int nextPageNumber = 0;
        private void PreprocessNextPageElement(DataTag nextElement)
        {
            if (nextPageNumberVerified == false)
            {
                nextPageNumberVerified = true;
                int.TryParse(nextElement.Data, out nextPageNumber);
            }
            else
            {
                if (nextPageNumber > 0)
                {
                    nextPageNumber++;
                    nextElement.Data = nextPageNumber.ToString();
                }
            }
        }

        /// <summary>
        /// Handles a reloaded listing: it brings the context up to date, then clicks the detail
        /// link of the next row that has one.
        /// </summary>
        private void ProcessContext(TreeNode tree)
        {
            // With no context it returns without raising any event.
            if (DataContext == null || DataContext.DataPages == null)
                return;

            var dtc = new DocumentTreeController(tree, siteLayout.ParserSettings.MinimumDataQuality);
            var dataPages = dtc.LoadDataPages(siteLayout.GetMasterDataTags());
            // Unlike the listing path, running out of retries here always ends the run and reports
            // nothing; the rows gathered stay in DataContext.
            if (dataPages == null || dataPages.Count == 0)
            {
                if (RetryCount > MaxRetryCount)
                {
                    RetryCount = 0;
                    RaiseLogEvent("Page does not contain any valid rows.");
                    RaiseExtractionComplete();
                    return;
                }
                else
                {
                    RaiseLogEvent("Master Page failed to reload. Retry");
                    State = ExtractorState.WaitForMasterPageReload;
                    RetryCount += 1;
                    var dataPage = LoadDetailsPage(dtc);
                    var processed = false;
                    if (dataPage != null && dataPage.IsValidPage(siteLayout.ParserSettings.MinimumDataQuality))
                        processed = RaisePerformGoBack();
                    else
                        processed = RaisePerformRefresh();

                    if (!processed)
                    {
                        RaiseLogEvent("Unable to recover from a navigation error");
                        RaiseExtractionComplete();
                    }
                }
                    
                return;
            }
            
            // Parses the same tree again so the rows still to be opened carry paths into the
            // current document.
            RefreshDataContext(tree);

            RetryCount = 0;
            // Rows with no detail link that can be clicked are passed over. The first click
            // started returns, with State set to WaitForDetailPage.
            while (DataContext.Position < DataContext.DataPages.Count)
            {
                if (RequestNextDetailsPage())
                {
                    State = ExtractorState.WaitForDetailPage;
                    return;
                }
                DataContext.Position += 1;
            }
            // Every row has been handled, so the page is reported and the next listing page is
            // requested.
            RaiseDataCollected(DataContext.DataPages);

            NavigateToNextMasterPage(dtc);
            // This clears the same list that was passed to DataCollected, so a handler that keeps
            // the rows must copy them.
            DataContext.DataPages.Clear();
            DataContext = null;
            State = ExtractorState.WaitForNewMasterPage;
        }

        /// <summary>
        /// Keeps the rows before Position, which already hold detail items, and takes the rest from
        /// the fresh parse. With Position 3 and 10 rows parsed, rows 0 to 2 are kept and rows 3 to
        /// 9 are new. If the parse has no more than Position rows, the context is left as it was.
        /// </summary>
        public void RefreshDataContext(TreeNode tree)
        {
            var dtc = new DocumentTreeController(tree, siteLayout.ParserSettings.MinimumDataQuality);
            var dataPages = dtc.LoadDataPages(siteLayout.GetMasterDataTags());
            if (dataPages.Count > DataContext.Position)
            {
                DataContext.DataPages = DataContext.DataPages.GetRange(0, DataContext.Position);
                DataContext.DataPages.AddRange(dataPages.GetRange(DataContext.Position, dataPages.Count - DataContext.Position));
            }
        }

        /// <summary>
        /// Clicks the path of the first item in the current row whose FieldName matches the master
        /// detail tag. It returns false when there is no tag, no matching item or only an invalid
        /// one, or when no handler starts the navigation.
        /// </summary>
        private bool RequestNextDetailsPage()
        {
            bool processed = false;
            DataTag detailDataTag = siteLayout.GetMasterDetailDataTag();
            if (detailDataTag == null)
                return false;

           DataItem detailLinkPath = null;
            foreach (var dataItem in DataContext.DataPages[DataContext.Position].DataItems)
            {
                if (detailDataTag.FieldName == dataItem.FieldName)
                {
                    detailLinkPath = dataItem;
                    break;
                }
            }
            if (detailLinkPath != null && !detailLinkPath.IsInvalid)
                processed = RaisePerformClick(detailLinkPath.Path, siteLayout.DetailsPageNavigation);
            return processed; 
        }



    }
}
