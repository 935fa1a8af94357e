// Stands in for IWebBrowserApp of Internet Explorer's SHDocVw type library (Interop.SHDocVw): a
// base of IWebBrowser2, whose members the project calls only through IWebBrowser2.
namespace SHDocVw
{
    public interface IWebBrowserApp
    {
    }
}
