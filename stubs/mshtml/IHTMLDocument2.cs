// Stands in for IHTMLDocument2 of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
namespace mshtml
{
    public interface IHTMLDocument2 : IHTMLDocument
    {
        string title { get; }
        string url { get; }
        string cookie { get; }
        string readyState { get; }
        IHTMLElementCollection all { get; }
        IHTMLWindow2 parentWindow { get; }
        IHTMLSelectionObject selection { get; }
        IHTMLFramesCollection2 frames { get; }
        IHTMLElement createElement(string eTag);
        /// <summary>
        /// x and y are client coordinates of the document's window.
        /// </summary>
        IHTMLElement elementFromPoint(int x, int y);
        bool execCommand(string cmdID, bool showUI, object value);
    }
}
