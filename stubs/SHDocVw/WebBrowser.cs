// Stands in for WebBrowser of Internet Explorer's SHDocVw type library (Interop.SHDocVw).
namespace SHDocVw
{
    /// <summary>
    /// The browser object that Internet Explorer hands to an add-on: IWebBrowser2 and its events.
    /// </summary>
    public interface WebBrowser : IWebBrowser2, DWebBrowserEvents2_Event
    {
    }
}
