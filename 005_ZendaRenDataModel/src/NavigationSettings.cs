using System;

namespace ZendaRen.DataModel
{
    /// <summary>
    /// How the crawler opens a page and waits for it. Times are in milliseconds; the defaults are
    /// the options page's: 60 s timeout, 2.5 s wait after the document completes.
    /// </summary>
    [Serializable]
    public class NavigationSettings
    {
        public string Url { get; set; }
        public string DocumentTitle { get; set; }
        public string ThumbnailImageFile { get; set; }
        public int NavigationTimeout { get; set; }
        public int PoolingIntervalAfterDocumentComplete { get; set; }
        public bool WaitForPendingDownloads { get; set; }
        public bool OpenInNewWindow { get; set; }
        public ResponseType ExpectedResponse { get; set; }

        public NavigationSettings()
        {
            NavigationTimeout = 60000;
            PoolingIntervalAfterDocumentComplete = 2500;
            WaitForPendingDownloads = true;
            ExpectedResponse = ResponseType.NewPage;
        }

        public NavigationSettings Clone()
        {
            return (NavigationSettings)MemberwiseClone();
        }
    }

    /// <summary>
    /// How collected pages are judged: MinimumDataQuality is the share of fields that must be
    /// found (0.35 = 35 %).
    /// </summary>
    [Serializable]
    public class ParserSettings
    {
        public double MinimumDataQuality { get; set; }
        public bool StopPagingOnEmptyPage { get; set; }
        public bool AutoSave { get; set; }

        public ParserSettings()
        {
            MinimumDataQuality = 0.35;
        }

        public ParserSettings Clone()
        {
            return (ParserSettings)MemberwiseClone();
        }
    }

    /// <summary>
    /// The save page's last choices.
    /// </summary>
    [Serializable]
    public class DataSaverSettings
    {
        public ImageLocation ImageLocation { get; set; }
        public DataFormat DataFormat { get; set; }
        public bool OpenFile { get; set; }
        public string SqlTableName { get; set; }
    }

    public class ImageLocationItem
    {
        public ImageLocation Location { get; set; }
        public string LocationDescription { get; set; }
    }

    public class DataFormatItem
    {
        public DataFormat Format { get; set; }
        public string FormatDescription { get; set; }
    }
}
