using System;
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


}
