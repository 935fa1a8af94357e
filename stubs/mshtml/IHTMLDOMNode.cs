// Stands in for IHTMLDOMNode of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
namespace mshtml
{
    /// <summary>
    /// Null from firstChild, nextSibling or parentNode ends a walk.
    /// </summary>
    public interface IHTMLDOMNode
    {
        string nodeName { get; }
        IHTMLDOMNode firstChild { get; }
        IHTMLDOMNode nextSibling { get; }
        IHTMLDOMNode parentNode { get; }
        IHTMLDOMNode appendChild(IHTMLDOMNode newChild);
    }
}
