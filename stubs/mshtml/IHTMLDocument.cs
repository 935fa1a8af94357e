// Stands in for IHTMLDocument of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
namespace mshtml
{
    public interface IHTMLDocument
    {
        /// <summary>
        /// The script engine's global object of the page, reached late-bound.
        /// </summary>
        object Script { get; }
    }
}
