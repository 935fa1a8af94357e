// Stands in for DispHTMLDocument of Internet Explorer's mshtml type library (Microsoft.mshtml),
// with only the members that this project calls.
namespace mshtml
{
    /// <summary>
    /// The document's dispatch interface: everything IHTMLDocument2 offers, and the DOM lookups.
    /// </summary>
    public interface DispHTMLDocument : IHTMLDocument2
    {
        IHTMLElement documentElement { get; }
        IHTMLElement getElementById(string v);
        IHTMLElementCollection getElementsByTagName(string v);
        /// <summary>
        /// The document's mouse handlers: a script function, or an object the browser calls by its
        /// default member (DispId 0); null when there is none.
        /// </summary>
        object onmouseover { get; set; }
        object onmouseout { get; set; }
        object onmousedown { get; set; }
    }
}
