// Stands in for HTMLImg of Internet Explorer's mshtml type library (Microsoft.mshtml), with only
// the members that this project calls.
namespace mshtml
{
    public interface HTMLImg : IHTMLImgElement, IHTMLElement
    {
        string src { get; }
        string href { get; }
    }
}
