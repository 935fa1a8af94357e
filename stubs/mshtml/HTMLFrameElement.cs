// Stands in for HTMLFrameElement of Internet Explorer's mshtml type library (Microsoft.mshtml),
// with only the members that this project calls.
namespace mshtml
{
    /// <summary>
    /// A frame element also answers as the browser (SHDocVw.IWebBrowser2) that shows the frame's
    /// document.
    /// </summary>
    public interface HTMLFrameElement : IHTMLFrameElement, IHTMLElement
    {
        string src { get; }
        string name { get; }
    }
}
