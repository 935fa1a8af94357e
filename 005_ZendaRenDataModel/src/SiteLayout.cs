using System;
using System.Collections.Generic;
using System.Text;

namespace ZendaRen.DataModel
{
    /// <summary>
    /// What to collect from one site: the marked fields and how to navigate and judge its pages.
    /// </summary>
    [Serializable]
    public class SiteLayout
    {
        public string HostUrl { get; set; }
        public DateTime LastModified { get; set; }
        public WebBrowserMode WebBrowserMode { get; set; }
        public List<DataTag> DataTags { get; set; }
        public NavigationSettings StartupNavigation { get; set; }
        public NavigationSettings NextPageNavigation { get; set; }
        public NavigationSettings DetailsPageNavigation { get; set; }
        public ParserSettings ParserSettings { get; set; }

        public SiteLayout()
        {
            DataTags = new List<DataTag>();
            StartupNavigation = new NavigationSettings();
            NextPageNavigation = new NavigationSettings();
            DetailsPageNavigation = new NavigationSettings();
            ParserSettings = new ParserSettings();
        }

        public SiteLayout Clone()
        {
            return new SiteLayout
            {
                HostUrl = HostUrl,
                LastModified = LastModified,
                WebBrowserMode = WebBrowserMode,
                DataTags = DataTag.Clone(DataTags),
                StartupNavigation = StartupNavigation.Clone(),
                NextPageNavigation = NextPageNavigation.Clone(),
                DetailsPageNavigation = DetailsPageNavigation.Clone(),
                ParserSettings = ParserSettings.Clone()
            };
        }

        /// <summary>
        /// The start page has no options of its own: it is opened with the next-page timing, and
        /// opening a URL always loads a new page.
        /// </summary>
        public void OptimizeNavigationSettings()
        {
            StartupNavigation.NavigationTimeout = NextPageNavigation.NavigationTimeout;
            StartupNavigation.PoolingIntervalAfterDocumentComplete = NextPageNavigation.PoolingIntervalAfterDocumentComplete;
            StartupNavigation.WaitForPendingDownloads = NextPageNavigation.WaitForPendingDownloads;
            StartupNavigation.ExpectedResponse = ResponseType.NewPage;
        }

        /// <summary>
        /// Adds a field named "Column1", "Column2"... with the first number no field has. There is
        /// one next-page element, so a new one replaces the old.
        /// </summary>
        public DataTag AddDataTag(DataTagType dataTagType, List<PathElement> path, string data, string href, DataCaptureType captureType)
        {
            if (dataTagType == DataTagType.PageIterator)
            {
                Clear(DataTagType.PageIterator);
            }
            int number = 1;
            while (DataTags.Exists(dt => dt.FieldName == "Column" + number))
            {
                number++;
            }
            var dataTag = new DataTag
            {
                FieldName = "Column" + number,
                DataTagType = dataTagType,
                Path = path,
                Data = data,
                HRef = href,
                DataCaptureType = captureType
            };
            DataTags.Add(dataTag);
            return dataTag;
        }

        public void Clear()
        {
            DataTags.Clear();
        }

        public void Clear(DataTagType dataTagType)
        {
            DataTags.RemoveAll(dt => dt.DataTagType == dataTagType);
        }

        /// <summary>
        /// True when at least one field of that type was found on the page.
        /// </summary>
        public bool HasValidColumns(DataTagType dataTagType)
        {
            return DataTags.Exists(dt => dt.DataTagType == dataTagType && !dt.IsInvalid);
        }

        /// <summary>
        /// The master field that links to the details page: the first master column with a link.
        /// </summary>
        public DataTag GetMasterDetailDataTag()
        {
            return DataTags.Find(dt => dt.DataTagType == DataTagType.MasterColumn && !string.IsNullOrEmpty(dt.HRef));
        }

        /// <summary>
        /// The path of the master-detail link, or null when no master column is a link.
        /// </summary>
        public List<PathElement> GetMasterDetailLink()
        {
            DataTag dataTag = GetMasterDetailDataTag();
            return dataTag == null ? null : dataTag.Path;
        }

        public List<DataTag> GetMasterDataTags()
        {
            return DataTags.FindAll(dt => dt.DataTagType == DataTagType.MasterColumn);
        }

        public List<DataTag> GetDetailDataTags()
        {
            return DataTags.FindAll(dt => dt.DataTagType == DataTagType.DetailColumn);
        }

        /// <summary>
        /// The next-page element, or null when none is marked.
        /// </summary>
        public DataTag GetNextPageElement()
        {
            return DataTags.Find(dt => dt.DataTagType == DataTagType.PageIterator);
        }

        /// <summary>
        /// The host and one line per field with its type and sample data, for the log.
        /// </summary>
        public override string ToString()
        {
            var text = new StringBuilder(HostUrl);
            foreach (DataTag dt in DataTags)
            {
                text.AppendLine();
                text.Append(dt.FieldName + " (" + dt.DataTagType + "): " + dt.ProcessedData);
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// All saved site layouts; the file that SiteLayoutAccess reads and writes.
    /// </summary>
    [Serializable]
    public class SiteLayoutList
    {
        public List<SiteLayout> SiteLayouts { get; set; }

        public SiteLayoutList()
        {
            SiteLayouts = new List<SiteLayout>();
        }
    }
}
