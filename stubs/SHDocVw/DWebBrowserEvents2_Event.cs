// Stands in for the browser events (DWebBrowserEvents2_Event and its delegates) of Internet
// Explorer's SHDocVw type library (Interop.SHDocVw), with only the members that this project calls.
namespace SHDocVw
{
    /// <summary>
    /// Setting Cancel to true stops the navigation.
    /// </summary>
    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);
    /// <summary>
    /// Setting Cancel to true stops the new window from opening.
    /// </summary>
    public delegate void DWebBrowserEvents2_NewWindow3EventHandler(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);
    /// <summary>
    /// Setting Cancel to true stops the browser from starting a new process.
    /// </summary>
    public delegate void DWebBrowserEvents2_NewProcessEventHandler(int lCauseFlag, object pWB2, ref bool Cancel);

    /// <summary>
    /// A document has loaded: the page's own (pDisp is then the browser) or a frame's.
    /// </summary>
    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);
    public delegate void DWebBrowserEvents2_DownloadBeginEventHandler();
    public delegate void DWebBrowserEvents2_DownloadCompleteEventHandler();
    /// <summary>
    /// Progress of the download so far out of ProgressMax; -1 when it is done.
    /// </summary>
    public delegate void DWebBrowserEvents2_ProgressChangeEventHandler(int Progress, int ProgressMax);

    public interface DWebBrowserEvents2_Event
    {
        event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
        event DWebBrowserEvents2_DownloadBeginEventHandler DownloadBegin;
        event DWebBrowserEvents2_DownloadCompleteEventHandler DownloadComplete;
        event DWebBrowserEvents2_ProgressChangeEventHandler ProgressChange;
        event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
        event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
        event DWebBrowserEvents2_NewProcessEventHandler NewProcess;
    }
}
